/*
 * Registers the inspector's product list with Unity IAP and applies each purchase to the saved
 * game data. Start registers each product and calls UnityPurchasing.Initialize. The store then
 * calls back OnInitialized, which keeps the controller and extension provider that
 * RestorePurchases needs. ProcessPurchase finds the product data by ID, adds the coins, saves at
 * once and refreshes any coin view. The first instance persists across scene loads, and later
 * copies destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP: registers the scene's products with the store and pays out the purchases that the
/// store hands back, restored ones included.
/// </summary>
[DisallowMultipleComponent]
public class IAPController : MonoBehaviour, IStoreListener
{
    #region Serialized Field

    /// <summary>
    /// Each entry's ID is both registered in Start and looked up in ProcessPurchase, so a product
    /// missing here is never offered by the store.
    /// </summary>
    [SerializeField]
    private List<IAPProductData> _iapProductDataList;

    #endregion

    #region Environment

    public static IAPController Instance;

    /// <summary>
    /// Null until OnInitialized runs, which is why RestorePurchases checks both fields first.
    /// </summary>
    private IStoreController _storeController;
    private IExtensionProvider _storeExtensionProvider;

    #endregion

    #region MonoBehaviour Message

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // A null list would throw here before Initialize is called, and the store would never
        // start.
        foreach (IAPProductData iapProductData in _iapProductDataList)
        {
            builder.AddProduct(iapProductData.ID, iapProductData.Product);
        }

        // Initialization is asynchronous and answers through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    #endregion

    #region Method

    /// <summary>
    /// Every purchase the store restores comes back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (_storeController == null || _storeExtensionProvider == null)
        {
            Debug.Log("Restore purchases failed: the store is not initialized.");
            return;
        }

        _storeExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(OnTransactionsRestored);
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Restore purchases finished: " + success);
    }

    #endregion

    #region IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
        _storeExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    /// <summary>
    /// Grants the product's Amount in its Currency and saves it.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        // Find returns the first entry with this exact ID, or null when none matches.
        IAPProductData iapProductData = _iapProductDataList.Find(product => product.ID == id);

        if (iapProductData == null)
        {
            Debug.LogWarning("Purchase of an unknown product: " + id);
        }
        else if (iapProductData.Currency == IAPProductData.CurrencyType.Coin)
        {
            // The coins are saved straight away, before the store is told the purchase is
            // complete.
            SaveGameController.Instance.SaveGameData.Coin = SaveGameController.Instance.SaveGameData.Coin + iapProductData.Amount;
            SaveGameController.Instance.SaveGame();

            // A purchase can also arrive outside the game scene, where there is no coin view.
            UIViewCoin uiViewCoin = FindObjectOfType<UIViewCoin>();
            if (uiViewCoin != null)
                uiViewCoin.UpdateCoinText(0.25f);
        }
        else
        {
            Debug.LogWarning("Purchase in a currency the save data does not hold: " + iapProductData.Currency);
        }

        // Complete is returned in every branch, unknown products and currencies included, so Unity
        // IAP treats the transaction as finished rather than pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + ", " + failureReason);
    }

    #endregion
}
