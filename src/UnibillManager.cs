/*
 * Connects the in-app purchase library to the account: Start registers purchase callbacks,
 * initialises the biller and caches the purchasable items, each BuyPack method starts a purchase
 * of one cached item by position, and onPurchased credits the reward once the library reports
 * success.
 */
using UnityEngine;

public class UnibillManager : MonoBehaviour {
	
	public Account account;
	
	void Start() {
		
		// Without the inventory resource the object disables itself before any handler is
		// attached, so no purchase events reach this class.
		if (Resources.Load("unibillInventory.json")==null) {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
				gameObject.SetActive(false);
				return;
		}
		Unibiller.onBillerReady+=onBillerReady;
		Unibiller.onTransactionsRestored+=onTransactionsRestored;
		Unibiller.onPurchaseCancelled+=onCancelled;
		Unibiller.onPurchaseFailed+=onFailed;
		Unibiller.onPurchaseCompleteEvent+=onPurchased;

		Unibiller.Initialise();
		// The order of this array decides which product each BuyPack method buys: BuyPack1 uses
		// items[0], BuyPack7 uses items[6].
		items = Unibiller.AllPurchasableItems;
		
		if (account==null) {
			account = FindObjectOfType(typeof(Account)) as Account;
		}
		
	}
	
	void onBillerReady(UnibillState state) {
	}

	void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}
	
	/// <summary>
	/// Rewards are chosen by product id: pack_1 to pack_6 each set Ads true, add their coin amount,
	/// save with MiniSave and refresh the Garage credit label, which needs a Garage in the loaded
	/// scene; pack_7 only sets Ads. Any other id changes nothing.
	/// </summary>
	void onPurchased (PurchaseEvent e) {
		Debug.Log("Purchase OK: "+e.PurchasedItem.Id);
		Debug.Log (string.Format ("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
       
		if (account==null) {
			account = FindObjectOfType(typeof(Account)) as Account;
		}
		
		if (e.PurchasedItem.Id=="pack_1") {
			Account.instance.Ads = true;
			Account.instance.Money += 7500;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}
		
		if (e.PurchasedItem.Id=="pack_2") {
			Account.instance.Ads = true;
			Account.instance.Money += 14500;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}
		
		if (e.PurchasedItem.Id=="pack_3") {
			Account.instance.Ads = true;
			Account.instance.Money += 28000;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}
		
		if (e.PurchasedItem.Id=="pack_4") {
			Account.instance.Ads = true;
			Account.instance.Money += 64000;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}
		
		if (e.PurchasedItem.Id=="pack_5") {
			Account.instance.Ads = true;
			Account.instance.Money += 145000;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}

		if (e.PurchasedItem.Id=="pack_6") {
			Account.instance.Ads = true;
			Account.instance.Money += 200000;
			Account.instance.MiniSave();
			(FindObjectOfType(typeof(Garage))as Garage).SetCredits();
		}
		
		if (e.PurchasedItem.Id=="pack_7") {
			Account.instance.Ads = true;
		}
	}

	void onCancelled (PurchasableItem item) {
		Debug.Log("Purchase cancelled: "+item.Id);
	}

	void onFailed (PurchasableItem item) {
		Debug.Log("Purchase failed: "+item.Id);
	}
	
	#region Payment Methods
	/// <summary>
	/// Filled by Start; calling a BuyPack method before that, or with fewer items than its index
	/// needs, throws.
	/// </summary>
	PurchasableItem[] items;
	
	public void BuyPack1() {
        Unibiller.initiatePurchase(items[0]);
    }
	
	public void BuyPack2() {
        Unibiller.initiatePurchase(items[1]);
    }
	
	public void BuyPack3() {
        Unibiller.initiatePurchase(items[2]);
    }
	
	public void BuyPack4() {
        Unibiller.initiatePurchase(items[3]);
    }
	
	public void BuyPack5() {
        Unibiller.initiatePurchase(items[4]);
    }

	public void BuyPack6() {
        Unibiller.initiatePurchase(items[5]);
    }
	
	public void BuyPack7() {
        Unibiller.initiatePurchase(items[6]);
    }
	#endregion
	
}
