/*
 * Shows a rate button only after level6_8 or free15 has been completed. When selected, it plays
 * the click sound, records the click and opens a store page picked by Game.VERSION_TYPE and the
 * running platform. FULL and DEMO builds open a URL on iPhone and Android. NOOK and KINDLE builds
 * launch an Android intent through the current Unity activity. Every other platform only logs a
 * message, and POCKETCHANGE and HOTEL builds have no case, so for them selecting only plays the
 * sound and records the click.
 */
using UnityEngine;

public class ClickableRate : ClickableObject {
	// Use this for initialization
	void Start () {
		// Both checks must fail for the button to be removed, so completing either level keeps it
		// in the scene.
		if (!PersistentData.CurrentLevelHasBeenCompleted("level6_8") &&
		    !PersistentData.CurrentLevelHasBeenCompleted("free15")) {
			DestroyObject(gameObject);
		}
	}

	public override void Select() {
		GameObject soundManagerObj = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManagerObj.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();

		Tracker.Click(this.name);

		// The outer switch picks the store by build type, and each inner branch then picks by
		// platform, so an editor run of any build only reaches the Debug.Log fallbacks.
		switch (Game.VERSION_TYPE) {
		case Game.VersionType.FULL:
			switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer :
					Application.OpenURL ("http://itunes.apple.com/us/app/neon-zone-tilt-turn-puzzle/idYOUR_FULL_APP_ID?ls=1&mt=8");
					break;
				case RuntimePlatform.Android:
					Application.OpenURL ("https://market.android.com/details?id=com.example.neonzone");
					break;
				default:
					Debug.Log ("OPEN App Store or Android Market for rating the full version");
					break;
			}
			break;

		case Game.VersionType.DEMO:
			switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer :
					Application.OpenURL ("http://itunes.apple.com/us/app/neon-zone-free-tilt-turn-puzzle/idYOUR_DEMO_APP_ID?mt=8");
					break;
				case RuntimePlatform.Android:
					Application.OpenURL ("https://market.android.com/details?id=com.example.neonzonedemo");
					break;
				default:
					Debug.Log ("OPEN App Store or Android Market for rating the demo version");
					break;
			}
			break;

		case Game.VersionType.NOOK:
			if (Application.platform == RuntimePlatform.Android)
			{
				// startActivity must be called on an Android context, so the current activity is
				// fetched from UnityPlayer; this intent carries the product code as an extra
				// instead of a URI.
				AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject context = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		
				AndroidJavaObject jIntent = new AndroidJavaObject("android.content.Intent");
				jIntent.Call<AndroidJavaObject>("setAction", "com.bn.sdk.shop.details");
			
				jIntent.Call<AndroidJavaObject>("putExtra", "product_details_ean", "YOUR_PRODUCT_EAN");
				context.Call("startActivity", jIntent);
			}
			else
			{
				Debug.Log("OPEN Barnes and Noble store for rating");
			}
			break;

		case Game.VersionType.KINDLE:
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject context = jclass.GetStatic<AndroidJavaObject>("currentActivity");
				
				// KINDLE builds use a VIEW intent whose data is a parsed URI, so the link is
				// opened by whatever handles that address.
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				
				AndroidJavaObject jIntent = new AndroidJavaObject("android.content.Intent");
				jIntent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW"); 
				jIntent.Call<AndroidJavaObject>("setData",uriClass.CallStatic<AndroidJavaObject>("parse", "http://www.amazon.com/gp/mas/dl/android?p=com.example.amazon.neonzone")); 
				context.Call("startActivity",jIntent);
			}
			else
			{
				Debug.Log("OPEN Amazon store for rating");
			}
			break;
		}
	}

}
