// Stand-in for the app store's in-app purchases. It takes no payment: every purchase answers unpaid,
// through the listener's PurchaseFailed. Only the store itself calls PurchaseSuccessful.
using System;

public interface IGSSInAppPurchases {
	void PurchaseSuccessful (string Id);
	void PurchaseFailed (string Id);
}

public class GSSInAppPurchases {

	public class Item {
		public string ID;
	}

	public static GSSInAppPurchases instance = new GSSInAppPurchases ();

	// Five items; the mission handler sells 2, 3 and 4.
	public Item[] SKUS = {
		new Item { ID = "sku_0" },
		new Item { ID = "sku_1" },
		new Item { ID = "sku_2" },
		new Item { ID = "sku_3" },
		new Item { ID = "sku_4" }
	};

	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		Console.WriteLine ("Store: " + id + " not paid");
		listener.PurchaseFailed (id);
	}
}
