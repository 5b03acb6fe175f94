using OnePF;
using System;

/// <summary>
/// Hands a payment that the payment SDK reports paid to the callback PurchaseProduct set.
/// </summary>
public class AdPayCallback
{
    public static readonly AdPayCallback Instance = new AdPayCallback();

    Action<Purchase> callback;

    public void SetCallback(Action<Purchase> callback)
    {
        this.callback = callback;
    }

    // Called with the SKU when the payment SDK reports it paid.
    public void OnPaySucceeded(string sku)
    {
        if (callback != null)
            callback(new Purchase(sku));
    }
}
