/*
 * Sets up the in-game menu. It binds the three stat text meshes that GameEngine fills on every
 * tick, shows medals already earned, and decides whether the last entry of ButtonsInsideMenu, the
 * skip button, may be used. EnableMenu enables and moves in only the first numButtonsToEnable
 * buttons, while DisableMenu disables and moves out all of them, the skip button included.
 */
using UnityEngine;

public class IngameMenuController : MonoBehaviour {
	public GameObject[] ButtonsInsideMenu;

	public GameObject buttonAskSkip;
	public GameObject buttonPause;
	public GameObject statsTime;
	public GameObject statsJumps;
	public GameObject statsFlips;
	public GameObject statsLevel;
	public GameObject statsLevelText;
	public GameObject medalTime;
	public GameObject medalJumps;
	public GameObject medalFlips;

	private TextMesh statsTextTime;
	private TextMesh statsTextJumps;
	private TextMesh statsTextFlips;

	private int numButtonsToEnable;

	/// <summary>
	/// These are the Z positions the buttons take when the menu is shown or hidden.
	/// </summary>
	private float buttonsEnabledPosZ = -4.044116f;
	private float buttonsDisabledPosZ =  1.489f;

	// Use this for initialization
	void Start () {
		statsTextTime = statsTime.GetComponent<TextMesh>();
		statsTextJumps = statsJumps.GetComponent<TextMesh>();
		statsTextFlips = statsFlips.GetComponent<TextMesh>();

		buttonAskSkip.SetActiveRecursively(false);

		GameObject rootObj = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootObj.GetComponent<RootSceneScript>();
		
		string levelName = rootScript.GetLevelName();
		int currentLevel;
		// A six-character name ends in two digits, so free12 gives 12; other names use their last
		// digit, so level2_5 gives 5 and free3 gives 3.
		if (levelName.Length == 6) {
			currentLevel = int.Parse(levelName.Substring(levelName.Length-2, 2));
		} else {
			currentLevel = int.Parse(levelName.Substring(levelName.Length-1, 1));
		}
		int nextLevel = currentLevel+1;

		// Skip is withheld on the last regular level (8), and whenever the next level lies beyond
		// what GetLevelCompleted reports for the current world.
		if ((currentLevel == 8 && levelName.Substring(0, 4) != "free") ||
		    nextLevel > PersistentData.GetLevelCompleted(rootScript.GetCurrentWorldNum())) {
			GameObject skipBtn = ButtonsInsideMenu[ButtonsInsideMenu.Length-1];
			skipBtn.renderer.enabled = false;
			skipBtn.collider.isTrigger = true;
			// Leaving out the last index stops EnableMenu from enabling or moving in the hidden
			// skip button.
			numButtonsToEnable = ButtonsInsideMenu.Length-1;
		} else {
			numButtonsToEnable = ButtonsInsideMenu.Length;
		}
	}

	/// <summary>
	/// This only turns medals on; a false argument leaves that medal's renderer as it was.
	/// </summary>
	public void ShowEarnedMedals(bool hasTimeMedal, bool hasJumpsMedal, bool hasFlipsMedal) {
		if (hasTimeMedal) {
			medalTime.renderer.enabled = true;
		}
		if (hasJumpsMedal) {
			medalJumps.renderer.enabled = true;
		}
		if (hasFlipsMedal) {
			medalFlips.renderer.enabled = true;
		}
	}

	public void SetStats(string statTime, string statJumps, string statFlips) {
		statsTextTime.text = statTime;
		statsTextJumps.text = statJumps;
		statsTextFlips.text = statFlips;
	}

	public void EnableMenu() {
		for (int i=0; i<numButtonsToEnable; ++i) {
			ClickableButton btn = ButtonsInsideMenu[i].GetComponent<ClickableButton>();
			btn.Enable();
			// Moves the buttons in to show them; DisableMenu moves every button back out.
			ButtonsInsideMenu[i].transform.localPosition = new Vector3(ButtonsInsideMenu[i].transform.localPosition.x,
			                                                           ButtonsInsideMenu[i].transform.localPosition.y,
			                                                           buttonsEnabledPosZ);
		}
	}
	public void DisableMenu() {
		foreach (GameObject btn in ButtonsInsideMenu) {
			ClickableButton clickBtn = btn.GetComponent<ClickableButton>();
			clickBtn.Disable();
			btn.transform.localPosition = new Vector3(btn.transform.localPosition.x,
			                                          btn.transform.localPosition.y,
			                                          buttonsDisabledPosZ);
		}
	}
}
