/*
 * In-app purchases over the store's billing service. Product 1 is "all tips". BuyProduct and
 * RestoreTransaction call back once with the store's answer.
 */
using System;

public class IAPManager
{
    public static readonly IAPManager Instance = new IAPManager();

    private IAPItem[] m_Items = { new IAPItem(1, "all_tips") };

    public IAPItem GetIAPItemByID(int id)
    {
        return Array.Find(m_Items, item => item.m_ID == id);
    }

    public string GetProdectPrice(int id)
    {
        return BillingService.GetPrice(GetIAPItemByID(id).m_ProductId);
    }

    public void BuyProduct(int id, Action<bool, IAPResult> callback)
    {
        IAPItem item = GetIAPItemByID(id);
        BillingService.Purchase(item.m_ProductId, isSucc => callback(isSucc, new IAPResult()));
    }

    public void RestoreTransaction(Action<bool, IAPResult> callback)
    {
        BillingService.Restore(isSucc => callback(isSucc, new IAPResult()));
    }
}

/// <summary>
/// A product of the store: the game's id and the store's product id.
/// </summary>
public class IAPItem
{
    public int m_ID;
    public string m_ProductId;

    public IAPItem(int id, string productId)
    {
        m_ID = id;
        m_ProductId = productId;
    }
}

/// <summary>
/// The answer to a purchase, handed on with its success.
/// </summary>
public class IAPResult
{
}
