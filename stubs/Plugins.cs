// Plain stand-ins for the ad and billing plugins, kept across loads on the objects "Ads" and
// "PurchaseHandler". They take the scripts' messages, spelt as the scripts send them, and log them.
// No ad is shown and nothing is ever bought.
using UnityEngine;

public class AdPlugin : MonoBehaviour {
	public void showAdmobBanner() { Debug.Log("Ads: banner shown"); }
	public void HideAdmobbanner() { Debug.Log("Ads: banner hidden"); }
	public void AdmobInterstital() { Debug.Log("Ads: interstitial shown"); }
}

public class BillingPlugin : MonoBehaviour {
	// Always answers unpaid: PlayerPrefs "Purchase" is never set here.
	public void Purchase(string item) { Debug.Log("PurchaseHandler: " + item + " not bought"); }
}
