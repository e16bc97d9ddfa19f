/*
 * Drives in-app purchases as a singleton that survives scene loads, coordinating the native store
 * SDK with a profile web service. InitializeInAppPurchases waits for the SDK and for the dynamic
 * store's trade list, then initializes the store. executePurchase and checkPendingPurchase each
 * start a coroutine that sends an init command, buys through the store (new purchases only), then
 * sends an exec command carrying the store transaction id. The web-service handlers move the
 * shared _pendingTransaction status, which the coroutines poll every 0.25 s. Only one transaction
 * runs at a time: _isBusy is set on entry and cleared only in sendCallback, which also reports the
 * outcome to the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MATSDK;
using Assets.Scripts;
using Assets.Scripts.NetworkClasses;
using Logger = Assets.Scripts.Logger;

/// <summary>
/// MSDK sample InAppPurchases sample
/// This calls shows the MSDK sample features available for In App Purchases in the mobile stores.
/// </summary>
public class InAppPurchasesHandler : MonoBehaviour
{
    /// <summary>
    /// Reward item id whose amounts getCurrencyAmountFromProduct adds up; rewards with any other id
    /// are ignored.
    /// </summary>
    public const uint CURRENCY_ITEM_ID = 2982;

    /// <summary>
    /// Singleton instance of the main class.
    /// </summary>
    private static InAppPurchasesHandler s_instance = null;
    /// <summary>
    /// True once store init reports success or IAP_ALREADY_INITIALIZED; set false again only when
    /// init runs with no network. executePurchaseCoroutine waits on it before doing anything.
    /// </summary>
    public bool IsInitialized { get { return _isInitialized; } }

    /// <summary>
    /// Singleton getter.
    /// </summary>
    public static InAppPurchasesHandler Instance
    {
        get
        {
            // Every access goes through createInstance, so the first read of Instance is what
            // creates the handler.
            return createInstance();
        }
    }

    /// <summary>
    /// Singleton constructor.
    /// </summary>
    private static InAppPurchasesHandler createInstance()
    {
        // Lazy creation: the first call instantiates the prefab loaded from Resources under the
        // name InAppPurchasesHandler and keeps its component; later calls return that same object.
        if (s_instance == null)
        {
            // Create game object, map script to it and get instance of object.
            s_instance = Instantiate(Resources.Load("InAppPurchasesHandler") as GameObject).GetComponent<InAppPurchasesHandler>();
        }
        return s_instance;
    }

    /// <summary>
    /// One slot shared by executePurchase and checkPendingPurchase. A caller arriving while busy is
    /// answered at once and does not replace it; sendCallback invokes the stored one.
    /// </summary>
    private Action<bool, NOSEC, MSDK.msdk_TransactionStatus> callback;

    /// <summary>
    /// Fetched once from OnlineServiceLocator during init and reused afterwards; getAmountForPack
    /// reports "0" while it is still null.
    /// </summary>
    private DynamicStore dynamicStore;

    /// <summary>
    /// Set when executePurchase or checkPendingPurchase accepts a request and cleared only in
    /// sendCallback; while set, new requests are refused with TRANSACTION_SERVICE_BUSY.
    /// </summary>
    private bool _isBusy;
    /// <summary>
    /// Prevents a second init coroutine from starting; cleared when the coroutine finishes,
    /// whatever the outcome.
    /// </summary>
    private bool _isInitializing;
    private bool _isInitialized;
    /// <summary>
    /// Rebuilt from the SDK on every getPrimaryStoreProducts call.
    /// </summary>
    private List<PrimaryStoreProduct> _primaryStoreProduct;

    /// <summary>
    /// The transaction the web-service handlers write into. Each coroutine assigns it before
    /// sending a command, because the handlers set its purchaseNumber and status directly.
    /// </summary>
    private PrimaryStoreTransaction _pendingTransaction;

    /// <summary>
    /// First resumed transaction reported by the SDK; its id is cleared from the SDK after a
    /// pending-purchase exec wait ends.
    /// </summary>
    private MSDK.msdk_IAPProduct _transactionToResume;

    /// <summary>
    /// Purchase number that sendCallback reports to the server; reset to null after every callback.
    /// </summary>
    private string _purchaseNumber;

    private void Awake()
    {
        // Keeps the singleton alive across scene loads, so its running coroutines and stored
        // callback survive them.
        DontDestroyOnLoad(this);
    }

    public void InitializeInAppPurchases()
    {
        Logger.Log(">>>>>>>>>>>> InitializeInAppPurchases" + System.Environment.StackTrace);

        // A call while init is running is ignored; a call after init has finished runs it again.
        if (_isInitializing)
            return;
        _isInitializing = true;

        Logger.Log(">>>>>>>>>>>> InitializeInAppPurchases 2");

        // Stops these coroutines by name before a fresh init coroutine starts.
        StopCoroutine("executePurchaseCoroutine");
        StopCoroutine("InitializeInAppPurchasesCoroutine");

        StartCoroutine("InitializeInAppPurchasesCoroutine");
    }

    private IEnumerator InitializeInAppPurchasesCoroutine()
    {
        // Polls once per frame; the store is not touched until the SDK reports its init is done.
        while (!MsdkHandler.Instance.IsMsdkInitDone)
        {
            yield return null;
        }

        // With no network the store is not initialized and IsInitialized is forced false, so a
        // later purchase fails by timeout while waiting for it.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (dynamicStore == null)
            {
                // The store service may be registered after this coroutine starts, so it is polled
                // frame by frame.
                while (OnlineServiceLocator.GetOnlineService(OnlineServiceKey.DS) == null)
                {
                    yield return null;
                }
                dynamicStore = OnlineServiceLocator.GetOnlineService(OnlineServiceKey.DS) as DynamicStore;
            }

            // Init goes on only once at least one primary trade is loaded.
            while (dynamicStore.PrimaryTrades == null || dynamicStore.PrimaryTrades.Count <= 0)
            {
                yield return null;
            }

            Int32 lPrimaryTradesCount = dynamicStore.PrimaryTrades.Count;
            // One consumable product entry per primary trade, identified by the trade's source
            // product id.
            MSDK.msdk_IAPProduct[] IAPProducts = new MSDK.msdk_IAPProduct[lPrimaryTradesCount];

            for (int index = 0; index < lPrimaryTradesCount; ++index)
            {
                MSDK.IAPProduct_Init(IAPProducts[index]);
                IAPProducts[index].m_productIdentifier = dynamicStore.PrimaryTrades[index].source.product_id;
                IAPProducts[index].m_productType = MSDK.msdk_ProductType.IAPPT_Consumable;
            }

            MSDK.Store_CallInit();

            // Wait until process is complete.
            while (MSDK.Store_StatusInit() == MSDK.msdk_Status.STATUS_INIT_IN_PROGRESS || MSDK.Store_StatusInit() == MSDK.msdk_Status.STATUS_INIT_NOT_STARTED)
            {
                yield return null;
            }

            // Init completed. Check status.
            if (MSDK.Store_StatusInit() == MSDK.msdk_Status.STATUS_INIT_COMPLETE)
            {
                if (MSDK.Store_ResultInit() == MSDK.msdk_Result.MSDK_SUCCESS)
                {
                    _isInitialized = true;
                    DumpStuff();
                    Debug.Log("IAP init succesfully");
                }
                else
                {
                    // A store that is already initialized is treated as usable, although the
                    // result is still logged as an error.
                    if (MSDK.Store_ResultInit() == MSDK.msdk_Result.IAP_ALREADY_INITIALIZED)
                    {
                        _isInitialized = true;
                    }
                    Debug.LogError("Unable to init IAP: " + MSDK.Store_ResultInit());
                }
            }
            else
            {
                Debug.LogError("Unable to init IAP: " + MSDK.Store_ResultInit());
            }
        }
        else
        {
            _isInitialized = false;
        }
        // Cleared on every path so that InitializeInAppPurchases can start init again.
        _isInitializing = false;
        yield return null;
        Debug.Log("Finished InitializeInAppPurchasesCoroutine");
    }

    /// <summary>
    /// Debug output only: logs each valid primary store product with its pack status and
    /// transaction id, then every user store item with its amount.
    /// </summary>
    public void DumpStuff()
    {
        List<PrimaryStoreProduct> products = getPrimaryStoreProducts();
            foreach (var product in products)
            {
                Debug.Log("MSDK product id: " + product.ProductId);
                Debug.Log("MSDK product type: " + product.ProductType);
                Debug.Log("MSDK product status: " + product.ProductStatus);
                Debug.Log("MSDK product item pack status: " + product.SourceItem.storePack.m_productStatus);
                Debug.Log("MSDK product item pack transaction id: " + product.SourceItem.storePack.m_ubiTransactionId);
            }
            MSDK.msdk_StoreItem[] msdkItems = MSDK.Store_UserItems();
            foreach (var item in msdkItems)
            {
                Debug.Log("MSDK item id: " + item.itemId);
                Debug.Log("MSDK item amount: " + item.amount);
            }
    }

    /// <summary>
    /// Sums the amounts of rewards whose itemId equals CURRENCY_ITEM_ID in the product's gettings;
    /// rewards of 100 and 20 with that id plus one with another id give 120. An exception is
    /// swallowed, and the total summed before it is returned, 0 if it came first.
    /// </summary>
    public int getCurrencyAmountFromProduct(string productID)
    {
        int currencies = 0;
        try
        {
            PrimaryStoreProduct product = getIAPProduct(productID);
            // getIAPProduct returns a default product rather than null when nothing matches, so
            // this check also passes for unknown ids.
            if (product != null)
            {
                foreach (var reward in product.SourceItem.gettings)
                {
                    if (reward.itemId == CURRENCY_ITEM_ID)
                    {
                        currencies += (int)reward.amount;
                    }
                }
            }
        }
        catch (Exception)
        {

        }
        return currencies;
    }

    /// <summary>
    /// Starts a purchase unless a transaction is in progress; a busy call is answered synchronously
    /// with TRANSACTION_SERVICE_BUSY and leaves the stored callback untouched. quantity is handed
    /// to the coroutine.
    /// </summary>
    public void executePurchase(string productID, int quantity, Action<bool, NOSEC, MSDK.msdk_TransactionStatus> callback)
    {
        if (_isBusy)
        {
            if (callback != null)
                callback(false, NOSEC.TRANSACTION_SERVICE_BUSY, MSDK.msdk_TransactionStatus.TRS_Failed);
            return;
        }
        _isBusy = true;

        this.callback = callback;

        StartCoroutine(executePurchaseCoroutine(productID, quantity));
    }

    /// <summary>
    /// Resends the server exec for a purchase left pending on the profile session, or for a
    /// transaction the SDK resumed; same busy rule as executePurchase.
    /// </summary>
    public void checkPendingPurchase(Action<bool, NOSEC, MSDK.msdk_TransactionStatus> callback)
    {
        if (_isBusy)
        {
            if (callback != null)
                callback(false, NOSEC.TRANSACTION_SERVICE_BUSY, MSDK.msdk_TransactionStatus.TRS_Failed);
            return;
        }
        _isBusy = true;

        this.callback = callback;

        StartCoroutine(checkPendingPurchaseCoroutine());
    }

    private void sendCallback(bool success, NOSEC errcode, string message, MSDK.msdk_TransactionStatus status)
    {
        // Cleared before the callback runs, so the callback itself can start a new transaction.
        _isBusy = false;

        Logger.Log(">>>>>>>>>> InAppPurchasesHandler.sendCallback _purchaseNumber=" + _purchaseNumber + " ; errcode=" + errcode.ToString());
        // The final client state is reported to the server only when there is a purchase number
        // and the outcome is neither idle nor unavailable; message "Transaction failed." with
        // status TRS_Failed gives ClientState "Transaction failed. [TRS_Failed]".
        if (!string.IsNullOrEmpty(_purchaseNumber) && errcode != NOSEC.TRANSACTION_SERVICE_IDLE && errcode != NOSEC.TRANSACTION_SERVICE_UNAVAILABLE)
        {
            // let's update the exec status of our PrimaryTrade db item:
            UpdatePrimaryTradeProfileCommand cmd = new UpdatePrimaryTradeProfileCommand();
            cmd.PurchaseNumber = _purchaseNumber;
            cmd.ClientState = message + " [" + status + "]";
            Menu.ClientProfileSession.RequestProfileCommand(cmd, PrimaryTradeUpdatedHandler);
        }

        _purchaseNumber = null;
        if (success)
        {
            Debug.Log(message);

            if (callback != null)
            {
                callback(true, NOSEC.UNKNOWN, status);
            }
        }
        else
        {
            Debug.LogError(message);

            if (callback != null)
            {
                callback(false, errcode, status);
            }
        }
    }

    IEnumerator executePurchaseCoroutine(string productID, int quantity)
    {
        ProfileSession cps = Menu.ClientProfileSession;

        // Check pending ...
        if (cps.PendingPurchase != null && !cps.PendingPurchase.isEmpty)
        {
            Logger.Log("Another transaction is pending... marking it as orphaned.");
            cps.OrphanedPurchases.content.Add(cps.PendingPurchase);
            cps.PendingPurchase = null;
        }

        PrimaryStoreTransaction pst = new PrimaryStoreTransaction();

        // Wait for IAPInit()..
        int loop = 0;
        // Waits for store init in 0.25 s steps; the 21st step (about 5.25 s) fails the transaction
        // with TRANSACTION_TIMEOUT.
        while (!_isInitialized)
        {
            yield return new WaitForSeconds(0.25f);
            if (++loop > 20)
            {
                sendCallback(false, NOSEC.TRANSACTION_TIMEOUT, "Transaction failed: Operation timed out.", MSDK.msdk_TransactionStatus.TRS_Failed);
                yield break;
            }
        }
        // Assigned before the init command is sent, because PrimaryTradeInitializedHandler writes
        // the server's purchase number and status into this object.
        _pendingTransaction = pst;
        _purchaseNumber = pst.purchaseNumber;

        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 0 productID=" + productID);

        // # 1 Initialize the product
        cps.RequestProfileCommand(new InitPrimaryTradeProfileCommand { ProductId = productID }, PrimaryTradeInitializedHandler);
        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 1");

        // ... wait for pst.status==1 ... Need to be increased for a low connections case
        loop = 0;
        // The handler sets status 1 on success; after 61 waits of 0.25 s (about 15.25 s) without
        // it, the coroutine sends a timeout callback.
        while (pst.status != 1)
        {
            // 204: PrimaryTradeInitializedHandler has already answered the refusal.
            if (pst.status == 204)
                yield break;
            yield return new WaitForSeconds(0.25f);
            if (++loop > 60)
            {
                sendCallback(false, NOSEC.TRANSACTION_TIMEOUT, "Transaction failed: Operation timed out.", MSDK.msdk_TransactionStatus.TRS_Failed);
                yield break;
            }
        }
        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2");

        // Looked up only after the server accepted the trade; an unknown or invalid product fails
        // the transaction before the store is called.
        PrimaryStoreProduct product = getIAPProduct(productID);
        if (product == null || !product.IsValid)
        {
            sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed: Product '" + productID + "' does not exist.", MSDK.msdk_TransactionStatus.TRS_Failed);
            yield break;
        }

        // # 2 Call native platform iap to buy product
        MSDK.msdk_PrimaryStoreItem item = product.SourceItem;
        // Hands the item to the native store; its status is then polled every 0.25 s.
        MSDK.Store_CallBuyPrimaryItem(item);
        yield return new WaitForSeconds(0.25f);

        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2b");
        // Wait for store_status to be STATUS_BUYITEM_COMPLETE
        loop = 0;
        // Polls every 0.25 s until the store reports the buy has finished.
        while (MSDK.Store_StatusBuyPrimaryItem(item) != MSDK.msdk_Status.STATUS_BUYITEM_COMPLETE)
        {
            yield return new WaitForSeconds(0.25f);
            Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2b2 {status: " + MSDK.Store_StatusBuyPrimaryItem(item) + "}");
        }
        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2c {status: " + MSDK.Store_StatusBuyPrimaryItem(item) + "}");

        // Grab result
        MSDK.msdk_PrimaryPurchaseResult purchaseResult = MSDK.Store_ResultBuyPrimaryItem(item);
        Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2g");

        if (purchaseResult.transactionStatus == MSDK.msdk_TransactionStatus.TRS_Success)
        {
            Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2i");
            MSDK.msdk_PrimaryStoreItem pstItem = purchaseResult.item;
            MSDK.msdk_IAPProduct storePack = pstItem.storePack;
            Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2k sp.m_ubiTransactionId=" + storePack.m_ubiTransactionId);
            // The purchase moves on to the server only when the store result carries a transaction
            // id; otherwise it fails.
            if (!String.IsNullOrEmpty(storePack.m_ubiTransactionId))
            {
                Debug.Log("Transaction success");
                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 2l");

                // # 3 register transaction id to dynamic store datacenter
                pst.status = 0x7F;
                pst.productId = storePack.m_productIdentifier;
                pst.transactionId = storePack.m_ubiTransactionId;

                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 3");

                // Saved on the profile session before exec is sent, so checkPendingPurchase can
                // resend exec with the same product, purchase number and transaction id; the exec
                // handler clears it once the purchase completes.
                cps.PendingPurchase = new PurchaseData(pst.productId, pst.purchaseNumber, pst.transactionId);

                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 4");

                // # 4 finalise the product purchase
                ExecPrimaryTradeProfileCommand cmd = new ExecPrimaryTradeProfileCommand();
                cmd.ProductId = pst.productId;
                cmd.TransactionId = pst.transactionId;
                cmd.PurchaseNumber = pst.purchaseNumber;
                cps.RequestProfileCommand(cmd, PrimaryTradeExecutedHandler);

                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 5");

                // ... wait for pst to be complete ...
                loop = 0;
                // Ends as soon as the exec handler changes the status, or sends a timeout callback
                // after 61 waits of 0.25 s.
                while (pst.status == 0x7F)
                {
                    yield return new WaitForSeconds(0.25f);
                    if (++loop > 60)
                    {
                        sendCallback(false, NOSEC.TRANSACTION_TIMEOUT, "Transaction failed: Operation timed out.", MSDK.msdk_TransactionStatus.TRS_Failed);
                        yield break;
                    }
                }
                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 6");

                // # 5 release pending transaction reference
                _pendingTransaction = null;

                // MAT purchase event built from the store pack's price, currency, title, product
                // id, status and transaction id.
                MATEvent data = new MATEvent("purchase");
                data.revenue = storePack.m_price;
                data.currencyCode = storePack.m_localCurrency;
                data.contentType = storePack.m_localizedTitle;
                data.contentId = storePack.m_productIdentifier;
                data.transactionState = (Int32)storePack.m_productStatus;
                data.receipt = storePack.m_ubiTransactionId;

                MATWrapper.GetInstance().TrackPurchaseEvent(data);

                // SEND FB purchase event
                MSDK.Analytics_AddParamFbInt(MSDK.MSDK_FACEBOOK_EVENT.EVT_Purchased, MSDK.MSDK_FACEBOOK_PARAM.PARAM_Success,
                    (Int16)storePack.m_price);
                MSDK.Analytics_AddParamFbString(MSDK.MSDK_FACEBOOK_EVENT.EVT_Purchased, MSDK.MSDK_FACEBOOK_PARAM.PARAM_Currency,
                    storePack.m_localCurrency);

                // Track Purchase Event
                MSDK.Analytics_TrackFbEvent(MSDK.MSDK_FACEBOOK_EVENT.EVT_Purchased);

                Logger.Log(">>>>>>>>>>>> executePurchaseCoroutine 7");
            }
            else
            {
                sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed, the received transaction id is null.", purchaseResult.transactionStatus);
            }
        }
        else
        {
            sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed.", purchaseResult.transactionStatus);
        }

        // Release product
        MSDK.Store_ReleaseBuyPrimaryItem(item);
    }

    IEnumerator restoreProducts()
    {
        yield break;
    }

    /// <summary>
    /// Uses the session's stored pending purchase if there is one; otherwise it takes the first
    /// SDK-resumed transaction, registers it with an init command and reads the session again. Then
    /// it sends exec and waits for the reply as executePurchaseCoroutine does.
    /// </summary>
    IEnumerator checkPendingPurchaseCoroutine()
    {
        ProfileSession cps = Menu.ClientProfileSession;
        PurchaseData pp = cps.PendingPurchase;

        PrimaryStoreTransaction pst = null;

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 1");

        if (pp == null || pp.isEmpty)
        {
            // Try to retrieve an old transaction from the SDK itself:
            try
            {
                Logger.Log(">>>>>>>>>>>> Trying to retrieve resumed transactions...");
                MSDK.msdk_IAPProduct[] resumedTransactions = MSDK.Store_ResumedTransactions();
                // Only the first resumed transaction is taken; the break ends the loop after it.
                for (int i = 0; i < resumedTransactions.Length; i++)
                {
                    _transactionToResume = resumedTransactions[i];
                    pst = new PrimaryStoreTransaction();
                    // Starts at 0x7F, which the init wait below treats as not ready until the
                    // handler sets 1.
                    pst.status = 0x7F;
                    pst.productId = _transactionToResume.m_productIdentifier;
                    pst.transactionId = _transactionToResume.m_ubiTransactionId;
                    Logger.Log(">>>>>>>>>>>>>> Transaction to resume m_ubiTransactionId: " + _transactionToResume.m_ubiTransactionId);
                    break;
                }
                Logger.Log(">>>>>>>>>>>> Done.");
            }
            catch (Exception e)
            {
                Logger.Log(">>>>>>>>>>>> Error while trying to retrieve resumed transactions: " + e.ToString());
            }

            Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 2");

            if (pst != null)
            {
                Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 3");

                // Recorded as pending before the init command, so the session holds it even if no
                // server reply arrives.
                cps.PendingPurchase = new PurchaseData(pst.productId, pst.purchaseNumber, pst.transactionId);
                _pendingTransaction = pst;
                _purchaseNumber = pst.purchaseNumber;

                // ... call CMD_PROF_PRIMARYTRADE Init (check if exists) ...
                InitPrimaryTradeProfileCommand cmd = new InitPrimaryTradeProfileCommand();
                cmd.ProductId = pst.productId;
                cps.RequestProfileCommand(cmd, PrimaryTradeInitializedHandler);

                Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 4");

                // ... wait for pst.status==1 ...
                int loop = 0;
                while (pst.status != 1)
                {
                    // 204 means PrimaryTradeInitializedHandler has already sent the failure
                    // callback, so the coroutine exits without sending a second one.
                    if (pst.status == 204)
                        yield break;
                    yield return new WaitForSeconds(0.25f);
                    if (++loop > 60)
                    {
                        sendCallback(false, NOSEC.TRANSACTION_TIMEOUT, "Transaction failed: Operation timed out.", MSDK.msdk_TransactionStatus.TRS_Failed);
                        yield break;
                    }
                }

                Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 5");

                // ... get pending purchase ...
                pp = cps.PendingPurchase;
            }

            // Nothing stored and nothing resumed: answered as TRANSACTION_SERVICE_IDLE, which
            // sendCallback does not report to the server.
            if (pp == null || pp.isEmpty)
            {
                sendCallback(false, NOSEC.TRANSACTION_SERVICE_IDLE, "Nothing to do.", MSDK.msdk_TransactionStatus.TRS_Cancelled);
                yield break;
            }
        }

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 6");

        // # Call CMD_PROF_PRIMARYTRADE Exec
        pst = new PrimaryStoreTransaction();
        pst.status = 0x7F;
        pst.productId = pp.productId;
        pst.purchaseNumber = pp.purchaseNumber;
        pst.transactionId = pp.transactionId;
        _pendingTransaction = pst;
        _purchaseNumber = pst.purchaseNumber;

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 7");

        // ... finalise the product purchase
        ExecPrimaryTradeProfileCommand cmd2 = new ExecPrimaryTradeProfileCommand();
        cmd2.ProductId = pst.productId;
        cmd2.TransactionId = pst.transactionId;
        cmd2.PurchaseNumber = pst.purchaseNumber;
        cps.RequestProfileCommand(cmd2, PrimaryTradeExecutedHandler);

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 8");

        // ... wait for pst to be complete ...
        int loop2 = 0;
        while (pst.status == 0x7F)
        {
            yield return new WaitForSeconds(0.25f);
            if (++loop2 > 60)
            {
                sendCallback(false, NOSEC.TRANSACTION_TIMEOUT, "Transaction failed: Operation timed out.", MSDK.msdk_TransactionStatus.TRS_Failed);
                yield break;
            }
        }

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 9");

        try
        {
            Logger.Log(">>>>>>>>>>>> Trying to clear the resumed transaction...");
            // Runs once the exec wait ends; exceptions from the SDK calls are only logged.
            MSDK.Store_ClearResumedTransaction(_transactionToResume.m_ubiTransactionId);
            MSDK.Store_ReleaseResumedTransactions();
            Logger.Log(">>>>>>>>>>>> Done.");
        }
        catch (Exception e)
        {
            Logger.Log(">>>>>>>>>>>> Error while trying to clear a resumed transaction: " + e.ToString());
        }

        Logger.Log(">>>>>>>>>>>> checkPendingPurchaseCoroutine 10");

        // # Release pending transaction reference
        _pendingTransaction = null;
    }

    #region Web service callbacks

    /// <summary>
    /// Reply to the init command. Success with output stores the server's purchase number in the
    /// pending transaction and sets status 1. Any failure sets 204 first and then sends the failure
    /// callback, so the polling coroutine exits without sending its own.
    /// </summary>
    private void PrimaryTradeInitializedHandler(object sender, NodeProfileEventArgs args)
    {
        Logger.Log(">>>>>>>>>>>> PrimaryTradeInitializedHandler 1");

        if (args.success)
        {
            Logger.Log(">>>>>>>>>>>> PrimaryTradeInitializedHandler 2");

            PrimaryTradeInitOutput primaryTradeInitOutput = (args as ProfileTaskCompleteEventArgs).output.data as PrimaryTradeInitOutput;
            if (primaryTradeInitOutput != null)
            {
                Logger.Log(">>>>>>>>>>>> PrimaryTradeInitializedHandler 3");

                // # Update pst.purchaseNumber with primaryTradeInitOutput.PurchaseNumber
                _pendingTransaction.purchaseNumber = primaryTradeInitOutput.PurchaseNumber;
                _pendingTransaction.status = 1;

                _purchaseNumber = primaryTradeInitOutput.PurchaseNumber;
            }
            else
            {
                _pendingTransaction.status = 204;
                sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed: No task output.", MSDK.msdk_TransactionStatus.TRS_Error);
            }
        }
        else
        {
            _pendingTransaction.status = 204;
            sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed: " + args.errorMessage, MSDK.msdk_TransactionStatus.TRS_Error);
        }
    }

    /// <summary>
    /// Reply to the exec command. A matching transaction id, or a PURCHASE_ALREADY_DONE error,
    /// completes the purchase: status 0xFF, the session's PendingPurchase cleared, then a success
    /// callback. Other server errors set 204 and pass the server's error code on to the caller.
    /// </summary>
    private void PrimaryTradeExecutedHandler(object sender, NodeProfileEventArgs args)
    {
        ProfileSession cps = Menu.ClientProfileSession;

        Logger.Log(">>>>>>>>>>>> PrimaryTradeExecutedHandler 1");

        if (args.success)
        {
            Logger.Log(">>>>>>>>>>>> PrimaryTradeExecutedHandler 2");

            PrimaryTradeExecOutput primaryTradeExecOutput = (args as ProfileTaskCompleteEventArgs).output.data as PrimaryTradeExecOutput;
            if (primaryTradeExecOutput != null)
            {
                Logger.Log(">>>>>>>>>>>> PrimaryTradeExecutedHandler 3");

                // The server must echo the transaction id of _pendingTransaction; any other id is
                // treated as a failure.
                if (primaryTradeExecOutput.TransactionId == _pendingTransaction.transactionId)
                {
                    Logger.Log(">>>>>>>>>>>> PrimaryTradeExecutedHandler 4");

                    _pendingTransaction.status = 0xFF;
                    cps.PendingPurchase = null;

                    sendCallback(true, NOSEC.TRANSACTION_SUCCESS, "Successful purchase!", MSDK.msdk_TransactionStatus.TRS_Success);
                }
                else
                {
                    sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed: Unknown transaction '" + primaryTradeExecOutput.TransactionId + "'.", MSDK.msdk_TransactionStatus.TRS_Error);
                }
            }
            else
            {
                sendCallback(false, NOSEC.TRANSACTION_FAILED, "Transaction failed: No task output.", MSDK.msdk_TransactionStatus.TRS_Error);
            }
        }
        else if (args.errorCode == (int)NOSEC.PURCHASE_ALREADY_DONE)
        {
            _pendingTransaction.status = 0xFF;
            cps.PendingPurchase = null;

            sendCallback(true, NOSEC.PURCHASE_ALREADY_DONE, "Purchase already done.", MSDK.msdk_TransactionStatus.TRS_Success);
        }
        else
        {
            _pendingTransaction.status = 204;
            sendCallback(false, (NOSEC)args.errorCode, "Transaction failed: " + args.errorMessage, MSDK.msdk_TransactionStatus.TRS_Error);
        }
    }

    /// <summary>
    /// Only logs; the outcome of the client-state update is not checked.
    /// </summary>
    private void PrimaryTradeUpdatedHandler(object sender, NodeProfileEventArgs args)
    {
        Logger.Log(">>>>>>>>>>>> PrimaryTradeUpdatedHandler");
    }
    #endregion

    public void restorePurchases()
    {
        StartCoroutine("restoreProducts");
    }

    /// <summary>
    /// Rebuilds the list from the SDK on each call, dropping invalid items and sorting by ascending
    /// Priority; priorities 3, 1, 2 come out as 1, 2, 3.
    /// </summary>
    public List<PrimaryStoreProduct> getPrimaryStoreProducts()
    {
        _primaryStoreProduct = new List<PrimaryStoreProduct>();
        MSDK.msdk_PrimaryStoreItem[] items = MSDK.Store_PrimaryStore();
        for (int i = 0; i < items.Length; i++)
        {
            PrimaryStoreProduct item = new PrimaryStoreProduct(items[i]);
            if (item.IsValid)
            {
                _primaryStoreProduct.Add(item);
            }
        }
        var sortedProducts = _primaryStoreProduct.ToArray();
        Array.Sort(sortedProducts, (x, y) => { return x.Priority - y.Priority; });
        _primaryStoreProduct = new List<PrimaryStoreProduct>(sortedProducts);

        return _primaryStoreProduct;
    }

    /// <summary>
    /// Returns the amount of the first result item of the primary trade matching productID, or "0"
    /// when the store is not loaded yet or no trade matches.
    /// </summary>
    public string getAmountForPack(string productID)
    {
        Debug.Log("MSDK product id is " + productID);

        if (dynamicStore != null)
        {
            var primaryTradeByProductId = dynamicStore.GetPrimaryTradeByProductId(productID);
            if (primaryTradeByProductId != null)
            {
                Debug.Log("MSDK amount is " + primaryTradeByProductId.result.items[0].amount);
                return primaryTradeByProductId.result.items[0].amount;
            }
        }
        else
        {
            Debug.Log("MSDK Dynamic store is null");
        }

        // sometimes we need to return something, so if we can't find the pack amount,
        // just return zero for now so the UI doesn't break.
        return "0";
    }

    /// <summary>
    /// Linear search over a freshly rebuilt product list; when nothing matches it returns a default
    /// PrimaryStoreProduct instead of null, so callers check IsValid.
    /// </summary>
    public PrimaryStoreProduct getIAPProduct(string productID)
    {
        List<PrimaryStoreProduct> products = getPrimaryStoreProducts();
        foreach (var product in products)
        {
            if (product.ProductId == productID)
            {
                return product;
            }
        }
        return new PrimaryStoreProduct();
    }
}
