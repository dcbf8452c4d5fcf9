/*
 * Sets up in-app billing through OpenIAB on an object that survives scene loads. Awake stores the
 * instance, marks the object DontDestroyOnLoad and adds a GarletraSDKManager component; Start
 * reads the SKU list and store key from an AddsManager, maps each SKU for the Google store and
 * calls OpenIAB.init. The private handlers are attached to OpenIABEventManager while the component
 * is enabled. Once billing is reported as supported, the manager becomes usable and queries the
 * inventory, consuming any owned listed SKU; PurchaseCall forwards purchases only after that
 * point, and a successful purchase passes its SKU to AddsManager.InappReward.
 */
using System.Collections.Generic;
using OnePF;
using UnityEngine;

public class InAppManager : MonoBehaviour
{
    private static InAppManager instance;

    /// <summary>
    /// Returns the cached instance, falling back to a scene search when the cached reference is
    /// null or refers to a destroyed object, since Unity's bool test on an Object is false in both
    /// cases.
    /// </summary>
    public static InAppManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<InAppManager>();
            }
            return instance;
        }
        set { instance = value; }
    }

    /// <summary>
    /// Supplies the inAppSku array and inappBaseKey used in Start and receives rewards; the event
    /// handlers read it too, so they depend on Start having assigned it.
    /// </summary>
    private AddsManager googleMobileAdsManager;

    /// <summary>
    /// Set true only by billingSupportedEvent and back to false by billingNotSupportedEvent; it is
    /// the sole gate in PurchaseCall.
    /// </summary>
    private bool _isInitialized;

    private Inventory _inventory;
    private string _label = string.Empty;

    /// <summary>
    /// Paired with the removals in OnDisable so a disabled component gets no callbacks and
    /// re-enabling does not attach each handler twice.
    /// </summary>
    private void OnEnable()
    {
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        //Unregister Events
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    private void Awake()
    {
        // Assigned here so the Instance getter finds it without a scene search; DontDestroyOnLoad
        // keeps the billing listeners alive across scene changes.
        instance = GetComponent<InAppManager>();
        DontDestroyOnLoad(this.gameObject);

        Debug.Log("挂载YcoolSDKManager");
        this.gameObject.AddComponent<GarletraSDKManager>();

    }

    // Use this for initialization
    void Start()
    {
        try
        {
            // Prefers the AddsManager singleton and falls back to searching the scene for one.
            googleMobileAdsManager = AddsManager.Instance;
            if (!googleMobileAdsManager)
            {
                googleMobileAdsManager = FindObjectOfType<AddsManager>();
            }
        }
        catch
        {
            Debug.LogError("Error :  in app base key not initilized. DV ");
        }

        for (int i = 0; i < googleMobileAdsManager.inAppSku.Length; i++)
        {
            // Each SKU is mapped to itself, so the store SKU and the in-game SKU are the same
            // string.
            OpenIAB.mapSku(googleMobileAdsManager.inAppSku[i].sku, OpenIAB_Android.STORE_GOOGLE, googleMobileAdsManager.inAppSku[i].sku);
        }

        string base64EncodedPublicKey = googleMobileAdsManager.inappBaseKey;

        // Limits billing to the Google store, both as preferred and as the only available store,
        // verifies purchases against the given public key, and skips the inventory check during
        // init.
        var options = new Options
        {
            checkInventory = false,
            verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            storeKeys = new Dictionary<string, string>
            {
                {OpenIAB_Android.STORE_GOOGLE,base64EncodedPublicKey}
            },
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
        };
        // Purchases stay blocked until billingSupportedEvent reports back and sets _isInitialized.
        OpenIAB.init(options);
    }

    public void PurchaseCall(string productType)
    {
        if (_isInitialized)
        {
            // Calls made before billing is confirmed are dropped silently; the developer payload
            // is empty.
            OpenIAB.purchaseProduct(productType, string.Empty);
        }

    }


    private void billingSupportedEvent()
    {
        _isInitialized = true;
        Debug.Log("billingSupportedEvent");
        // Querying right after support is confirmed makes queryInventorySucceededEvent consume
        // anything still owned.
        OpenIAB.queryInventory();
    }

    private void billingNotSupportedEvent(string error)
    {
        _isInitialized = false;
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
        if (inventory != null)
        {
            _label = inventory.ToString();
            _inventory = inventory;
            for (int i = 0; i < googleMobileAdsManager.inAppSku.Length; i++)
            {
                // Every listed SKU that the inventory still shows as purchased is consumed, so all
                // listed products behave as consumables that can be bought again.
                if (inventory.GetPurchase(googleMobileAdsManager.inAppSku[i].sku) != null)
                {
                    OpenIAB.consumeProduct(inventory.GetPurchase(googleMobileAdsManager.inAppSku[i].sku));
                }
            }
        }
    }

    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        _label = error;
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        _label = "PURCHASED:" + purchase;
        // The reward is granted on purchase success; the purchase itself is consumed only when a
        // later inventory query finds it.
        googleMobileAdsManager.InappReward(purchase.Sku);
    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        _label = "Purchase Failed: " + errorMessage;
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        _label = "CONSUMED: " + purchase;

    }

    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        _label = "Consume Failed: " + error;
    }

}
