/*
 * Wraps Unity IAP for two non-consumable products, get_answers and remove_ad, as a lazily created
 * plain singleton that is its own store listener. Init registers the products and starts
 * initialisation; OnInitialized keeps the controller and refreshes a visible store window. A
 * purchase shows a loading overlay and starts a ten-second timer. The success and failure
 * callbacks close the overlay and cancel the timer, so the connection-failed window appears only
 * when neither arrives in time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener
{
	private static IAPManager m_Instance;
	public static IAPManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new IAPManager();
			}
			return m_Instance;
		}
	}

	private bool m_Inited;
	private IStoreController m_controller;
	private IExtensionProvider m_extensions;

	public void Init()
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(ProductName.get_answers.ToString(), ProductType.NonConsumable);
		builder.AddProduct(ProductName.remove_ad.ToString(), ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProduct(string ProductId)
	{
		// Before the store is ready, a call only restarts initialisation and buys nothing, so the
		// player must try again.
		if (!m_Inited)
		{
			Init();
			return;
		}
		UIRoot.Instance.ShowTransLoading();
		CoroutineManager.Instance.AddCoroutine("PurchaseTimer", PurchaseTimer());
		AdManager.Instance.DelayPause();
		m_controller.InitiatePurchase(ProductId);
	}

	public string GetProdectPrice(string ProductId)
	{
		if (!m_Inited)
		{
			Init();
			return "???";
		}
		// Linear search by product id; an unknown id returns the same "???" as an uninitialised
		// store.
		foreach (var product in m_controller.products.all)
		{
			if (product.definition.id.Equals(ProductId))
			{
				return product.metadata.localizedPriceString;
			}
		}
		return "???";
	}    

	public void RestoreTransaction()
	{
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_controller = controller;
		m_extensions = extensions;
		m_Inited = true;
		var Window_Store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
        if (Window_Store != null && Window_Store.gameObject.activeInHierarchy)
        {
			Window_Store.RefreshPrice();
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		m_Inited = false;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Any other product id sets no flag but still shows the success text. Returning Complete
		// tells Unity IAP the purchase needs no further processing.
		if (e.purchasedProduct.definition.id.Equals(ProductName.get_answers.ToString()))
		{
			GameDataManager.GetAllAnswer = true;
		}
		else if (e.purchasedProduct.definition.id.Equals(ProductName.remove_ad.ToString()))
		{
			GameDataManager.RemoveAd = true;
		}
		UIRoot.Instance.ShowFloatingText(LanguageID.PurchaseSuccess);
		AdManager.Instance.DelayPause();
        UIRoot.Instance.CloseLoading(true);
        CoroutineManager.Instance.RemoveCoroutine("PurchaseTimer");
        return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		UIRoot.Instance.ShowFloatingText(LanguageID.PurchaseFailed);
        CoroutineManager.Instance.RemoveCoroutine("PurchaseTimer");
        AdManager.Instance.DelayPause();
        UIRoot.Instance.CloseLoading(true);
	}

    IEnumerator PurchaseTimer()
    {
        yield return new WaitForSeconds(10);
        UIRoot.Instance.CloseLoading(true);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowConnectionFailed();
    }
}
