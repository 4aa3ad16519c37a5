/*
 * Exercises the game's saved-progress rules and its scene scripts, mostly through the Play
 * helpers, with asserts after each step. Most tests begin by resetting the shared static state
 * (Host, PersistentData) and then drive frames by hand, so results depend on step order. The
 * assembly turns off parallel tests because that state is shared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the features rest on.</summary>
public class RuleTests {
	[Fact]
	public void WorldsUnlockOnFirstCompletionsAndTheSecretWorldAfterAllRegularLevels() {
		PersistentData.ResetGame();
		// Replaying one level eight times still counts as one completion of world 1.
		for (int replay = 0; replay < 8; ++replay) PersistentData.SetLevelCompleted("level1_0", 10f);
		Assert.Equal(1, PersistentData.GetLevelCompleted(1));
		Assert.False(PersistentData.IsWorldUnlocked(2));
		// Finishing every level of world 6 leaves world 1 locked.
		for (int level = 0; level < 9; ++level) PersistentData.SetLevelCompleted("level6_" + level, 10f);
		Assert.False(PersistentData.IsWorldUnlocked(1));
		for (int world = 0; world < 6; ++world) {
			for (int level = 0; level < 9; ++level) {
				// Leaves out level3_4 alone, so world 6 opens while the regular set is still one
				// short and world 7 stays locked.
				if (world != 3 || level != 4) PersistentData.SetLevelCompleted("level" + world + "_" + level, 10f);
			}
		}
		Assert.True(PersistentData.IsWorldUnlocked(6));
		Assert.False(PersistentData.AllRegularLevelsHaveBeenCompleted());
		Assert.False(PersistentData.IsWorldUnlocked(7));
		PersistentData.SetLevelCompleted("level3_4", 10f);
		Assert.True(PersistentData.AllRegularLevelsHaveBeenCompleted());
		Assert.True(PersistentData.IsWorldUnlocked(7));
	}

	[Fact]
	public void BestTimesStarsAndTheAllStarsMessageOnlyOnce() {
		PersistentData.ResetGame();
		// -1 means that no time has been recorded yet.
		Assert.Equal(-1, PersistentData.GetTimeScore("level2_3"));
		PersistentData.SetLevelCompleted("level2_3", 10f);
		// A slower run of 12 keeps the best time of 10; the later run of 8 replaces it.
		PersistentData.SetLevelCompleted("level2_3", 12f);
		Assert.Equal(10f, PersistentData.GetTimeScore("level2_3"));
		PersistentData.SetLevelCompleted("level2_3", 8f);
		Assert.Equal(8f, PersistentData.GetTimeScore("level2_3"));
		Assert.Equal(162, PersistentData.NumMissingStarsToUnlockPlasmaWorld());
		PersistentData.SetHasTimeMedal("level8_0");
		PersistentData.SetHasTimeMedal("level7_0");
		// Two time medals lower the count from 162 to 161 only.
		Assert.Equal(161, PersistentData.NumMissingStarsToUnlockPlasmaWorld());
		PersistentData.SetAllStarsHaveBeenEarned();
		// The all-stars flag forces the missing count to 0.
		Assert.Equal(0, PersistentData.NumMissingStarsToUnlockPlasmaWorld());
		// The flag alone does not make the congrats due; the three medals on level0_0 do.
		Assert.False(PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown());
		PersistentData.SetHasTimeMedal("level0_0");
		PersistentData.SetHasMinJumpsMedal("level0_0");
		PersistentData.SetHasMinRotateMedal("level0_0");
		Assert.True(PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown());
		// The first true read uses up the message, so a second read is false.
		Assert.False(PersistentData.AllStarsHaveBeenEarnedAndCongratsNotShown());
		PersistentData.SetLastSelectedLevel(3);
		PersistentData.SetLastSelectedWorld("world4");
		Assert.Equal("world4", PersistentData.GetLastSelectedWorld());
		// After the world is set, level 0 reads as the last selected, not the 3 stored before.
		Assert.True(PersistentData.IsLastSelectedLevel(0));
	}

	[Fact]
	public void MedalsOnlyWithinTheSheetsLimitsWithTheTimeCutToOneDecimal() {
		Play.Start("level0_0");
		SphereController cube = Play.Throw();
		float start = Time.time;
		// Eleven clicks give eleven jumps. The first ten each set Mouse X to +40 or -40, giving
		// ten turns. The eleventh sets no new axis.
		for (int i = 0; i < 11; ++i) {
			if (i < 10) Host.SetAxis("Mouse X", i % 2 == 0 ? 40 : -40);
			Host.Click(Play.ScreenCenter);
			Host.Frame(2);
		}
		Assert.Equal(11, cube.GetJumpCount());
		Assert.Equal(10, cube.GetRotationCount());
		while (Time.time - start < 60.03f) Host.Frame();
		// The wait reaches 60.03 s. The time is cut to one decimal, so it counts as 60.0 and still
		// earns the time medal.
		Play.Touch("pickup1", cube);
		Play.Touch("pickup2", cube);
		Host.Frame(300);
		Assert.StartsWith("60.", Play.Text("textTime"));
		// Shows jumps against their limit; 11 is over 10, so there is no jump medal and its sprite
		// stays hidden.
		Assert.Equal("11 / 10", Play.Text("textJumps"));
		Assert.True(PersistentData.GetHasTimeMedal("level0_0"));
		Assert.False(PersistentData.GetHasJumpsMedal("level0_0"));
		Assert.True(PersistentData.GetHasRotateMedal("level0_0"));
		Assert.False(Play.Shown("medalJumps"));
	}

	[Fact]
	public void NextLevelsAndOnlyTheFirstUnlockMessage() {
		RootSceneScript root = Play.Start("free15");
		// The free level numbered 15 is shown to the player as 16.
		Assert.Equal("16", Play.Text("level_number"));
		// Maps each level to the scene that its engine reports as next. The last free level leads
		// to the buy scene and the last level of world 2 leads to the menu.
		var next = new Dictionary<string, string> { { "free15", "buyGameScene" }, { "free3", "free4" }, { "level2_8", "mainMenu" }, { "level2_3", "level2_4" } };
		foreach (KeyValuePair<string, string> level in next) {
			root.LoadNewLevelWithoutFade(level.Key);
			Host.Frame(2);
			Assert.Equal(level.Value, Play.Get<GameEngine>("gameEngine").NextLevel());
		}
		PersistentData.SetAllStarsHaveBeenEarned();
		// With levels 0–6 done, completing 0_7 unlocks world 1. The popup then shows the unlock
		// text, and the all-stars key read afterwards is 0.
		for (int level = 0; level < 7; ++level) PersistentData.SetLevelCompleted("level0_" + level, 10f);
		root.LoadNewLevelWithoutFade("level0_7");
		Host.Frame(2);
		Play.Complete();
		Assert.True(Play.Shown("textNewWorldUnlocked"));
		Assert.Equal("New world unlocked!", Play.Text("textNewWorldUnlocked"));
		Assert.True(PersistentData.IsWorldUnlocked(1));
		Assert.Equal(0, PersistentData.GetInt("allStarsEarned"));
	}

	[Fact]
	public void SpecialCongratsPopupHoldsTheNormalOneUntilTheNextScreenButton() {
		// Android is chosen so that the rate popup on the congrats screen opens the Android store.
		Play.Start("level6_8", platform: RuntimePlatform.Android);
		Play.Complete();
		Assert.Equal("YOU COMPLETED\nRADON", Play.Text("congratsHeader"));
		Assert.True(Play.Shown("congratsHeader"));
		// The special popup for finishing world 6 has six child objects and plays its sound once.
		Assert.Equal(6, GameObject.Find("congratsMessage").transform.childCount);
		Assert.Equal(1, Play.Played("congratsPopup"));
		Play.Click(GameObject.Find("ratePopup").transform.position);
		Assert.StartsWith("https://market.android.com/", Assert.Single(Host.OpenedUrls));
		// Rating leaves the special popup up; the normal results stay hidden until the next-screen
		// button is clicked.
		Assert.True(Play.Shown("congratsHeader"));
		Assert.False(Play.Shown("medalTime") || Play.Shown("textLevelComplete"));
		Play.Click(GameObject.Find("buttonNextScreen(Clone)").transform.position);
		Assert.Null(GameObject.Find("congratsHeader"));
		Assert.Null(GameObject.Find("ratePopup"));
		Assert.True(Play.Shown("textLevelComplete"));
		Host.Frame(200);
		Assert.True(Play.Shown("medalFlips") && Play.Shown("textNewWorldUnlocked"));
		// Not every regular level is done, so the popup shows the hint in place of an unlock
		// message.
		Assert.Equal("Complete all the levels to\nunlock the next world!", Play.Text("textNewWorldUnlocked"));
		Assert.Equal(1, Play.Played("starMessage"));
	}

	[Fact]
	public void SkipHiddenOnTheLastLevelAndWhenTheNextIsLockedButKeptForFreeLevels() {
		RootSceneScript root = Play.Start("mainMenu");
		// Each tuple holds a level, the stored progress of world 0, and whether Skip should be
		// usable. Skip is hidden on the last level and when the next level is locked, and kept on
		// free levels.
		var shown = new[] { ("level0_8", 9, false), ("free8", 9, true), ("level0_2", 2, false), ("level0_1", 2, true) };
		foreach ((string level, int progress, bool skip) in shown) {
			PersistentData.SetInt("levelProgress0", progress);
			root.LoadNewLevelWithoutFade(level);
			Host.Frame(2);
			GameObject button = GameObject.Find("buttonSkip");
			Assert.Equal(skip, button.renderer.enabled);
			// A hidden Skip also has a trigger collider.
			Assert.Equal(!skip, button.collider.isTrigger);
			Play.Get<IngameMenuController>("ingameMenu").EnableMenu();
			// Once the menu is enabled, only a usable Skip moves in front (z below 0).
			Assert.Equal(skip, button.transform.localPosition.z < 0);
		}
	}

	/// <summary>
	/// Builds the menu root for one build type and platform, then selects a rate button. It resets
	/// the version to FULL so that later tests see the full build. Returns the calls recorded on
	/// the current activity.
	/// </summary>
	static KeyValuePair<string, object[]>[] Rate(Game.VersionType type, RuntimePlatform platform) {
		Host.Reset();
		Host.Platform = platform;
		Game.VERSION_TYPE = type;
		Scenes.BuildRootScene("mainMenu");
		new GameObject("rate").AddComponent<ClickableRate>().Select();
		Game.VERSION_TYPE = Game.VersionType.FULL;
		Assert.Equal(1, Play.Played("buttonClick"));
		return Host.CurrentActivity.calls.ToArray();
	}

	[Fact]
	public void RateOpensTheStoreOfEachBuildAndPlatform() {
		Rate(Game.VersionType.FULL, RuntimePlatform.Android);
		Assert.StartsWith("https://market.android.com/details?id=", Host.OpenedUrls[0]);
		Assert.DoesNotContain("demo", Host.OpenedUrls[0]);
		Rate(Game.VersionType.DEMO, RuntimePlatform.Android);
		Assert.EndsWith("demo", Host.OpenedUrls[0]);
		Rate(Game.VersionType.DEMO, RuntimePlatform.IPhonePlayer);
		Assert.Contains("YOUR_DEMO_APP_ID", Host.OpenedUrls[0]);

		// The NOOK build's single activity call gets an intent that is first set to the shop
		// action and then given an extra.
		AndroidJavaObject intent = (AndroidJavaObject)Assert.Single(Rate(Game.VersionType.NOOK, RuntimePlatform.Android)).Value[0];
		Assert.Equal("com.bn.sdk.shop.details", intent.calls[0].Value[0]);
		Assert.Equal("putExtra", intent.calls[1].Key);
		// The KINDLE build starts a VIEW intent whose second call takes a uri object built from
		// the Amazon store URL.
		KeyValuePair<string, object[]> start = Assert.Single(Rate(Game.VersionType.KINDLE, RuntimePlatform.Android));
		Assert.Equal("startActivity", start.Key);
		intent = (AndroidJavaObject)start.Value[0];
		Assert.Equal("android.intent.action.VIEW", intent.calls[0].Value[0]);
		AndroidJavaObject uri = (AndroidJavaObject)intent.calls[1].Value[0];
		Assert.StartsWith("http://www.amazon.com/gp/mas/dl/android?p=", (string)uri.constructorArgs[0]);

		var none = new[] { (Game.VersionType.FULL, RuntimePlatform.WindowsEditor), (Game.VersionType.NOOK, RuntimePlatform.IPhonePlayer),
			(Game.VersionType.POCKETCHANGE, RuntimePlatform.Android), (Game.VersionType.HOTEL, RuntimePlatform.IPhonePlayer) };
		// These pairs neither call the activity nor open a URL.
		foreach ((Game.VersionType type, RuntimePlatform platform) in none) {
			Assert.Empty(Rate(type, platform));
			Assert.Empty(Host.OpenedUrls);
		}
	}

	[Fact]
	public void InputAngleWrapsClicksOnClickablesAreUsedUpAndNothingJumpsWhilePaused() {
		Play.Start("level0_0");
		InputController input = Camera.main.GetComponent<InputController>();
		Host.SetAxis("Mouse ScrollWheel", -1f);
		Host.Frame();
		// A scroll of -1 leaves the angle at 2 − π (about -1.1416), checked to four decimals.
		Assert.Equal(2 - Mathf.PI, input.GetPhoneAngle(), 4);
		GameObject skip = GameObject.Find("buttonSkip");
		skip.GetComponent<ClickableButton>().Disable();
		Play.Click(skip.transform.position);
		// A disabled button takes the click without its sound.
		Assert.Equal(0, Play.Played("buttonClick"));
		PauseGameController.PauseGame();
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		// While paused, a click throws no cube.
		Assert.Null(GameObject.Find("iceCube"));
		PauseGameController.UnPauseGame();
		SphereController cube = Play.Throw();
		PauseGameController.PauseGame();
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		Assert.Equal(0, cube.GetJumpCount());
		PauseGameController.UnPauseGame();

		Host.Platform = RuntimePlatform.Android;
		// On Android the tilt sets the angle, π/2 for (0,1,0). On iPhone the angle reads 0.
		Host.Tilt(new Vector3(0, 1, 0));
		Assert.Equal(Mathf.PI / 2, input.GetPhoneAngle());
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		Assert.Equal(1, cube.GetJumpCount());
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Assert.Equal(0, input.GetPhoneAngle());
	}

	[Fact]
	public void TurnsCountOnlyNewQuartersAndADeadCubeNeitherTurnsNorJumps() {
		Play.Start("level0_0", null, RuntimePlatform.Android);
		Host.Tilt(new Vector3(-1, 0, 0));
		SphereController cube = Play.Throw();
		// The throw starts from (-1,0,0). Small tilts inside a quarter add nothing; reaching
		// (0,1,0) adds one turn, and going back to (-1,0,0) adds a second.
		var tilts = new[] { (new Vector3(-1, 0.5f, 0), 0), (new Vector3(-1, -0.1f, 0), 0), (new Vector3(0, 1, 0), 1), (new Vector3(-1, 0, 0), 2) };
		foreach ((Vector3 tilt, int turns) in tilts) {
			Host.Tilt(tilt);
			Host.Frame();
			Assert.Equal(turns, cube.GetRotationCount());
		}
		// A dead cube ignores both the tilt and the click, so the counts stay at 2 and 0.
		cube.SetIsDeath();
		Host.Tilt(new Vector3(0, 1, 0));
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		Assert.Equal(2, cube.GetRotationCount());
		Assert.Equal(0, cube.GetJumpCount());
	}

	[Fact]
	public void SpriteAnimationWrapsAndStopsOnItsLastFrameAfterItsLoops() {
		Host.Reset();
		GameObject obj = new GameObject("sprite");
		// The object is inactive while the animation is added, so columns and rows are set before
		// it starts.
		obj.active = false;
		PickupAnimation sprite = obj.AddComponent<PickupAnimation>();
		sprite.columns = 2;
		sprite.rows = 2;
		obj.AddComponent<MeshRenderer>();
		obj.active = true;
		Host.Frame();
		Material material = obj.renderer.material;
		sprite.PlayFromFrame(0, 2, 4, 10, 2);
		// Each 0.1 s step shows one frame of a 2×2 sheet. The same three offsets play twice, and
		// then the animation goes idle.
		var frames = new[] { new Vector2(0.5f, 0.5f), new Vector2(0, 0), new Vector2(0.5f, 0), new Vector2(0.5f, 0.5f), new Vector2(0, 0), new Vector2(0.5f, 0) };
		foreach (Vector2 frame in frames) {
			Assert.Equal(frame, material.mainTextureOffset);
			Assert.Equal(PickupAnimation.AnimationType.ANIMATING, sprite.GetAnimation());
			sprite.UpdateAnimation(0.1f);
		}
		Assert.Equal(PickupAnimation.AnimationType.IDLE, sprite.GetAnimation());
		// Extra time after the loops keeps the last frame, (0.5,0).
		sprite.UpdateAnimation(0.5f);
		Assert.Equal(new Vector2(0.5f, 0), material.mainTextureOffset);
	}
}
