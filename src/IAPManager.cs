/*
 * Wraps Unity IAP for a single non-consumable no-ads product and reports results through static
 * events. Start keeps the object across scene loads, registers the product and calls
 * UnityPurchasing.Initialize with this object as listener when no controller exists. OnInitialized
 * stores the controller and extension provider in static fields that every other call checks
 * through IsInitialized. A successful purchase grants no-ads through the in-game UI, and
 * RestorePurchases asks the Apple extension to replay past transactions.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
#pragma warning disable 0649

public class IAPManager : SingletonBehaviour<IAPManager>, IStoreListener
{
    public class ProductInfo
    {
        public string Name, Price;

        public ProductInfo(string name, string price)
        {
            Name = name;
            Price = price;
        }
    }

    /// <summary>
    /// The same id registers the product, is bought by BuyPremium and is matched in
    /// ProcessPurchase.
    /// </summary>
    public static string noAdsKey = "com.breakoutninja.noads";    
    public static Action OnIAPSuccess;
    public static Action<string> OnIAPFailed;

    /// <summary>
    /// Static, so a store connection made through one instance is seen by later instances, which
    /// then skip initialization.
    /// </summary>
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;
    public static Action OnRestoredPurchases, OnRestoredFailed;

    void Start()
    {
        DontDestroyOnLoad(this);
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(noAdsKey, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProduct(string key)
    {
        if (!IsInitialized())
        {
            return;
        }

        BuyProductID(key);
    }

    public ProductInfo GetProductInfo(string key)
    {
        // Both fields read N/A until the store is initialized; afterwards they come from the
        // store's localized metadata.
        ProductInfo returnProduct = new ProductInfo("N/A", "N/A");

        if (IsInitialized())
        {
            returnProduct = new ProductInfo(m_StoreController.products.WithID(key).metadata.localizedTitle, m_StoreController.products.WithID(key).metadata.localizedPriceString);
        }

        return returnProduct;
    }

    void BuyProductID(string productId)
    {
        // Exceptions while starting a purchase are logged and swallowed, so callers get no failure
        // event from this path.
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // An id the store doesn't know yields null, which is logged instead of bought.
                if (product != null && product.availableToPurchase)
                {
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("Failed to purchase: " + product);
                }
            }
            else
            {

            }
        }
        catch (Exception e)
        {
            Debug.Log("Error in purchasing: " + e);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // A failure is logged only when a controller already exists; before that the method
        // returns quietly.
        if (!IsInitialized())
        {
            return;
        }

        Debug.Log("IAP initialize failed with error: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // This event fires before the product id is checked, so it fires for any product.
        if (OnIAPSuccess != null)
            OnIAPSuccess.Invoke();

        Debug.Log("Purchase successful: " + args.purchasedProduct.definition.id);

        if (String.Equals(args.purchasedProduct.definition.id, noAdsKey, StringComparison.Ordinal))
        {
            GiveNoAds();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the purchase is finished and needs no further ProcessPurchase
        // call.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Failures before initialization are ignored; otherwise listeners get the reason's enum
        // name.
        if (!IsInitialized())
        {
            return;
        }

        if (OnIAPFailed != null)
            OnIAPFailed.Invoke(failureReason.ToString());

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases failed. Not initialized.");
            return;
        }

        Debug.Log("RestorePurchases started ...");

        var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
        
        // The restore reports one bool for the whole batch: true raises OnRestoredPurchases, false
        // raises OnRestoredFailed.
        apple.RestoreTransactions((result) =>
        {
            if (result)
            {
                if (OnRestoredPurchases != null)
                    OnRestoredPurchases.Invoke();

                Debug.Log("RestorePurchases :" + result + " (Success)");
            }
            else
            {
                if (OnRestoredFailed != null)
                    OnRestoredFailed.Invoke();

                Debug.Log("RestorePurchases :" + result + " (Fail)");
            }
        });
    }

    public void BuyPremium()
    {
        BuyProduct(noAdsKey);
    }

    public void GiveNoAds()
    {
        // Granting no-ads is handed to IngameUIManager, so that singleton must exist when a
        // purchase completes.
        SingletonBehaviour<IngameUIManager>.Instance.GiveNoAds();
    }
}
