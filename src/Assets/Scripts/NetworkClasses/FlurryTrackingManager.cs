using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using static Assets.Scripts.Menu;
using Assets.Scripts.Localization;
using Assets.Scripts.NetworkClasses;
using System.Text.RegularExpressions;

namespace Assets.Scripts.NetworkClasses
{
    public class FlurryTrackingManager
    {

        private static bool isInitialized;
		private static bool isSessionStarted;
        
		public FlurryTrackingManager()
        {}

		/// <summary>
		/// Command used to retreive trade data
		/// </summary>
		private static InitPrimaryTradeProfileCommand _primaryTradeProfileCommand = null;

		private static int XP
		{
			get
			{
				int totalXp = 0;
				// Sums every entry of level. For example, entries 3, 5 and 2 give 10.
				foreach (var character in TrackingCounterSecuredData.NodeSecuredData.level)
				{
					totalXp += character;
				}
				return totalXp;
				
			}
		}

		public static void SimulateIAPEvent()
		{
			string PriceText = "0.99€";
			// "0.99€" splits into "0.99" for the number and "€" for the currency.
			string TextCleaned = Regex.Replace(PriceText, "[^0-9.]", "");
			string Currency = Regex.Replace(PriceText, "[0-9.]", "");
			
			float MoneySpent = 0;
			
			// If parsing fails, TryParse leaves MoneySpent at 0.
			float.TryParse(TextCleaned, out MoneySpent);
			
			MsdkLogger.LogDebugMsg("Flurry", "Regex Original Text : " + PriceText);
			MsdkLogger.LogDebugMsg("Flurry", "Regex PriceText : " + TextCleaned);
			MsdkLogger.LogDebugMsg("Flurry", "Regex Currency : " + Currency);
			
			// CeilToInt turns 0.99 into 1. This goes through SendIAPCompletedEvent, so the same
			// login and session checks apply.
			SendIAPCompletedEvent(UnityEngine.Mathf.CeilToInt(MoneySpent), Currency, "NA", "NA");
			
		}
		
		/// <summary>
        /// Method used to initialize the Flurry Tracking Manager
        /// </summary>
		public static void InitFlurryTrackingManager()
		{
			// Makes repeat calls no-ops, so the session callbacks are registered only once.
			if(isInitialized)
			{
				return;
			}
			
			MsdkLogger.LogDebugMsg("Flurry", "FlurryInit -" + (ClientProfileSession.Profile == null ? "Null" : "OK"));
			
			// Flurry's session end and resume hooks reuse the logout and login senders. The
			// isSessionStarted flag turns duplicate starts and ends into no-ops.
			MsdkHandler.Instance.FlurryOnSessionEnd(SendEndSessionEvent);
			MsdkHandler.Instance.FlurryOnSessionResume(SendStartSessionEvent);

			isInitialized = true;
		}
		
		/// <summary>
		/// Method called when the player logs out
		/// </summary>
		public static void LogoutCompletedHandler()
		{
			MsdkLogger.LogDebugMsg("Flurry", "LogoutCompletedHandler");

			//Unregister event handlers
			UnRegisterHandlers();

			//Send the endsession event here
			SendEndSessionEvent();

		}

		/// <summary>
		/// Method called when player successfully logs in
		/// </summary>
		public static void LoginCompletedHandler()
		{
			MsdkLogger.LogDebugMsg("Flurry", "LoginCompletedHandler");
			// The count goes up before the start event is built, so the event carries the new
			// number. It goes up even when no event is sent.
			ClientProfileSession.FlurrySessionNb ++;

			//Register event handlers
			RegisterHandlers();

			//Send the startsession event here
			SendStartSessionEvent();
		}

		/// <summary>
		/// Register here all the handlers for the different actions needed
		/// to know in which state the player is and trigger Flurry events accordingly
		/// </summary>
		private static void RegisterHandlers()
		{
			// Each login adds these handlers again, and only LogoutCompletedHandler removes them.
			// Logins and logouts must stay paired, or a trade would be reported more than once.
			ClientProfileSession.PrimaryTradeStarted += PrimaryTradeStartedHandler;
			ClientProfileSession.PrimaryTradeCompleted += PrimaryTradeCompletedHandler;
		}

		/// <summary>
		/// Unregister here all the handlers registered in RegisterHandlers
		/// </summary>
		private static void UnRegisterHandlers()
		{
			ClientProfileSession.PrimaryTradeStarted -= PrimaryTradeStartedHandler;
			ClientProfileSession.PrimaryTradeCompleted -= PrimaryTradeCompletedHandler;
		}

		/// <summary>
		/// Method called when the player tries to make a trade in PrimaryStore
		/// </summary>
		/// <param name="command">Trade command</param>
		private static void PrimaryTradeStartedHandler(InitPrimaryTradeProfileCommand command)
		{
			MsdkLogger.LogDebugMsg("Flurry", "Primary Trade Started Handler");
			// Only the most recent started trade is kept. A second start before completion
			// replaces the first.
			_primaryTradeProfileCommand = command;
		}

		/// <summary>
		/// Method used to trigger the Flurry event when the trade successfully completes
		/// </summary>
		private static void PrimaryTradeCompletedHandler()
		{
			MsdkLogger.LogDebugMsg("Flurry", "Primary Trade Completed Handler");

			//Send the IAP event here
			if(_primaryTradeProfileCommand != null)
			{
				Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Start");
				DynamicStore ds = OnlineServiceLocator.GetOnlineService(OnlineServiceKey.DS) as DynamicStore;
				if(ds != null)
				{
					Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Store Not null : Product ID : " + _primaryTradeProfileCommand.ProductId);
					DynamicStorePrimaryTrade DsPTrade = ds.GetPrimaryTradeByProductId(_primaryTradeProfileCommand.ProductId);
					if(DsPTrade != null)
					{
						Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Trade not null");

						// getAmountForPack must return an integer string, because int.Parse throws
						// otherwise.
						int ObjectsCount = int.Parse(InAppPurchasesHandler.Instance.getAmountForPack(_primaryTradeProfileCommand.ProductId));
						if(ObjectsCount > 0)
						{
							Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Trade Amount : " + ObjectsCount);
							String PriceText = InAppPurchasesHandler.Instance.getIAPProduct(_primaryTradeProfileCommand.ProductId).FormattedPrice;
							// "4.99$" gives "4.99" as the number and "$" as the currency.
							String TextCleaned = Regex.Replace(PriceText, "[^0-9.]", "");
							String Currency = Regex.Replace(PriceText, "[0-9.]", "");
							
							float MoneySpent = 0;
							
							float.TryParse(TextCleaned, out MoneySpent);
							
							
							ClientProfileSession.FlurryMoneySpent += MoneySpent;
							
							// The event sends the running total stored in ClientProfileSession,
							// rounded up, not this price alone. Purchases of 0.99 and then 1.99
							// send 1 and then 3.
							int MoneySpentInt = UnityEngine.Mathf.CeilToInt(ClientProfileSession.FlurryMoneySpent);

							// For example, product "p1" with 5 objects gives the object id
							// "[p1,5]".
							SendIAPCompletedEvent(MoneySpentInt, Currency, _primaryTradeProfileCommand.ProductId, getObjectsId(_primaryTradeProfileCommand.ProductId, ObjectsCount));
						}
						else
						{
							Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Trade Amount is 0");
						}

					}
					else
					{
						Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Trade is null");
					}
				}
				else
				{
					Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Store is null");
				}

				Logger.Log("[MSDK][Flurry]PrimaryTradeCompletedHandler Done");
			}
			
			// Cleared even when nothing was sent. Each started trade feeds at most one completion,
			// and a completion with no prior start sends nothing.
			_primaryTradeProfileCommand = null;
			
		}

		/// <summary>
		/// Method used to convert a product ID and a number of objects into a structured string
		/// </summary>
		/// <param name="id"> - Product ID</param>
		/// <param name="count"> - Number of objects</param>
		/// <returns>The structured string corresponding to the Product ID and the objects count</returns>
		private static string getObjectsId(string id, int count)
		{
			return "[" + id + "," + count + "]";
		}

        #region TrackingEvents

		/// <summary>
		/// Method used to trigger the Flurry start session event
		/// </summary>
		public static void SendStartSessionEvent()
		{
			if (!CanSendEvents)
			{
				return;
			}
			if(isSessionStarted)
			{
				return;
			}

			// Set before the event is sent, so a start from login and another from the resume hook
			// produce one event.
			isSessionStarted = true;

			StartSessionTrackingData startSession = new StartSessionTrackingData();
			startSession.Connection_Type = Globals.GetConnectionType();
			startSession.Global_Playtime = ClientProfileSession.TimeInGame;
			startSession.Push_Impact = "NO"; //--> NO || Id
			startSession.User_Country = MSDK.DeviceCountryCode();

			var sLanguage = string.Empty;
			// The English variants collapse to "English". Languages without a case use their enum
			// name.
			switch(Strings.CurrentLanguage)
			{
			case Language.EnglishFinal:
			case Language.EnglishMaster:
				sLanguage = "English";
				break;
			case Language.Brazilian_Portuguese:
				sLanguage = "Portuguese";
				break;
			case Language.Simplified_Chinese:
				sLanguage = "Chinese";
				break;
			default:
				sLanguage = Strings.CurrentLanguage.ToString();
				break;
			}
			
			startSession.Game_Language =  sLanguage;

			string opSystem = string.Empty;
			string systemOS = UnityEngine.SystemInfo.operatingSystem; // "Android OS 4.1.1 / API-16 (JRO03H/543291638)";

			opSystem = systemOS.Remove(0, 11); // Removes "Android OS "
			int firstSpaceIndex = opSystem.IndexOf(' ');
			opSystem = "Android " + opSystem.Substring(0, firstSpaceIndex); // "Android 4.1.1";
			
			startSession.Operating_System = opSystem;

			int SoftCurrency = TrackingCounterSecuredData.SecureData.TotalCoins;
			int HardCurrency = TrackingCounterSecuredData.SecureData.TotalCraftCurrency;
			// Sent as "soft - hard", so 1200 coins and 35 craft currency give "1200 - 35".
			startSession.Player_Gains = SoftCurrency + " - " + HardCurrency;

			startSession.Session_nb = ClientProfileSession.FlurrySessionNb;

			startSession.XP = XP;

			MsdkHandler.Instance.FlurrySendStartSessionEvent(startSession);
		}
		
		/// <summary>
		/// Method used to trigger the Flurry end session event
		/// </summary>
		public static void SendEndSessionEvent()
		{
			if (!CanSendEvents)
			{
				return;
			}
			// An end without a matching start is dropped.
			if(!isSessionStarted)
			{
				return;
			}

			isSessionStarted = false;

			EndSessionTrackingData endSession = new EndSessionTrackingData();
			endSession.Game_Completed = "NO"; // --> NO :: Player did NOT complete the game
			endSession.Global_Playtime = ClientProfileSession.TimeInGame;
			endSession.Last_Map = "NA"; //-> NA :: NOT YET USED
			endSession.Max_Map = "NA"; //-> NA OR unlocked map id
			endSession.Pack_Collection = TrackingCounterSecuredData.SecureData.PacksBought;
			endSession.Player_First_Connection = TrackingCounterSecuredData.SecureData.FirstConnectionTimeStamp.ToString();
			endSession.Player_Last_Connection = (ClientProfileSession.FlurryPlayerLastConnection).ToString();

			// Currencies here are read from the profile, while the start event reads them from
			// TrackingCounterSecuredData.
			int SoftCurrency = ClientProfileSession.Profile.Currency;
			int HardCurrency = ClientProfileSession.Profile.CraftCurrency;
			endSession.Player_Coins = SoftCurrency + " - " + HardCurrency ;
			endSession.Session_nb = ClientProfileSession.FlurrySessionNb;
			endSession.XP = XP;
			MsdkHandler.Instance.FlurrySendEndSessionEvent(endSession);

			// Stored after sending, so each end event reports the time recorded at the previous
			// end. It is stored only when an end event is actually sent.
			ClientProfileSession.FlurryPlayerLastConnection = NodeProfile.TicksToSeconds(DateTime.UtcNow.Ticks);
			
		}
		
		/// <summary>
		/// Method used to trigger the Flurry IAP event
		/// </summary>
        /// <param name="moneySpent">Amount paid by the player in local currency</param>
		/// <param name="moneyCurrency">Type of currency used</param>
		/// <param name="transactionId">The transaction id for the characters bought</param>
		/// <param name="objectsId">The id formatted for the product and the count</param>
		public static void SendIAPCompletedEvent(int moneySpent, string moneyCurrency, string transactionId, string objectsId)
		{
			if (!CanSendEvents)
			{
				return;
			}
	 		// IAP events outside a started session are dropped.
	 		if(!isSessionStarted)
			{
				return;
			}

			IAPTrackingData iapCompleted = new IAPTrackingData();
			
			iapCompleted.Connection_Type = Globals.GetConnectionType();
			iapCompleted.Last_Map = "NA"; //-> NA OR "last type map played"
			iapCompleted.Money_Currency = moneyCurrency;
			iapCompleted.Money_Spent = moneySpent;
			iapCompleted.Objects_Ids = objectsId;
			iapCompleted.Promation_ID = "NA"; //-> NA OR $promotion id
			iapCompleted.Transaction_ID = transactionId;
			iapCompleted.PStore_Visits = ClientProfileSession.FlurryPrimaryStoreVisits;
			iapCompleted.Session_nb = ClientProfileSession.FlurrySessionNb;
			iapCompleted.XP = XP;

			MsdkHandler.Instance.FlurrySendIAPEvent(iapCompleted);
			
		}

        #endregion

        #region Tools

		/// <summary>
		/// Flag used to verify if we are allowed to send Flurry events
		/// </summary>
		private static bool CanSendEvents
		{
			get
			{
				// Events need a profile that is logged in.
				if(ClientProfileSession.Profile == null)
				{
					return false;
				}

				if(!ClientProfileSession.Profile.isLoggedIn)
				{
					return false;
				}

				return true;
			}
		}
        #endregion



    }
}
