// Stand-in for the Unibill billing plug-in and its app store, which can't be had here. The store answers unpaid:
// every purchase fails. Only a test's own call to CompletePurchase makes one go through.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS }

public class PurchasableItem {
	public string Id;
	public string name;
}

public class PurchaseEvent {
	public PurchasableItem PurchasedItem;
}

public static class Unibiller {
	public static Action<UnibillState> onBillerReady;
	public static Action<bool> onTransactionsRestored;
	public static Action<PurchasableItem> onPurchaseCancelled;
	public static Action<PurchasableItem> onPurchaseFailed;
	public static Action<PurchaseEvent> onPurchaseCompleteEvent;
	
	public static PurchasableItem[] AllPurchasableItems;
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();
	
	// reads the shop's inventory, Resources/unibillInventory.json: a list of {"Id", "name"}
	public static void Initialise() {
		TextAsset inventory = (TextAsset)Resources.Load("unibillInventory.json");
		AllPurchasableItems = JsonSerializer.Deserialize<PurchasableItem[]>(inventory.text, new JsonSerializerOptions { IncludeFields = true });
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}
	
	public static void initiatePurchase(PurchasableItem item) {
		onPurchaseFailed?.Invoke(item);
	}
	
	public static void CompletePurchase(PurchasableItem item) {
		purchases[item.Id] = GetPurchaseCount(item) + 1;
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item });
	}
	
	public static int GetPurchaseCount(PurchasableItem item) {
		return purchases.GetValueOrDefault(item.Id);
	}
}
