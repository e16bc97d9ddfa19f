/// <summary>
/// A product of the platform store. The empty product, for an unknown id, is not valid.
/// </summary>
public class PrimaryStoreProduct
{
    public PrimaryStoreProduct()
    {
    }

    public PrimaryStoreProduct(MSDK.msdk_PrimaryStoreItem item)
    {
        SourceItem = item;
    }

    public MSDK.msdk_PrimaryStoreItem SourceItem { get; private set; }

    /// <summary>
    /// Only a product the store can sell now is valid.
    /// </summary>
    public bool IsValid
    {
        get { return SourceItem != null && SourceItem.storePack.m_productStatus == MSDK.msdk_ProductStatus.IAPPS_Available; }
    }

    public string ProductId
    {
        get { return SourceItem.storePack.m_productIdentifier; }
    }

    public MSDK.msdk_ProductType ProductType
    {
        get { return SourceItem.storePack.m_productType; }
    }

    public MSDK.msdk_ProductStatus ProductStatus
    {
        get { return SourceItem.storePack.m_productStatus; }
    }

    public int Priority
    {
        get { return SourceItem.priority; }
    }

    public string FormattedPrice
    {
        get { return SourceItem.storePack.m_localizedPrice; }
    }
}

/// <summary>
/// A purchase under way. Status 1 once the server has opened the trade, 0x7F while waiting for
/// the server to execute it, 0xFF when done and 204 on a server failure.
/// </summary>
public class PrimaryStoreTransaction
{
    public int status;
    public string productId;
    public string purchaseNumber;
    public string transactionId;
}
