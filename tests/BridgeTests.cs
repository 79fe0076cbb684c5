/*
 * Drives MembershipBridge and NativeBridge, each built on a new GameObject whose panels, list
 * parents and fields are filled in before Host runs a step or two. The tests then call the
 * bridge's public methods, fire the list buttons' onClick events and check panels, labels and the
 * static fields of UnityBridge and NativeBridge. With UnityBridge.paid as the tests find it, the
 * PIN ends on the warning and a purchase fails. With paid set to true, the start button shows and
 * the pack is bought.
 */
using System.Linq;
using com.pelnelor.bridgetest;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Membership and store through the Android bridge's stand-in.
/// </summary>
public class BridgeTests : WorldTest
{
	/// <summary>
	/// With a paid store this SKU yields the Small Pack message, and CheckSku passes it on to
	/// NativeBridge.pSku.
	/// </summary>
	const string SmallPack = "qjs7uvawcesjma44npnutjh64";
	readonly GameObject startButton;
	readonly Text country, carrier;
	readonly InputField number, pin;

	public BridgeTests ()
	{
		startButton = new GameObject("StartButton");
		country = Label("CountryButton");
		carrier = Label("CarrierButton");
		number = new GameObject("Number").AddComponent<InputField>();
		pin = new GameObject("Pin").AddComponent<InputField>();
	}

	/// <summary>
	/// Makes a button object with a child Label carrying a Text and returns the Text, so the button
	/// itself is the Text's transform.parent.gameObject.
	/// </summary>
	static Text Label (string button)
	{
		return Level.Child(new GameObject(button), "Label").AddComponent<Text>();
	}

	// The membership scene: the panels, buttons, input fields and the lists' content panels.
	MembershipBridge Membership ()
	{
		MembershipBridge bridge = new GameObject("MembershipBridge").AddComponent<MembershipBridge>();
		bridge.warningPanel = new GameObject("WarningPanel");
		bridge.dataInputPanel = new GameObject("DataInputPanel");
		bridge.confirmationPanel = new GameObject("ConfirmationPanel");
		// The list prefab is a ListButton with a Label Text and a Button, and List later reads
		// each copy's label and onClick.
		GameObject prefab = Label("ListButton").transform.parent.gameObject;
		prefab.AddComponent<Button>();
		Host.Prefab(prefab);
		// The bridge's members are handed to Set by name as strings.
		Set(bridge, "buttonPrefab", prefab);
		Set(bridge, "parentObjectCountry", Level.Child(new GameObject("ScrollViewCountry"), "ContentPanel").transform);
		Set(bridge, "parentObjectCarrier", Level.Child(new GameObject("ScrollViewCarrier"), "ContentPanel").transform);
		Set(bridge, "countryButton", country.transform.parent.gameObject);
		Set(bridge, "carrierButton", carrier.transform.parent.gameObject);
		Set(bridge, "startButton", startButton);
		Set(bridge, "inputFieldNumber", number);
		Set(bridge, "inputFieldPin", pin);
		// The tests read the panels right after this returns, so the bridge's start-up must be
		// done within these two steps.
		Host.Run(2 * Host.step);
		return bridge;
	}

	/// <summary>
	/// Gives the Buttons under the scroll view's ContentPanel in child order, or an empty array
	/// once the entries are gone.
	/// </summary>
	static Button[] List (string scrollView)
	{
		return GameObject.Find(scrollView + "/ContentPanel").transform.Cast<Transform>().Select(t => t.GetComponent<Button>()).ToArray();
	}

	[Fact]
	public void AnUnknownCustomerGivesNumberCarrierAndPinAndAnInvalidPinEndsOnTheWarning ()
	{
		MembershipBridge bridge = Membership();
		Assert.True(bridge.dataInputPanel.activeSelf);
		Assert.False(bridge.warningPanel.activeSelf || bridge.confirmationPanel.activeSelf || startButton.activeSelf);
		bridge.ShowCountries();
		Assert.Equal(new[] { "Mexico", "Colombia" }, List("ScrollViewCountry").Select(b => b.GetComponentInChildren<Text>().text));
		// The step after each click gives the list entries a frame to go before the list is
		// checked empty, since Object.Destroy only queues an object in Host.doomed.
		List("ScrollViewCountry")[0].onClick.Invoke();
		Host.Run(Host.step);
		Assert.Equal("Mexico", country.text);
		Assert.Empty(List("ScrollViewCountry"));
		bridge.ShowCarriers();
		List("ScrollViewCarrier")[1].onClick.Invoke();
		Host.Run(Host.step);
		Assert.Equal("Claro", carrier.text);
		Assert.Empty(List("ScrollViewCarrier"));

		// The typed number must reach UnityBridge.mContext by RequestPin, together with the
		// carrier id of Claro.
		number.text = "5512345678";
		bridge.SetTelNumber();
		bridge.RequestPin();
		Assert.True(bridge.confirmationPanel.activeSelf);
		Assert.False(bridge.dataInputPanel.activeSelf);
		Assert.Equal("5512345678", UnityBridge.mContext.number);
		Assert.Equal("732101", UnityBridge.mContext.carrierId);
		pin.text = "1234";
		bridge.SetPin();
		// For an unpaid customer the sent PIN opens the warning over the confirmation panel, which
		// stays active.
		bridge.SendPin();
		Host.Run(Host.step);
		Assert.Equal("1234", UnityBridge.mContext.pin);
		Assert.True(bridge.confirmationPanel.activeSelf);
		Assert.True(bridge.warningPanel.activeSelf);
		Assert.False(startButton.activeSelf);
	}

	[Fact]
	public void AnActiveCustomerGetsTheStartButtonAndTheSubscriptionLinkOpens ()
	{
		// paid is set before the scene is built, so the bridge's start-up already sees an active
		// customer.
		UnityBridge.paid = true;
		MembershipBridge bridge = Membership();
		Assert.True(startButton.activeSelf);
		Assert.False(bridge.warningPanel.activeSelf || bridge.dataInputPanel.activeSelf);
		// The URL must appear in what Logged collects while StartSubscription runs.
		Assert.Contains("https://example.com/join", Logged(() => bridge.StartSubscription("https://example.com/join")));
	}

	NativeBridge Store ()
	{
		NativeBridge store = new GameObject("NativeBridge").AddComponent<NativeBridge>();
		store.infoPanel = new GameObject("InfoPanel");
		store.counterText = new GameObject("Counter").AddComponent<Text>();
		Host.Run(Host.step);
		return store;
	}

	[Fact]
	public void ASkuInTheCatalogIsBoughtThroughTheStoreAndItsResultShown ()
	{
		NativeBridge store = Store();
		// Within a step an unpaid store answers failed for the checked SKU, and PurchaseAction
		// turns that into the failure text with the info panel closed.
		store.CheckSku(SmallPack);
		Host.Run(Host.step);
		Assert.Equal("failed", NativeBridge.pStatus);
		Assert.Equal(SmallPack, NativeBridge.pSku);
		store.PurchaseAction();
		Assert.Equal("Transaction Failed!!", store.counterText.text);
		Assert.False(store.infoPanel.activeSelf);

		UnityBridge.paid = true;
		store.CheckSku(SmallPack);
		Host.Run(Host.step);
		store.PurchaseAction();
		Assert.Equal("Small Pack bought.", store.counterText.text);
		Assert.Contains(SmallPack, Logged(() =>
		{
			store.RestorePurchase();
			Host.Run(Host.step);
		}));
	}

	[Fact]
	public void ASkuOutOfTheCatalogShowsTheInfoPanelAndBuysNothing ()
	{
		NativeBridge store = Store();
		// pStatus is static and may hold an earlier answer, so it is cleared first to show that an
		// unknown SKU sets nothing.
		NativeBridge.pStatus = null;
		store.CheckSku("unknown");
		Host.Run(Host.step);
		Assert.True(store.infoPanel.activeSelf);
		Assert.Null(NativeBridge.pStatus);
		store.ClosePanel();
		Assert.False(store.infoPanel.activeSelf);
	}

	/// <summary>
	/// The status and SKU are set directly, without CheckSku: a success for an SKU outside the
	/// catalog gives the error text, and cancelled gives the failure text whatever the SKU.
	/// </summary>
	[Theory]
	[InlineData("success", "zw7atpu5f5wjjd1i14p6sh5hu", "Medium Pack bought")]
	[InlineData("success", "njbu7w8oz8toa1krg8p6rnu6e", "Invincible Mode bought")]
	[InlineData("success", "other", "Something bad happened.")]
	[InlineData("cancelled", SmallPack, "Transaction Failed!!")]
	public void PurchaseActionShowsTheMessageOfTheStoresAnswer (string status, string sku, string message)
	{
		NativeBridge store = Store();
		store.GetPurchaseStatus(status);
		store.GetPurchaseSku(sku);
		store.PurchaseAction();
		Assert.Equal(message, store.counterText.text);
	}
}
