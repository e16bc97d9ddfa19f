/*
 * Exercises the in-app purchase handler against the MSDK store, analytics and MAT tracking that
 * the tests can inspect. Every callback from the handler is appended to _answers as a tuple of
 * success flag, error code and transaction status. WaitForAnswer waits on the total number of
 * answers, so a test can tell a first answer from a second. Until Store_TestPayPurchases(true) is
 * called, a purchase comes back failed. The results of a paid purchase are then read from the
 * tracked events and from a fresh login's profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.NetworkClasses;
using MATSDK;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PurchaseTests : GameTest
    {
        /// <summary>
        /// Answers are kept in arrival order for the whole test, so the count passed to
        /// WaitForAnswer is the total expected so far.
        /// </summary>
        private readonly List<Tuple<bool, NOSEC, MSDK.msdk_TransactionStatus>> _answers = new List<Tuple<bool, NOSEC, MSDK.msdk_TransactionStatus>>();

        /// <summary>
        /// Has the callback shape the handler takes, so it is passed straight to executePurchase
        /// and checkPendingPurchase.
        /// </summary>
        private void Answer(bool success, NOSEC errorCode, MSDK.msdk_TransactionStatus status)
        {
            _answers.Add(Tuple.Create(success, errorCode, status));
        }

        /// <summary>
        /// Initializes the store and waits for IsInitialized before any purchase; the busy test
        /// skips this step to reach the timeout path.
        /// </summary>
        private InAppPurchasesHandler StartStore()
        {
            StartGame();
            InAppPurchasesHandler store = InAppPurchasesHandler.Instance;
            store.InitializeInAppPurchases();
            Assert.True(Engine.RunUntil(() => store.IsInitialized));
            return store;
        }

        /// <summary>
        /// Waits until at least count answers exist, then returns the latest one.
        /// </summary>
        private Tuple<bool, NOSEC, MSDK.msdk_TransactionStatus> WaitForAnswer(int count = 1)
        {
            Assert.True(Engine.RunUntil(() => _answers.Count >= count));
            // The purchase goes on after its answer: events, then the store's release.
            Engine.RunFrames(20);
            return _answers.Last();
        }

        /// <summary>
        /// Returns the analytics events with this name, in the order they were recorded.
        /// </summary>
        private static List<MSDK.AnalyticsEvent> Events(string name)
        {
            return MSDK.AnalyticsEvents.Where(e => e.Name == name).ToList();
        }

        [Fact]
        public void Store_ListsTheValidProductsByPriority_AndGivesTheirAmounts()
        {
            InAppPurchasesHandler store = StartStore();

            // Products come back in priority order. Currency amounts are 600 for coins_big and 0
            // for a pack or an unknown id. Pack amounts come back as strings, with "0" for an
            // unknown id.
            Assert.Equal(new[] { "coins_big", "packs_five", "coins_small" }, store.getPrimaryStoreProducts().Select(p => p.ProductId));
            Assert.Equal(600, store.getCurrencyAmountFromProduct("coins_big"));
            Assert.Equal(0, store.getCurrencyAmountFromProduct("packs_five"));
            Assert.Equal(0, store.getCurrencyAmountFromProduct("unknown"));
            Assert.Equal("5", store.getAmountForPack("packs_five"));
            Assert.Equal("0", store.getAmountForPack("unknown"));
        }

        [Fact]
        public void Purchase_UnpaidFails_AndPaidRunsTheTradeWithItsEvents()
        {
            InAppPurchasesHandler store = StartStore();
            // MAT events are counted before purchasing, so Skip can pick out the single event of
            // the paid purchase.
            int matEvents = MATWrapper.GetInstance().TrackedEvents.Count;

            // An unpaid purchase answers TRANSACTION_FAILED with TRS_Failed and sends no
            // completion event.
            store.executePurchase("coins_big", 1, Answer);
            Assert.Equal(Tuple.Create(false, NOSEC.TRANSACTION_FAILED, MSDK.msdk_TransactionStatus.TRS_Failed), WaitForAnswer());
            Assert.Empty(Events("IAP_COMPLETED"));

            MSDK.Store_TestPayPurchases(true);
            store.executePurchase("coins_big", 1, Answer);
            Assert.Equal(Tuple.Create(true, NOSEC.UNKNOWN, MSDK.msdk_TransactionStatus.TRS_Success), WaitForAnswer(2));

            MATEvent matEvent = MATWrapper.GetInstance().TrackedEvents.Skip(matEvents).Single();
            // Revenue is a floating-point value, so it is rounded to two places before the
            // comparison.
            Assert.Equal(new object[] { 4.99, "USD", "coins_big" }, new object[] { Math.Round(matEvent.revenue, 2), matEvent.currencyCode, matEvent.contentId });
            var facebookEvent = Events("Facebook_EVT_Purchased").Single().Parameters;
            Assert.Equal("4", facebookEvent["PARAM_Success"]);
            Assert.Equal("USD", facebookEvent["PARAM_Currency"]);
            var iapEvent = Events("IAP_COMPLETED").Single().Parameters;
            Assert.Equal("[coins_big,600]", iapEvent["Objects_Ids"]);
            Assert.Equal("5", iapEvent["Money_Spent"]);
            Assert.Equal("$", iapEvent["Money_Currency"]);
            // After success the pending purchase is cleared and no store transaction is left to
            // resume; a fresh login shows the 600 coins credited on the server.
            Assert.Null(Menu.ClientProfileSession.PendingPurchase);
            Assert.Empty(MSDK.Store_ResumedTransactions());
            Assert.Equal(600, LogInAgain().Currency);
        }

        [Fact]
        public void Purchase_RefusedByTheServer_AnswersOnce_AndTheNextPurchaseGetsOnlyItsOwn()
        {
            InAppPurchasesHandler store = StartStore();

            // A product the server does not sell is refused with TRS_Error, and the paid purchase
            // after it gets its own success as the second answer.
            store.executePurchase("unsold", 1, Answer);
            Assert.Equal(Tuple.Create(false, NOSEC.TRANSACTION_FAILED, MSDK.msdk_TransactionStatus.TRS_Error), WaitForAnswer());
            MSDK.Store_TestPayPurchases(true);
            store.executePurchase("coins_big", 1, Answer);
            Assert.Equal(Tuple.Create(true, NOSEC.UNKNOWN, MSDK.msdk_TransactionStatus.TRS_Success), WaitForAnswer(2));

            // Past the 15 s that the trade init is waited for.
            Engine.RunFrames(400);
            // There are still only two answers after that wait, so the refused purchase never
            // answers again.
            Assert.Equal(2, _answers.Count);
        }

        [Fact]
        public void PendingPurchase_NothingToDo_AStoredOneIsExecuted_AndOnceMoreIsAlreadyDone()
        {
            InAppPurchasesHandler store = StartStore();

            // With nothing pending, the check answers TRANSACTION_SERVICE_IDLE with a cancelled
            // status.
            store.checkPendingPurchase(Answer);
            Assert.Equal(Tuple.Create(false, NOSEC.TRANSACTION_SERVICE_IDLE, MSDK.msdk_TransactionStatus.TRS_Cancelled), WaitForAnswer());

            NodeProfileEventArgs init = null;
            // A trade is initialized directly through the profile session to get a real purchase
            // number, which is then stored as the pending purchase. The casts expect a completed
            // task whose output data is a PrimaryTradeInitOutput; any other answer fails the test
            // with a cast exception.
            Menu.ClientProfileSession.RequestProfileCommand(new InitPrimaryTradeProfileCommand { ProductId = "coins_small" }, (sender, args) => init = args);
            Assert.True(Engine.RunUntil(() => init != null));
            string purchaseNumber = ((PrimaryTradeInitOutput)((ProfileTaskCompleteEventArgs)init).output.data).PurchaseNumber;
            Menu.ClientProfileSession.PendingPurchase = new PurchaseData("coins_small", purchaseNumber, "tx-1");
            store.checkPendingPurchase(Answer);
            Assert.Equal(Tuple.Create(true, NOSEC.UNKNOWN, MSDK.msdk_TransactionStatus.TRS_Success), WaitForAnswer(2));
            Assert.Null(Menu.ClientProfileSession.PendingPurchase);
            Assert.Single(Events("IAP_COMPLETED"));

            // Storing the same purchase number again still answers success and clears it, but adds
            // no second completion event. The balance of 100 shows that coins_small was credited
            // once.
            Menu.ClientProfileSession.PendingPurchase = new PurchaseData("coins_small", purchaseNumber, "tx-1");
            store.checkPendingPurchase(Answer);
            Assert.Equal(Tuple.Create(true, NOSEC.UNKNOWN, MSDK.msdk_TransactionStatus.TRS_Success), WaitForAnswer(3));
            Assert.Null(Menu.ClientProfileSession.PendingPurchase);
            Assert.Single(Events("IAP_COMPLETED"));
            Assert.Equal(100, LogInAgain().Currency);
        }

        [Fact]
        public void PendingPurchase_PaidInTheStoreButNeverExecuted_IsResumed()
        {
            InAppPurchasesHandler store = StartStore();
            MSDK.Store_TestPayPurchases(true);
            // Paying directly in the store, without executePurchase, leaves a paid transaction the
            // game has not executed. The check resumes it, leaves nothing to resume, and the
            // profile counts the five packs.
            MSDK.Store_CallBuyPrimaryItem(MSDK.Store_PrimaryStore().First(item => item.storePack.m_productIdentifier == "packs_five"));

            store.checkPendingPurchase(Answer);

            Assert.Equal(Tuple.Create(true, NOSEC.UNKNOWN, MSDK.msdk_TransactionStatus.TRS_Success), WaitForAnswer());
            Assert.Empty(MSDK.Store_ResumedTransactions());
            Assert.Equal(5, LogInAgain().Counters.PacksBought);
        }

        [Fact]
        public void Purchase_WhileBusyAnswersBusy_AndWithoutAStoreTimesOut()
        {
            // There is no StartStore here, so the store is never initialized.
            StartGame();
            InAppPurchasesHandler store = InAppPurchasesHandler.Instance;

            // The second purchase is answered busy at once, before any frame runs, while the first
            // is still in progress.
            store.executePurchase("coins_big", 1, Answer);
            store.executePurchase("coins_small", 1, Answer);
            Assert.Equal(Tuple.Create(false, NOSEC.TRANSACTION_SERVICE_BUSY, MSDK.msdk_TransactionStatus.TRS_Failed), _answers.Single());

            // The first purchase then ends in TRANSACTION_TIMEOUT, and 200 more frames add no
            // further answers.
            Assert.Equal(Tuple.Create(false, NOSEC.TRANSACTION_TIMEOUT, MSDK.msdk_TransactionStatus.TRS_Failed), WaitForAnswer(2));
            Engine.RunFrames(200);
            Assert.Equal(2, _answers.Count);
        }

        [Fact]
        public void AnalyticsSession_StartsOnceAfterLogin_EndsOnPause_AndStartsAgainOnResume_WithItsConnectionStamps()
        {
            StartGame();

            // After the explicit start call there is exactly one START_SESSION event, carrying
            // session number 1, the system, connection, language, gains and XP.
            FlurryTrackingManager.SendStartSessionEvent();
            var start = Events("START_SESSION").Single().Parameters;
            Assert.Equal("1", start["Session_nb"]);
            Assert.Equal("Android 13.0.0", start["Operating_System"]);
            Assert.Equal("WIFI", start["Connection_Type"]);
            Assert.Equal("English", start["Game_Language"]);
            Assert.Equal("0 - 0", start["Player_Gains"]);
            Assert.Equal("13", start["XP"]);

            // Pausing sends one END_SESSION for session 1, and resuming sends a second
            // START_SESSION.
            Engine.SendApplicationPause(true);
            var end = Events("END_SESSION").Single().Parameters;
            Assert.Equal("0 - 0", end["Player_Coins"]);
            Assert.Equal("1", end["Session_nb"]);

            Engine.SendApplicationPause(false);
            Assert.Equal(2, Events("START_SESSION").Count);

            // The second end reports the first; both stamps are in the client's unit.
            Engine.SendApplicationPause(true);
            var second = Events("END_SESSION")[1].Parameters;
            Assert.InRange(long.Parse(second["Player_Last_Connection"]) - long.Parse(second["Player_First_Connection"]), 0, 60);
        }
    }
}
