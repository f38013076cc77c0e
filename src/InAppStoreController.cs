/*
 * Sets up in-app purchasing for three non-consumable products in Start, passing itself to
 * UnityPurchasing.Initialize as the listener. OnInitialized stores the controller and extension
 * provider that BuyProductId and RestorePurchases need, so both rely on initialization having
 * finished. Each completed purchase, new or restored, raises OnSuccessfullStringEvent with the
 * product id, while failures are only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts
{
    /// <summary>
    /// The store's three products. A purchase that goes through raises OnSuccessfullStringEvent
    /// with its id; a failed one is logged.
    /// </summary>
    public class InAppStoreController : MonoBehaviour, IStoreListener
    {
        public static InAppStoreController Instance;

        IStoreController storeController;
        IExtensionProvider storeExtensions;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // These ids must match the products set up in the app stores.
            builder.AddProduct("buy_kitchen", ProductType.NonConsumable);
            builder.AddProduct("buy_junkyard", ProductType.NonConsumable);
            builder.AddProduct("com_removeads", ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProductId(string productId)
        {
            // storeController stays null until OnInitialized has run.
            storeController.InitiatePurchase(productId);
        }

        /// <summary>
        /// Each product restored comes back through ProcessPurchase.
        /// </summary>
        public void RestorePurchases()
        {
            // Uses the Apple extension; the callback only logs whether the restore succeeded.
            storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
            {
                Debug.Log("Restore purchases: " + result);
            });
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
            storeExtensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            EventManager.Instance.OnSuccessfullStringEvent.Invoke(args.purchasedProduct.definition.id);
            // Complete tells the store the purchase is finished, so it is not delivered again as
            // pending.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
        }
    }
}
