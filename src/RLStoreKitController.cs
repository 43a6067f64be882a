/*
 * Sets up store UI on Start. It looks up the error text and the close buttons inside the error and
 * network panels and hides both panels. It passes the debug flag and product identifiers to the
 * RLStoreKit singleton, hooks the ad cross click to buying the last identifier, and wires the
 * restore control. The static startGame flag stays true until 21 seconds after Start or until this
 * object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using RLStoreKitNamespace;


public class RLStoreKitController : MonoBehaviour
{
	public GameObject networkPanel;
	public GameObject errorPanel;
	public GameObject restoreButton;

	public string[] identifiers;
	public bool debug;

	[HideInInspector]
	public RLProduct[] productsArray;
	[HideInInspector]
	public Text errorViewText;
	[HideInInspector]
	public Button errorCloseButton;
	[HideInInspector]
	public Button networkErrorCloseButton;


	public void Start()
	{
		if(networkPanel != null)
		{
			findNetworkErrorCloseButtonObject();
			
			networkPanel.SetActive(false);
		}
		
		if(errorPanel != null)
		{
			findErrorTextObject();
			findErrorCloseButtonObject();
			
			errorPanel.SetActive(false);
		}

		base.Invoke ("disableStartGame", 21);
		
		// Debug is set before the identifiers are passed, so the product request they start
		// already runs with that flag.
		RLStoreKit.instance.setDebugEnabled(debug);
		RLStoreKit.instance.setNativeAlertsEnabled(false);

		// With no identifiers no product request starts here, and restorePurchase only acts once
		// some request has succeeded.
		if(identifiers.Length > 0) 
		{
			RLStoreKit.instance.setProductIdentifiers(identifiers);
		}

		if(!AMEvents.Ad.Banner.IsAdDisabled()) 
			AMEvents.Ad.EnableCross(false);

		if(!AMEvents.Ad.Banner.IsAdDisabled())
			AMEvents.Ad.CrossClicked += crossClickedHandler;

		if(restoreButton != null)
		{
			if(restoreButton.GetComponent<Button>())
			{
				// A Button restore control gets a click listener. A Text control instead gets a
				// PointerClick entry on its EventTrigger, which calls the BaseEventData overload.
				restoreButton.GetComponent<Button>().onClick.AddListener(() => {restorePurchase();});
			}
			else if(restoreButton.GetComponent<Text>())
			{
				EventTrigger trigger = restoreButton.GetComponent<EventTrigger>();
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.PointerClick;
				entry.callback = new EventTrigger.TriggerEvent();
				UnityAction<BaseEventData> callback = new UnityAction<BaseEventData>( restorePurchase );
				entry.callback.AddListener( callback );
				trigger.triggers.Add(entry);
			}
		}
	}

	public static bool startGame = true;
	private void disableStartGame()
	{
		startGame = false;
	}

	public void restorePurchase(BaseEventData baseEvent)
	{
		if(RLStoreKit.instance.isRequested()) RLStoreKit.instance.restorePurchases();
	}

	public void restorePurchase()
	{
		if(RLStoreKit.instance.isRequested()) RLStoreKit.instance.restorePurchases();
	}

	public void ClearPurchases() {
		RLStoreKit.instance.removePurchasedInformation(identifiers);
	}

	/// <summary>
	/// Buys the last identifier, but only once productsArray has been filled with product
	/// information.
	/// </summary>
	private void crossClickedHandler()
	{
		if(productsArray != null)
		{
			RLStoreKit.instance.buyProduct(identifiers[identifiers.Length-1]);
		}
	}

	/// <summary>
	/// Unsubscribes from the ad event and ends the startGame window early.
	/// </summary>
	private void OnDestroy()
	{
		AMEvents.Ad.CrossClicked -= crossClickedHandler;
		startGame = false;
	}

	/// <summary>
	/// The find methods look only at grandchildren, meaning the children of the panel's direct
	/// children, and keep the last match found.
	/// </summary>
	private void findErrorTextObject()
	{
		for(int i=0; i<errorPanel.transform.childCount; i++)
		{
			if(errorPanel.transform.GetChild(i).childCount > 0)
			{
				for(int j=0; j<errorPanel.transform.GetChild(i).childCount; j++)
				{
					if(errorPanel.transform.GetChild(i).GetChild(j).GetComponent<Text>())
					{
						errorViewText = errorPanel.transform.GetChild(i).GetChild(j).GetComponent<Text>();
					}
				}
			}
		}
	}

	private void findErrorCloseButtonObject()
	{
		for(int i=0; i<errorPanel.transform.childCount; i++)
		{
			if(errorPanel.transform.GetChild(i).childCount > 0)
			{
				for(int j=0; j<errorPanel.transform.GetChild(i).childCount; j++)
				{
					if(errorPanel.transform.GetChild(i).GetChild(j).GetComponent<Button>())
					{
						errorCloseButton = errorPanel.transform.GetChild(i).GetChild(j).GetComponent<Button>();
					}
				}
			}
		}
	}

	private void findNetworkErrorCloseButtonObject()
	{
		for(int i=0; i<networkPanel.transform.childCount; i++)
		{
			if(networkPanel.transform.GetChild(i).childCount > 0)
			{
				for(int j=0; j<networkPanel.transform.GetChild(i).childCount; j++)
				{
					if(networkPanel.transform.GetChild(i).GetChild(j).GetComponent<Button>())
					{
						networkErrorCloseButton = networkPanel.transform.GetChild(i).GetChild(j).GetComponent<Button>();
					}
				}
			}
		}
	}

	private void handleRestore()
	{
		restorePurchase ();
	}

}
