/*
 * Serializable description of one in-app purchase product: its ID, price text, an amount, a
 * currency kind and a Unity IAP product type.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class IAPProductData
{
    [Sirenix.OdinInspector.ReadOnly]
    public String ID;
    public String Price;
    public Int32 Amount;
    public CurrencyType Currency;

    public ProductType Product;

    #region Nested Types

    public enum CurrencyType
    {
        Coin,
        PremiumCoin,
    }

    #endregion
}
