// Stand-in for the Java class com.pelnelor.bridgetest.UnityBridge, the Android side of
// MembershipBridge and NativeBridge: a carrier-billing membership service and an app store. It
// answers as for a customer who has not paid; only a test's own call may set paid. Answers go back
// through UnitySendMessage, delivered at the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace com.pelnelor.bridgetest
{
	public class UnityBridge
	{
		public static UnityBridge mContext = new UnityBridge();
		public static bool paid;
		static readonly List<string> catalog = new List<string>();
		static readonly string[,] countries = { { "Mexico", "MX", "Telcel", "334020" }, { "Colombia", "CO", "Claro", "732101" } };
		readonly List<string> purchased = new List<string>();
		public string number, carrierId, pin;

		public bool ValidateCustomer() => paid;
		public void SubStatus() => UnitySendMessage("MembershipBridge", "GetSubStatus", paid ? "active" : "inactive");

		public void GetCountryList()
		{
			for (int i = 0; i < countries.GetLength(0); i++)
			{
				UnitySendMessage("MembershipBridge", "AddCountry", countries[i, 0]);
				UnitySendMessage("MembershipBridge", "AddCountryId", countries[i, 1]);
				UnitySendMessage("MembershipBridge", "AddCarrier", countries[i, 2]);
				UnitySendMessage("MembershipBridge", "AddCarrierId", countries[i, 3]);
			}
		}

		public void RequestPin(string number, string carrierId)
		{
			this.number = number;
			this.carrierId = carrierId;
		}

		public void SendPin(string pin)
		{
			this.pin = pin;
			if (!paid)
				UnitySendMessage("MembershipBridge", "ErrorMessages", "Pin is invalid.");
		}

		public void getCatalog() => catalog.AddRange(new[] { "qjs7uvawcesjma44npnutjh64", "zw7atpu5f5wjjd1i14p6sh5hu", "njbu7w8oz8toa1krg8p6rnu6e" });
		public static bool getSkuStatus(string sku) => catalog.Contains(sku);
		public void runOnUiThread(AndroidJavaRunnable runnable) => runnable();

		public void RequestPurchase(string sku)
		{
			if (paid)
				purchased.Add(sku);
			UnitySendMessage("NativeBridge", "GetPurchaseStatus", paid ? "success" : "failed");
			UnitySendMessage("NativeBridge", "GetPurchaseSku", sku);
		}

		public void RestorePurchasedItems() => purchased.ForEach(sku => UnitySendMessage("NativeBridge", "GetRestoredItems", sku));

		static void UnitySendMessage(string objectName, string methodName, string message) =>
			Host.Post(() => GameObject.Find(objectName)?.SendMessage(methodName, message));

		internal static void Reset()
		{
			mContext = new UnityBridge();
			paid = false;
			catalog.Clear();
		}
	}
}
