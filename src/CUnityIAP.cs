using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the shop's gem packs through the store. Shop row i is the consumable product "cash_i"; a
/// paid purchase adds the row's Value to mCash and saves "Cash". The store calls back through the
/// IStoreListener methods below.
/// </summary>
public class CUnityIAP : MonoBehaviour, IStoreListener
{
    private IStoreController mpStoreController;
    private IExtensionProvider mpExtensionProvider;

    private const string mProductHead = "cash_";

    /// <summary>
    /// The product list follows the shop table; when CMainScene has not loaded it yet, BuyCash and
    /// RestorePurchase initialize later.
    /// </summary>
    void Start()
    {
        if (CGamePlayerMgr.GetInst().mShopDataAns != null)
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder tBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < CGamePlayerMgr.GetInst().mShopDataAns.shop.Length; i++)
        {
            tBuilder.AddProduct(mProductHead + i, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, tBuilder);
    }

    private bool IsInitialized()
    {
        return mpStoreController != null && mpExtensionProvider != null;
    }

    /// <summary>
    /// Asks the store for shop row tIndex's pack; the gems come only through ProcessPurchase.
    /// </summary>
    public void BuyCash(int tIndex)
    {
        InitializePurchasing();
        if (IsInitialized())
        {
            mpStoreController.InitiatePurchase(mProductHead + tIndex);
        }
        else
        {
            Debug.Log("BuyCash FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Asks the store to hand back earlier purchases; consumable gems are not restored, so the
    /// answer is only logged.
    /// </summary>
    public void RestorePurchase()
    {
        InitializePurchasing();
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchase FAIL. Not initialized.");
            return;
        }

#if UNITY_IOS
        mpExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(OnRestore);
#else
        mpExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(OnRestore);
#endif
    }

    private void OnRestore(bool tResult)
    {
        Debug.Log("RestorePurchases continuing: " + tResult);
    }

    public void OnInitialized(IStoreController tController, IExtensionProvider tExtensions)
    {
        mpStoreController = tController;
        mpExtensionProvider = tExtensions;
    }

    public void OnInitializeFailed(InitializationFailureReason tError)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + tError);
    }

    /// <summary>
    /// A paid purchase: the row's Value in gems, saved at once like every other gem change.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs tArgs)
    {
        string tId = tArgs.purchasedProduct.definition.id;
        for (int i = 0; i < CGamePlayerMgr.GetInst().mShopDataAns.shop.Length; i++)
        {
            if (tId == mProductHead + i)
            {
                CGamePlayerMgr.GetInst().mCash += CGamePlayerMgr.GetInst().mShopDataAns.shop[i].Value;
                // A negative cash value is never saved, as in the other gem changes.
                if (CGamePlayerMgr.GetInst().mCash >= 0)
                {
                    PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                }
                break;
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// A declined or cancelled purchase changes nothing.
    /// </summary>
    public void OnPurchaseFailed(Product tProduct, PurchaseFailureReason tReason)
    {
        Debug.Log("OnPurchaseFailed: " + tProduct.definition.id + ", " + tReason);
    }
}
