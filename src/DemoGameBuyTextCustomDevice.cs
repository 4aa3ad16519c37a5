/*
 * In Awake, sets this object's TextMesh to a translated message about buying the full version. It
 * names the iPhone store on iPhone and the Android store on every other platform, the editor
 * included.
 */
using UnityEngine;

public class DemoGameBuyTextCustomDevice : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		TextMesh textMesh = gameObject.GetComponent<TextMesh>();
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			textMesh.text = Translate.TranslateString("If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version on the\nApp Store.");
		} else {
			textMesh.text = Translate.TranslateString("If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version in the\nAndroid Market.");
		}
	}
}
