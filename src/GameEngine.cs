/*
 * Runs one level. Start parses the root scene's level name into a level number, the next scene to
 * load and the score limits, and StartTimer begins timing once the sphere controller reports in.
 * Each collected pickup counts toward totalPickups; reaching that total stops the timer. After a
 * short FixedUpdate countdown, the level-complete popup awards or re-shows the time, jump and turn
 * medals, records the completion and shows at most one unlock or achievement message. Death,
 * called from DeathCollision, restarts the level once per death.
 */
using UnityEngine;

public class GameEngine : MonoBehaviour {

	/// <summary>
	/// Set per level in the inspector; completion fires when pickupsCollected reaches this value.
	/// </summary>
	public int totalPickups = 4;

	private int pickupsCollected;
	private bool loadNewLevel;
	private bool levelCompleted;
	private float scoreTimer;
	private float startTime;
	private bool countTime;
	private int scoreMaxJumps;
	private int scoreMaxFlips;
	private float scoreMaxTime;
	private SphereController sphereController;
	private IngameMenuController menuController;
	private SoundPlayer soundPlayer;
	/// <summary>
	/// After completion this counts down by 0.05 per fixed tick, so the popup appears about ten
	/// ticks later.
	/// </summary>
	private float loadNewLevelTimer = 0.5f;
	private string nextLevel = string.Empty;
	private RootSceneScript rootScript;

	private int currentLevel;

	// Use this for initialization
	void Start () {
		GameObject menuObj = GameObject.Find("ingameMenu");
		menuController = menuObj.GetComponent<IngameMenuController>();
		if (menuController == null) {
			Debug.LogError("No menu found...");
		}
		GameObject soundManagerObj = GameObject.Find("soundManager");
		soundPlayer = soundManagerObj.GetComponent<SoundPlayer>();
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}

		GameObject rootObj = GameObject.Find("rootScene");
		rootScript = rootObj.GetComponent<RootSceneScript>();
		string currentLevelStr = rootScript.GetLevelName();
		// Free levels are named free plus a one- or two-digit number, so free7 gives 7 and free15
		// gives 15; the name must be at least four characters long.
		if (currentLevelStr.Substring(0, 4) == "free") {
			if (currentLevelStr.Length == 5) {
				currentLevel = int.Parse(currentLevelStr.Substring(currentLevelStr.Length-1, 1));
			} else {
				currentLevel = int.Parse(currentLevelStr.Substring(currentLevelStr.Length-2, 2));
			}
			GameObject levelNumber = GameObject.Find("level_number");
			TextMesh levelText = levelNumber.GetComponent<TextMesh>();
			int num = currentLevel + 1;
			levelText.text = "" + num;
			// free14 leads to free15, while free15 leads to buyGameScene.
			if (currentLevel < 15) {
				nextLevel = "free" + num;
			} else {
				nextLevel = "buyGameScene";
			}
			ScoreSheetController ssController = rootObj.GetComponent<ScoreSheetController>();
			// Score sheet columns: index 1 holds the time limit, index 2 the flip limit and index
			// 3 the jump limit.
			string[] scoreSheet = ssController.GetLevelScoreSheet(rootScript.GetLevelName());
			if (scoreSheet != null) {
				scoreMaxJumps = int.Parse(scoreSheet[3]);
				scoreMaxFlips = int.Parse(scoreSheet[2]);
				scoreMaxTime = float.Parse(scoreSheet[1]);
			} else {
				Debug.LogError("Score sheet not found!");
			}
		} else {
			// Regular level names end in a single digit: level3_4 gives 4, shown as 5, with
			// level3_5 as the next level. Digit 8 (NUM_LEVELS - 1) leads back to mainMenu instead.
			currentLevel = int.Parse(currentLevelStr.Substring(currentLevelStr.Length-1, 1));
			GameObject levelNumber = GameObject.Find("level_number");
			TextMesh levelText = levelNumber.GetComponent<TextMesh>();
			int num = currentLevel + 1;
			levelText.text = "" + num;
			if (currentLevel < Game.NUM_LEVELS - 1) {
				nextLevel = currentLevelStr.Substring(0, currentLevelStr.Length-1) + num;
			} else {
				nextLevel = "mainMenu";
			}
			ScoreSheetController ssController = rootObj.GetComponent<ScoreSheetController>();
			string[] scoreSheet = ssController.GetLevelScoreSheet(rootScript.GetLevelName());
			if (scoreSheet != null) {
				scoreMaxJumps = int.Parse(scoreSheet[3]);
				scoreMaxFlips = int.Parse(scoreSheet[2]);
				scoreMaxTime = float.Parse(scoreSheet[1]);
			} else {
				Debug.LogError("Score sheet not found!");
			}
		}
		// Medals earned on earlier runs are shown in the menu from the start of the level.
		menuController.ShowEarnedMedals(PersistentData.GetHasTimeMedal(rootScript.GetLevelName()),
		                                PersistentData.GetHasJumpsMedal(rootScript.GetLevelName()),
		                                PersistentData.GetHasRotateMedal(rootScript.GetLevelName()));
	}

	public string NextLevel() {
		return nextLevel;
	}

	/// <summary>
	/// sphereController is first set here, and the completion code reads it without a null check,
	/// so StartTimer must run before the last pickup is collected.
	/// </summary>
	public void StartTimer(SphereController sController) {
		countTime = true;
		startTime = Time.time;
		sphereController = sController;
	}

	public void AddPickupCollected() {
		soundPlayer.PlayNewPickupSound();
		++pickupsCollected;
		if (pickupsCollected >= totalPickups) {
			soundPlayer.PlayPickupSoundLevelComplete();
			loadNewLevel = true;
			levelCompleted = true;
			// Timing stops here, so scoreTimer freezes at the moment of the last pickup.
			countTime = false;
			Tracker.LogEvent("Level complete", "name", rootScript.GetLevelName());
			Camera.main.GetComponent<ScreenDimController>().Dim(true);
			GameObject warningText = GameObject.Find("textWarningFading");
			if (warningText != null) DestroyObject(warningText);
		}
	}

	void FixedUpdate () {
		// Stats refresh on every tick; before StartTimer runs, the jump and flip counts show as 0.
		if (menuController != null) {
			if (sphereController != null) {
				menuController.SetStats(scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
				                        sphereController.GetJumpCount() + " / " + scoreMaxJumps,
				                        sphereController.GetRotationCount() + " / " + scoreMaxFlips);
			} else {
				menuController.SetStats(scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
				                        "0 / " + scoreMaxJumps,
				                        "0 / " + scoreMaxFlips);
			}
		}
		if (countTime) {
			scoreTimer = Time.time - startTime;
		}

		if (loadNewLevel) {
			loadNewLevelTimer -= 0.05f;
			if (loadNewLevelTimer < 0.0f) {
				GameObject levelCompleteObj = GameObject.Find("levelCompletePopup");
				LevelCompleteScript levelComplete = levelCompleteObj.GetComponent<LevelCompleteScript>();

				// The time is truncated to one decimal for the medal check, while the display
				// rounds it: 12.37 s compares as 12.3 and earns a 12.3 limit, but shows as 12.4.
				float displayTime = ((int)(scoreTimer * 10.0f)) / 10.0f;
				// A medal already held is shown immediately; one earned now is saved first and
				// then shown with a delay. Jumps and turns follow the same pattern, earned when
				// the count is at most the limit.
				if (PersistentData.GetHasTimeMedal(rootScript.GetLevelName())) {
					levelComplete.ShowTimeMedal();
				} else if (scoreMaxTime >= displayTime) {
					PersistentData.SetHasTimeMedal(rootScript.GetLevelName());
					levelComplete.ShowTimeMedalDelayed();
					Tracker.LogEvent("Achievement - time", "name", rootScript.GetLevelName());
				}
				if (PersistentData.GetHasJumpsMedal(rootScript.GetLevelName())) {
					levelComplete.ShowJumpsMedal();
				} else if (scoreMaxJumps >= sphereController.GetJumpCount()) {
					PersistentData.SetHasMinJumpsMedal(rootScript.GetLevelName());
					levelComplete.ShowJumpsMedalDelayed();
					Tracker.LogEvent("Achievement - jump", "name", rootScript.GetLevelName());
				}
				if (PersistentData.GetHasRotateMedal(rootScript.GetLevelName())) {
					levelComplete.ShowFlipsMedal();
				} else if (scoreMaxFlips >= sphereController.GetRotationCount()) {
					PersistentData.SetHasMinRotateMedal(rootScript.GetLevelName());
					levelComplete.ShowFlipsMedalDelayed();
					Tracker.LogEvent("Achievement - turn", "name", rootScript.GetLevelName());
				}

				// This is read before SetLevelCompleted marks the level done, so the branches
				// below can tell a first completion from a replay.
				bool hasBeenCompleted = PersistentData.CurrentLevelHasBeenCompleted(rootScript.GetLevelName());
				bool newLevel = PersistentData.SetLevelCompleted(rootScript.GetLevelName(), scoreTimer);

				// Only the first matching branch shows a message, so when this branch is taken,
				// none of the later messages appears on this run.
				if (newLevel) {
					levelComplete.ShowNewWorldUnlockedMessage();
				} else if (PersistentData.AllRegularLevelsHaveBeenCompleted() && rootScript.GetCurrentWorldNum() < Game.WORLD_UNUNOCTIUM && !hasBeenCompleted) {
					levelComplete.ShowSecretWorldUnlockedMessage();
					Tracker.LogEvent("Unlock world", "name", "world7");
				} else if (rootScript.GetLevelName() == "level6_8" && !hasBeenCompleted) {
					levelComplete.ShowCompleteAllLevelsToUnlockSecretWorldMessage();
				} else if (PersistentData.CurrentLevelHasBeenCompleted("level7_8") && PersistentData.NumMissingStarsToUnlockPlasmaWorld() <= 0 && !PersistentData.GetPlasmaUlockedPopupShown()) {
					PersistentData.UnlockNewWorld(Game.WORLD_PLASMA);
					PersistentData.SetPlasmaUnlockedPopupShown();
					Tracker.LogEvent("Unlock world", "name", "world8");
					levelComplete.ShowPlasmaWorldUnlockedMessage();
				} else if (rootScript.GetLevelName() == "level7_8" && !hasBeenCompleted) {
					levelComplete.ShowUnlockPlasmaWorldMessage();
				} else if (rootScript.GetLevelName() == "level8_8" && !hasBeenCompleted) {
					levelComplete.ShowAllLevelsCompletedMessage();
					Tracker.LogEvent("Achievement - all levels complete");
				} else if (PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown()) {
					levelComplete.ShowAllStarsAchievedMessage();
					Tracker.LogEvent("Achievement - all achievements complete");
				}
				
				levelComplete.SetStatistics(scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
				                            sphereController.GetJumpCount()+" / "+scoreMaxJumps,
				                            sphereController.GetRotationCount()+" / "+scoreMaxFlips);
				// currentLevel is zero-based, so adding one gives the same number as the level
				// label.
				levelComplete.SetLevelCompleteNumber(currentLevel+1);
				levelComplete.Activate();

				loadNewLevel = false;
			}
		}
	}

	public bool LevelCompleted() {
		return levelCompleted;
	}

	public void Death() {
		// This guard stops repeated death triggers, so the level restarts and the death is logged
		// only once per death.
		if (!sphereController.IsDeath()) {
			Tracker.LogEvent("Level died", "name", rootScript.GetLevelName());
			Camera.main.GetComponent<ScreenDimController>().Dim(true);
			sphereController.SetIsDeath();
			soundPlayer.PlayHeroDieSound();
			rootScript.RestartLevel();
		}
	}
}
