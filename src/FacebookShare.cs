using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Assets.Scripts.Localization;
using Assets.Scripts.DataHolders;
using static Assets.Scripts.Menu;
using Assets.Scripts;
using Assets.Scripts.Achievments;
using Assets.Scripts.NetworkClasses;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.Mono.Collectables;

/// <summary>
/// Class that handles Facebook Share cases using MSDK plugin
/// </summary>
public class FacebookShare
{
    #region Constants
    /// <summary>
    /// The "unlock" action is shared by the card, achievement and superBwaah shares. Rank posts use
    /// "reach", level posts use "gain" and referral posts use "refer".
    /// </summary>
    private const string unlock_action_key = "unlock";
    /// <summary>
    /// The URL to where to take the user when clicking the share
    /// </summary>
	private const string _launchURL = "https://www.facebook.com/games/sample_game";

    /// Folders containing the images to show in the shares :

    //Folder containing the images to show when sharing a card.
	private const string imageUrlBase = "http://static.cdn.example/0052/shares/";

    //Path to the image to show when sharing a card
    //Folder seen above + shares/card/Card_" + _CardId + "_" + Rarity + "_" + Language + ".png
	private const string cardImagePath = "http://static.cdn.example/0052/shares/card/Card_{0}_{1}_{2}.png";

    //Path to the image to show when sharing a level up
    //Folder seen above + shares/Levelup/CharacterLevel_ + CharacterClass + "_" + _OldLevel + ".png"
	private const string levelImagePath = "http://static.cdn.example/0052/shares/Levelup/CharacterLevel_{0}_{1}.png";

    //Path to the image to show when sharing a rank earned
    //Folder seen above + shares/Rank/Rank_  + _currentRank + ".png";
	private const string rankImagePath = "http://static.cdn.example/0052/shares/Rank/Rank_{0}.png";

    //Path to the image to show when sharing an elite rank earned
    //Folder seen above + shares/Rank/Rank_Elite_0000.png"
	private const string rankEliteImagePath = "http://static.cdn.example/0052/shares/Rank/Rank_Elite_0000.png";

    //Path to the image to show when sharing an achievement unlocked
    //Folder seen above + shares/Reward/Achievement-Medal.png"
	private const string achievementImagePath = "http://static.cdn.example/0052/shares/Reward/Achievement-Medal.png";

    //Path to the image to show when sharing a superBwaah reward
    //Folder seen above + shares/Reward/Superbwaaah_  + _characterClass + "_" + index + ".png"
	private const string superBwaaahImagePath = "http://static.cdn.example/0052/shares/Reward/Superbwaaah_{0}_{1}.png";

    //Path to the image to show when share the referral code
    //Folder seen above + shares/Referal.png"
	private const string referralCodeImagePath = "http://static.cdn.example/0052/shares/Referal.png";


    #endregion

    #region ShareCases
    /// <summary>
    /// Method used to share a card unlock
    /// </summary>
    /// <param name="cardId">Card's ID</param>
    /// <param name="rarity">Card's alternate rarity</param>
    /// <param name="cardRarity">Card's rarity</param>
	public static void ShareCardUnlock(int cardId, CardAlternateRarity rarity, CardRarity cardRarity)
	{
		// The card id must exist in the database, because the result is dereferenced right away
		// for its name and class.
		CardHolder cardHolder = Globals.CardsDatabase.FindCard(cardId);

        //Set up the messages to show when posting on FB
        string caption = cardHolder.Name;
        // The description takes the localized class name first, then the localized rarity name.
        // The base rarity goes into the text, while the image is chosen by the alternate rarity.
        string description = Strings.GetFormat(StringID.FB_SHARING_CARD_SHARING, Strings.GetCharacterClassLocalizedName(cardHolder.Class), Strings.GetCardRarityName(cardRarity));

        //Get the path to the good image
		string picture = string.Format(FacebookShare.cardImagePath, cardId, rarity.ToString(), Strings.CurrentLanguage.ToString());

        //Create the dictionary that will contains the UA tags
        Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();

        //Post the message on facebook
        string action = FacebookShare.unlock_action_key;
        String pKey = "vallara_rcg:card"; // Set the actiontype
		// The image URL is built from the card id, then the alternate rarity enum name, then the
		// current language enum name. For example, card 12 gives "Card_12_" followed by those two
		// names. The share counter and tracking event below are updated as soon as the post is
		// requested, whichever callback then reports the result.
		MsdkHandler.Instance.FacebookPostStoryToWall(action, pKey, caption, picture, FacebookShare._launchURL, description, UA_tags, false, OnPublishFailed, OnPublishSucceed);

        //Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;

        //Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("card");
    }

    /// <summary>
    /// Method used to share a rank earned
    /// </summary>
    /// <param name="rank">Rank that has been earned</param>
    /// <param name="position">Elite rank position</param>
	public static void ShareRankEarned(int rank, int position)
    {
		//Elite rank specific case
		bool isEliteRank = (rank == 0);

		// The year comes from the UTC clock when the share is made. Near New Year it can differ
		// from the player's local year.
		int year = System.DateTime.UtcNow.Year;

		//Set up the messages to show when posting on FB
		string caption = Strings.GetFormat(StringID.FB_SHARING_RANK_SHARING_TITLE, ClientProfileSession.Username, rank);
		// Both caption and description variants are always built. Rank 0 marks an elite rank, and
		// in that case the elite position takes the place of the rank number in the text.
		string captionEliteRank = Strings.GetFormat(StringID.FB_SHARING_ELITE_RANK_SHARING_TITLE, ClientProfileSession.Username, position);
		string description = Strings.GetFormat(StringID.FB_SHARING_RANK_SHARING_DESC, rank, year, ClientProfileSession.Season);
		string descriptionEliteRank = Strings.GetFormat(StringID.FB_SHARING_ELITE_RANK_SHARING_DESC, position, year, ClientProfileSession.Season);
		
		//Set up the final messages according to case
		string finalCaption = isEliteRank ? captionEliteRank : caption;
		string finalDescription = isEliteRank ? descriptionEliteRank : description;

		//Get the path to the good image
		string picture = string.Format(FacebookShare.rankImagePath, FormatURLPathNumbering(rank));
		// Rank 0 would format as "Rank_00.png". Elite ranks instead use the single fixed elite
		// image.
		if(isEliteRank)
		{
			picture = FacebookShare.rankEliteImagePath;
		}

		//Create the dictionary that will contains the UA tags
		Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();

		//Post the message on facebook
        String pKey = "vallara_rcg:rank"; // Set the actiontype
		MsdkHandler.Instance.FacebookPostStoryToWall(
            "reach",
            pKey,
            finalCaption,
			picture,
			FacebookShare._launchURL,
			finalDescription,
			UA_tags,
			false,
			OnPublishFailed, 
			OnPublishSucceed
		);

		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;

		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent(isEliteRank ? "rank_elite" : "rank");

    }

    /// <summary>
    /// Method used to share a level up
    /// </summary>
    /// <param name="characterClass">Character class that has leveled up</param>
    /// <param name="levelNo">New level of the character</param>
    public static void ShareLevelUnlocked(CharacterClassType characterClass, int levelNo)
	{
		// The class name is localized once and shared by the caption and the description.
		string characterClassName = Strings.GetCharacterClassLocalizedName(characterClass);
		
		//Set up the messages to show when posting on FB
		string caption = Strings.GetFormat(StringID.FB_SHARING_LVL_SHARING_TITLE, characterClassName, levelNo);
		// The image is chosen by the previous level, not the new one. Reaching level 5 shows
		// "CharacterLevel_<class>_04.png", and reaching level 1 shows "_00".
		string description = Strings.GetFormat(StringID.FB_SHARING_LVL_SHARING_DESC, characterClassName, levelNo);

		//Get the path to the good image
		string picture = string.Format(levelImagePath, characterClass.ToString(), FormatURLPathNumbering(levelNo - 1));

		//Create the dictionary that will contains the UA tags
		Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();

		//Post the message on facebook
        String pKey = "vallara_rcg:level"; // Set the actiontype
		MsdkHandler.Instance.FacebookPostStoryToWall(
            "gain",
            pKey,
            caption,
			picture,
			FacebookShare._launchURL,
			description,
			UA_tags,
			false, 
			OnPublishFailed,
			OnPublishSucceed);
		
		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;
		
		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("levelup");

	}

    /// <summary>
    /// Method used to share an achievement unlocked
    /// </summary>
    /// <param name="reward">Reward associated to the achievement</param>
	public static void ShareAchievementUnlock(Reward reward)
    {
		//Set up the messages to show when posting on FB
		string caption = reward.RewardTitle;
		// Achievements use the reward's own title and description unchanged. Every achievement
		// gets the same medal image.
		string description = reward.RewardDescription;

		//Get achievement share picture path
		string picture = achievementImagePath;

		//Create the dictionary that will contains the UA tags
		Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();

		//Post the message on facebook
		string action = FacebookShare.unlock_action_key;
        String pKey = "vallara_rcg:achievement"; // Set the actiontype
		MsdkHandler.Instance.FacebookPostStoryToWall(
            action,
            pKey,
            caption,
			picture,
			FacebookShare._launchURL,
			description,
			UA_tags,
			false, 
			OnPublishFailed,
			OnPublishSucceed);

		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;

		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("achievement");
    }

    /// <summary>
    /// Method used to share a superBwaah earned
    /// </summary>
    /// <param name="superBwaahTitle">SuperBwaah Title</param>
    /// <param name="superBwaahDesc">SuperBwaah Desc</param>
    /// <param name="character">Character class associated to the superBwaah</param>
    /// <param name="index">Index of the superBwaah picture</param>
	public static void ShareSuperBwaah(string superBwaahTitle, string superBwaahDesc, CharacterClassType character, int index)
	{
		//Remove the bold heterogeneity between PS4/Win8 and Android/IOS
		string caption = RemoveBoldFormatFrom(superBwaahTitle);
		// Only the exact lowercase "<b>" and "</b>" tags are removed, and any other markup stays.
		// The picture index is zero-padded, so index 3 gives "Superbwaaah_<class>_03.png".
		string description = RemoveBoldFormatFrom(superBwaahDesc);
		
		//Get the superBwaah picture path
		string picture = string.Format(superBwaaahImagePath, character.ToString(), FormatURLPathNumbering(index));

		//Create the dictionary that will contains the UA tags
		Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();

		//Post the message on facebook
		string action = FacebookShare.unlock_action_key;
        String pKey = "vallara_rcg:superbwaah"; // Set the actiontype
		MsdkHandler.Instance.FacebookPostStoryToWall(
            action,
            pKey,
            caption,
			picture,
			FacebookShare._launchURL,
			description,
			UA_tags,
			false, 
			OnPublishFailed,
			OnPublishSucceed);

		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;

		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("superbwaaah");
		
	}

    /// <summary>
    /// Method used to share a referral code
    /// </summary>
    /// <param name="referralCode">Referral code</param>
	public static void ShareReferralCode(string referralCode)
	{
		
		// The title has no placeholders. The referral code appears only inside the description.
		string caption = Strings.Get(StringID.FB_SHARING_REFERAL_CODE_TITLE);
		string description = Strings.GetFormat(StringID.FB_SHARING_REFERAL_CODE_DESC, referralCode);

		//Get the referral code picture path
		string picture = referralCodeImagePath;

		//Create the dictionary that will contains the UA tags
		Dictionary<string, List<string>> UA_tags = new Dictionary<string, List<string>>();
        String pKey = "vallara_rcg:friend"; // Set the actiontype
		MsdkHandler.Instance.FacebookPostStoryToWall(
            "refer", 
            pKey,
            caption,
			picture,
			FacebookShare._launchURL,
			description,
			UA_tags,
			false, 
			OnPublishFailed,
			OnPublishSucceed
			);
		
		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;

		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("referral");
		
    }

    /// <summary>
    /// Method used to share the booster pack opening
    /// </summary>
    /// <param name="OnScreenCaptureDone">Action called after screenshot taken</param>
    public static void ShareBoosterOpened(UnityEngine.Events.UnityAction OnScreenCaptureDone)
    {
        // No caption or picture URL is built here. The handler takes the screenshot and calls
        // OnScreenCaptureDone once the capture is finished. The counter and tracking event are
        // updated when the call returns.
        MsdkHandler.Instance.FacebookPostScreenshotToWall(OnPublishFailed, OnPublishSucceed, OnScreenCaptureDone);

		//Increase the total number of shares sent in ClientProfile
		ClientProfileSession.SocialTotNbOfShares++;
		
		//Send the social tracking event (Using TrackingManager)
		TrackingCounters.SendSocialFeaturesEvent("pack");

    }

    #endregion

    #region Misc
    /// <summary>
    /// Transforms a number into a string with a 0 before 0-9 and no 0 before 10+.
    /// </summary>
    /// <param name="number">The number to format.</param>
    /// <returns>The formatted number.</returns>
	private static string FormatURLPathNumbering(int number)
	{
		// Pads to two digits, so 7 gives "07", 0 gives "00" and 12 gives "12". The image file
		// names depend on this padding.
		return (number < 10) ? "0" + number.ToString() : number.ToString();
	}

    /// <summary>
    /// Method used to remove the bold format for PS4 platform
    /// </summary>
    /// <param name="_stringToFormat">String to remove the bold format from</param>
	private static string RemoveBoldFormatFrom(string _stringToFormat)
	{
		_stringToFormat = _stringToFormat.Replace("<b>", string.Empty);
		_stringToFormat = _stringToFormat.Replace("</b>", string.Empty); 
		return _stringToFormat;
	}
	/// <summary>
	/// Method called when a facebook story fails to be posted
	/// </summary>
	/// <param name="result">result of the operation</param>
	public static void OnPublishFailed(string result)
    {
		//Show error popup here
		string message = Strings.Get(StringID.MESSAGE_WARNING_DESC_SHARE_FAILED);

		/*If we asked for the app to share a post but the platform has Facebook
		 * not installed (iOS) we let the user know why the share has failed*/
		if (result.Equals(MSDK.msdk_Result.FACEBOOK_SHARING_NO_APP.ToString()))
		{
			// The result is compared with the enum member's name as a string. Any other result
			// keeps the generic failure text.
			message = Strings.Get(StringID.MESSAGE_WARNING_DESC_ASK_FOR_FB_APP);
		}

		// Both failure messages share the same title and popup type.
		GenericPopup.OpenPopup(Strings.Get(StringID.MESSAGE_WARNING_TITLE_SHARE_FAIL), message, EPopupType.Alert);
	}
	/// <summary>
	/// Method called when a facebook story has sucessfully been posted
	/// </summary>
	public static void OnPublishSucceed()
    {
		//Show confirmation popup here
		GenericPopup.OpenPopup(Strings.Get(StringID.MESSAGE_WARNING_TITLE_SHARE_SUCCESS), Strings.Get(StringID.MESSAGE_WARNING_DESC_SHARE_SUCCESS), EPopupType.Alert);
	}
    #endregion
}
