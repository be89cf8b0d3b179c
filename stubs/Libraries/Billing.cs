// Stand-in for the store's billing (not a billing service): Purchaser always answers unpaid, so a
// purchase or a restore never unlocks the game.
using UnityEngine;

namespace UnityEngine.Purchasing {
	public enum PurchaseFailureReason { PurchasingUnavailable }
}

namespace NorsatroIAP {
	public class Purchaser : MonoBehaviour {
		public void BuyNonConsumable() { Debug.Log("Purchase failed: " + UnityEngine.Purchasing.PurchaseFailureReason.PurchasingUnavailable); }
		public void RestorePurchases() { Debug.Log("Restore failed: " + UnityEngine.Purchasing.PurchaseFailureReason.PurchasingUnavailable); }
	}
}
