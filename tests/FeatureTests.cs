/*
 * Drives the game scripts the way the engine does. A test builds a scene with the Scenes helpers
 * or starts one with Play.Start. It moves time on with Host.Frame and feeds input through
 * Host.Click, Host.SetAxis, Host.PressKey and Play.Click. It then asserts on scene objects,
 * PersistentData, Screen, Physics.gravity, sound counts from Play.Played and analytics events from
 * Play.LastEvent. Much of this state is static and shared, so a test's order of calls matters.
 */
using System;
using Analytics;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the scripts do, each started the way the engine starts it.</summary>
public class FeatureTests {
	/// <summary>
	/// These textures are created once for the class and given to every built level button.
	/// Object.Equals falls back to reference comparison, so Assert.Equal on a material's
	/// mainTexture checks that it is this very texture.
	/// </summary>
	static readonly Texture Locked = Scenes.Texture("locked");
	static readonly Texture Unlocked = Scenes.Texture("unlocked");
	static readonly Texture Completed = Scenes.Texture("completed");

	[Fact]
	public void Boot() {
		// Both values are stored before Host.Reset. After the first frame the test expects the
		// analytics session to be open with the game key, the newly unlocked world cleared to -1
		// and the last selected world to be world9 instead of the value stored here.
		PersistentData.SetNewlyUnlockedWorld(2);
		PersistentData.SetLastSelectedWorld("world3");
		Host.Reset();
		Host.SceneLoaded = Scenes.BuildLevel;
		RootSceneScript root = Scenes.BuildRootScene("level0_0");
		Host.Frame();
		Assert.Equal(Game.FLURRY_KEY, AnalyticsAgent.SessionKey);
		Assert.Equal(-1, PersistentData.GetNewlyUnlockedWorld());
		Assert.Equal("world9", PersistentData.GetLastSelectedWorld());
		Assert.NotNull(GameObject.Find("level0_0"));
		// After ten frames the fade overlay's alpha must lie between 0.1 and 0.99, so the fade is
		// under way. By 50 frames later the fade is over and no object named fade can be found.
		Host.Frame(10);
		Assert.InRange(Play.Get<Renderer>("fade").material.color.a, 0.1f, 0.99f);
		Host.Frame(50);
		Assert.False(root.IsFading());
		Assert.Null(GameObject.Find("fade"));
	}

	[Fact]
	public void LevelSwitching() {
		RootSceneScript root = Play.Start("level0_0");
		GameObject first = GameObject.Find("level0_0");
		// Pausing first lets the test check that LoadNewLevel unpauses at once, before any frame
		// runs.
		PauseGameController.PauseGame();
		root.LoadNewLevel("level0_1", true);
		Assert.False(PauseGameController.IsGamePaused());
		// The old level still exists after 30 frames and is gone by frame 45. This is the same
		// window in which the Fading test sees the FadeInOut callback fire, and the fade is still
		// running once the new level is there.
		Host.Frame(30);
		Assert.True(first);
		Host.Frame(15);
		Assert.False(first);
		Assert.NotNull(GameObject.Find("level0_1"));
		Assert.True(root.IsFading());
		Host.Frame(50);
		// Without a fade, the old level is gone after a single frame.
		root.LoadNewLevelWithoutFade("level0_2");
		Host.Frame();
		Assert.Null(GameObject.Find("level0_1"));
		GameObject second = GameObject.Find("level0_2");
		// RestartLevel replaces the level with a new object of the same name, so the held
		// reference to the old one now tests false.
		root.RestartLevel();
		Host.Frame(50);
		Assert.False(second);
		Assert.NotNull(GameObject.Find("level0_2"));
		// After loading credits with false, the root scene object itself is no longer found.
		root.LoadNewLevel("credits", false);
		Host.Frame(50);
		Assert.Null(GameObject.Find("rootScene"));
		Assert.NotNull(GameObject.Find("credits"));
	}

	[Fact]
	public void Music() {
		RootSceneScript root = Play.Start("level3_0");
		AudioSource music = root.GetComponent<AudioSource>();
		Assert.Equal("worldMusic3", music.clip.name);
		Assert.True(music.isPlaying);
		// Restarting a level of the same world does not start the track again, so worldMusic3
		// counts as played once in total.
		root.RestartLevel();
		Host.Frame(50);
		Assert.Equal(1, Play.Played("worldMusic3"));
		// The clip changes immediately, before any frame. Level select has its own track, and
		// level5_1 takes worldMusic5, matching the world number in the level name.
		root.LoadNewLevelWithoutFade("levelSelect");
		Assert.Equal("levelSelectMusic", music.clip.name);
		root.LoadNewLevelWithoutFade("level5_1");
		Assert.Equal("worldMusic5", music.clip.name);
	}

	/// <summary>
	/// This scene builder is passed to Play.Start. The loop condition includes the scene name, so
	/// only world0 gets buttons: three of them, at x = -10, 0 and 10 with y = 10. The hilite is
	/// added first, so GetChild(0) returns it. Its animation, the three medals and the number text
	/// are what the test later reads back.
	/// </summary>
	static void LevelSelectScene(GameObject scene) {
		for (int level = 0; scene.name == "world0" && level < 3; ++level) {
			GameObject button = Scenes.Sprite("level0_" + level, scene.transform, new Vector3(-10 + 10 * level, 10, 0));
			button.transform.localScale = new Vector3(4, 4, 1);
			button.AddComponent<BoxCollider>();
			GameObject hilite = Scenes.Sprite("hilite", button.transform, Vector3.zero);
			hilite.tag = "hilite";
			hilite.renderer.enabled = false;
			hilite.AddComponent<Animation>().clip = new AnimationClip();
			foreach (string medal in new[] { "medal1_speed", "medal2_jumps", "medal3_rotations" }) {
				Scenes.Sprite(medal, button.transform, Vector3.zero).renderer.enabled = false;
			}
			LevelSelectScript script = button.AddComponent<LevelSelectScript>();
			script.levelLocked = Locked;
			script.levelUnlocked = Unlocked;
			script.levelCompleted = Completed;
			script.levelNumber = Scenes.Text("number", button.transform, "");
			script.textLocked = new Material();
		}
	}

	[Fact]
	public void LevelSelect() {
		// Progress is written after the start but before world0 loads: level0_0 is completed and
		// has the time medal.
		RootSceneScript root = Play.Start("mainMenu", LevelSelectScene);
		PersistentData.SetLevelCompleted("level0_0", 12f);
		PersistentData.SetHasTimeMedal("level0_0");
		root.LoadNewLevelWithoutFade("world0");
		Host.Frame(2);
		Transform[] levels = { GameObject.Find("level0_0").transform, GameObject.Find("level0_1").transform, GameObject.Find("level0_2").transform };
		// The completed, unlocked and locked buttons each show their own texture. Only the earned
		// medal is visible. The locked third button reads 3, its index 2 plus one. The completed
		// button's hilite is visible and animating.
		Assert.Equal(Completed, levels[0].renderer.material.mainTexture);
		Assert.True(levels[0].Find("medal1_speed").renderer.enabled);
		Assert.False(levels[0].Find("medal2_jumps").renderer.enabled);
		Assert.Equal(Unlocked, levels[1].renderer.material.mainTexture);
		Assert.Equal(Locked, levels[2].renderer.material.mainTexture);
		Assert.Equal("3", levels[2].Find("number").GetComponent<TextMesh>().text);
		Assert.True(levels[0].GetChild(0).renderer.enabled && levels[0].GetChild(0).animation.isPlaying);

		// Clicking the locked button plays no click and starts no fade. Clicking the unlocked one
		// plays one click, moves the hilite to it, records it as last selected level 1, and has
		// loaded level0_1 within 45 frames.
		Play.Click(levels[2].position);
		Assert.Equal(0, Play.Played("buttonClick"));
		Assert.False(root.IsFading());
		Play.Click(levels[1].position);
		Assert.Equal(1, Play.Played("buttonClick"));
		Assert.False(levels[0].GetChild(0).renderer.enabled);
		Assert.True(levels[1].GetChild(0).renderer.enabled);
		Assert.True(PersistentData.IsLastSelectedLevel(1));
		Host.Frame(45);
		Assert.Equal("level0_1", root.GetLevelName());
	}

	[Fact]
	public void LevelIntro() {
		Play.Start("level0_0");
		// A click at y = -26.5 throws nothing. A click at (5, 3) puts the cube at that x and y
		// with z = -24, within 0.01. After the throw the generator is gone, a Level start event
		// carries the level name and the screen is kept awake.
		Play.Click(new Vector3(0, -26.5f, 0));
		Assert.Null(GameObject.Find("iceCube"));
		Play.Click(new Vector3(5, 3, 0));
		Vector3 thrown = GameObject.Find("iceCube").transform.position;
		Assert.True((thrown - new Vector3(5, 3, -24)).magnitude < 0.01f);
		Assert.Null(GameObject.Find("iceCubeGenerator"));
		Assert.Equal("level0_0", Play.LastEvent("Level start").Parameters["name"]);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void SteeringJumpingCamera() {
		Play.Start("level0_0");
		SphereController cube = Play.Throw();
		// A Mouse X axis of 40 held for two frames turns the camera so that its down vector points
		// along +x. Gravity becomes that vector times 9.81, and the turn counts as one rotation.
		Host.SetAxis("Mouse X", 40);
		Host.Frame(2);
		Vector3 down = Camera.main.transform.rotation * Vector3.down;
		Assert.True(down.x > 0.99f);
		Assert.True((Physics.gravity - down * 9.81f).magnitude < 0.01f);
		Assert.Equal(1, cube.GetRotationCount());
		Vector3 before = cube.rigidbody.velocity;
		// A click at the screen centre counts one jump and lowers the x velocity by more than 10,
		// pushing away from the new down direction.
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		Assert.Equal(1, cube.GetJumpCount());
		Assert.True(cube.rigidbody.velocity.x < before.x - 10);
		Host.Frame(50);
		Vector3 camera = Camera.main.transform.position, at = cube.transform.position;
		Host.Frame();
		// The camera eases 3.5% of the way toward the cube in x each frame: a camera at 0 and a
		// cube at 10 give 0.35 after one frame. The check compares to 3 decimals, and z stays at
		// -50.
		Assert.Equal(camera.x * 0.965f + at.x * 0.035f, Camera.main.transform.position.x, 3);
		Assert.Equal(-50, Camera.main.transform.position.z);
	}

	[Fact]
	public void Pickups() {
		Play.Start("level0_0");
		GameObject pickup = GameObject.Find("pickup1");
		Material sprite = pickup.renderer.material;
		// The texture scale covers a third of the width and half the height, and the offset must
		// change within 4 frames as the sprite animates.
		Assert.Equal(new Vector2(1 / 3f, 0.5f), sprite.mainTextureScale);
		Vector2 frame = sprite.mainTextureOffset;
		Host.Frame(4);
		Assert.NotEqual(frame, sprite.mainTextureOffset);
		SphereController cube = Play.Throw();
		// The first pickup is destroyed, spawns particles at (-10, -15, -4) and plays newPickup
		// without completing the level. The second pickup completes the level with its own sound.
		Play.Touch("pickup1", cube);
		Assert.False(pickup);
		Assert.Equal(new Vector3(-10, -15, -4), GameObject.Find("pickupParticles(Clone)").transform.position);
		Assert.Equal(1, Play.Played("newPickup"));
		Assert.False(Play.Get<GameEngine>("gameEngine").LevelCompleted());
		Play.Touch("pickup2", cube);
		Assert.Equal(1, Play.Played("pickupLevelComplete"));
		Assert.True(Play.Get<GameEngine>("gameEngine").LevelCompleted());
	}

	[Fact]
	public void Death() {
		RootSceneScript root = Play.Start("level0_0");
		GameObject spikes = new GameObject("spikes");
		spikes.AddComponent<DeathCollision>();
		SphereController cube = Play.Throw();
		GameObject level = GameObject.Find("level0_0");
		// The trigger is sent twice but heroDie plays once. Dying lets the screen sleep again and
		// starts a fade that removes the level within 100 frames.
		spikes.SendMessage("OnTriggerEnter", cube.collider);
		spikes.SendMessage("OnTriggerEnter", cube.collider);
		Assert.True(cube.IsDeath());
		Assert.Equal(1, Play.Played("heroDie"));
		Assert.NotEqual(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(root.IsFading());
		Host.Frame(100);
		Assert.False(level);
		// A new cube that has collected both pickups no longer dies on the spikes, and the die
		// sound count stays at 1.
		cube = Play.Throw();
		Play.Touch("pickup1", cube);
		Play.Touch("pickup2", cube);
		spikes.SendMessage("OnTriggerEnter", cube.collider);
		Assert.False(cube.IsDeath());
		Assert.Equal(1, Play.Played("heroDie"));
	}

	[Fact]
	public void LevelCompletion() {
		Play.Start("level0_0");
		Assert.Equal("1", Play.Text("level_number"));
		SphereController cube = Play.Throw();
		// Ten frames of steering after the throw show one flip and no jumps, each against a target
		// of 10, and the time against 60.0.
		Host.SetAxis("Mouse X", 40);
		Host.Frame(10);
		Assert.EndsWith(" / 60.0", Play.Text("statsTime"));
		Assert.Equal("0 / 10", Play.Text("statsJumps"));
		Assert.Equal("1 / 10", Play.Text("statsFlips"));
		Play.Touch("pickup1", cube);
		Play.Touch("pickup2", cube);
		// After 300 frames the completion screen shows all three medals, and the time and rotate
		// medals are stored. One level of world 0 counts as completed, the stored time lies
		// between 0.2 and 0.5, and no new world is announced.
		Host.Frame(300);
		Assert.Equal("Level 1 complete", Play.Text("textLevelComplete"));
		Assert.Equal("1 / 10", Play.Text("textFlips"));
		Assert.True(Play.Shown("medalTime") && Play.Shown("medalJumps") && Play.Shown("medalFlips"));
		Assert.True(PersistentData.GetHasTimeMedal("level0_0") && PersistentData.GetHasRotateMedal("level0_0"));
		Assert.Equal(1, PersistentData.GetLevelCompleted(0));
		Assert.InRange(PersistentData.GetTimeScore("level0_0"), 0.2f, 0.5f);
		Assert.False(Play.Shown("textNewWorldUnlocked"));
	}

	[Fact]
	public void LevelCompletePopup() {
		Play.Start("level0_0");
		SphereController cube = Play.Throw();
		Play.Touch("pickup1", cube);
		Play.Touch("pickup2", cube);
		// Sixty frames after the last pickup, the cube and in-game menu are gone and the popup
		// sits at (-16.97, 6.7, -33). The medals then appear one at a time: the time medal with
		// starTime by 40 frames later, and the flips medal with starTurns and one child by 80
		// more. The jumps medal is still hidden at that point.
		Host.Frame(60);
		Assert.Null(GameObject.Find("iceCube"));
		Assert.Null(GameObject.Find("ingameMenu"));
		Assert.Equal(new Vector3(-16.97f, 6.7f, -33), GameObject.Find("levelCompletePopup").transform.position);
		Assert.True(Play.Shown("textLevelComplete") && Play.Shown("buttonReplay"));
		Assert.False(Play.Shown("medalTime"));
		Host.Frame(40);
		Assert.True(Play.Shown("medalTime"));
		Assert.False(Play.Shown("medalJumps"));
		Assert.Equal(1, Play.Played("starTime"));
		Host.Frame(80);
		Assert.True(Play.Shown("medalFlips"));
		Assert.Equal(1, Play.Played("starTurns"));
		Assert.Equal(1, GameObject.Find("medalFlips").transform.childCount);
	}

	[Fact]
	public void ProgressAndUnlockRules() {
		PersistentData.ResetGame();
		// SetLevelCompleted returns true only for the completion that unlocks a world. Levels 0 to
		// 6 of world 0 return false. The eighth, level0_7, unlocks world 1, marks it newly
		// unlocked and brings the world's completed count to 8.
		for (int level = 0; level < 7; ++level) {
			Assert.False(PersistentData.SetLevelCompleted("level0_" + level, 10f));
		}
		Assert.False(PersistentData.IsWorldUnlocked(1));
		Assert.True(PersistentData.SetLevelCompleted("level0_7", 10f));
		Assert.True(PersistentData.IsWorldUnlocked(1));
		Assert.Equal(1, PersistentData.GetNewlyUnlockedWorld());
		Assert.Equal(8, PersistentData.GetLevelCompleted(0));
	}

	[Fact]
	public void IngameMenuAndPause() {
		RootSceneScript root = Play.Start("mainMenu");
		PersistentData.SetLevelCompleted("level0_0", 5f);
		PersistentData.SetHasMinJumpsMedal("level0_0");
		root.LoadNewLevelWithoutFade("level0_0");
		Host.Frame(2);
		// On level start the menu shows the stored jumps medal, hides the missing time medal and
		// shows the clock at 0.0 / 60.0.
		Assert.True(Play.Shown("medalJumps"));
		Assert.False(Play.Shown("medalTime"));
		Assert.Equal("0.0 / 60.0", Play.Text("statsTime"));
		// Pausing moves buttonSkip to local z -4.044116, and resuming moves it back to 1.489.
		Play.Click(GameObject.Find("buttonPause").transform.position);
		Assert.Equal(-4.044116f, GameObject.Find("buttonSkip").transform.localPosition.z);
		Play.Click(GameObject.Find("buttonResume").transform.position);
		Assert.Equal(1.489f, GameObject.Find("buttonSkip").transform.localPosition.z);

		Light light = new GameObject("Point light").AddComponent<Light>();
		light.intensity = 8;
		// While paused, Time.time stays put over 5 frames, audio is paused and the light set to 8
		// drops to 3. Unpausing restores time scale 1, the audio and the intensity of 8.
		PauseGameController.PauseGame();
		float time = Time.time;
		Host.Frame(5);
		Assert.Equal(time, Time.time);
		Assert.True(AudioListener.pause);
		Assert.Equal(3f, light.intensity);
		PauseGameController.UnPauseGame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(8f, light.intensity);
	}

	[Fact]
	public void Popups() {
		Play.Start("level0_0");
		GameObject popup = Scenes.Sprite("popup", null, Vector3.zero);
		// The close button routes its click to the popup's HideAndDestroy. The second popup is
		// never shown and must survive the Escape press below.
		GameObject close = Scenes.Button("buttonClose", popup.transform, new Vector3(0, 0, -30), popup, "HideAndDestroy");
		PopupController controller = popup.AddComponent<PopupController>();
		controller.fadeSpeed = 0.3f;
		GameObject hiddenPopup = Scenes.Sprite("hiddenPopup", null, Vector3.zero);
		hiddenPopup.AddComponent<PopupController>();
		Assert.False(close.active);
		// FadeIn pauses the game at once. With fadeSpeed 0.3, five frames reach full alpha and
		// activate the close button. FadeOut then hides the renderer within 4 frames and unpauses.
		controller.FadeIn();
		Assert.True(PauseGameController.IsGamePaused());
		Host.Frame(5);
		Assert.True(close.active);
		Assert.Equal(1f, popup.renderer.material.color.a);
		controller.FadeOut();
		Host.Frame(4);
		Assert.False(popup.renderer.enabled);
		Assert.False(PauseGameController.IsGamePaused());
		controller.Show();
		Assert.True(close.active && PauseGameController.IsGamePaused());
		// Escape while the popup is shown destroys only that popup and unpauses the game.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(popup);
		Assert.True(hiddenPopup);
		Assert.False(PauseGameController.IsGamePaused());
	}

	[Fact]
	public void HelpScreens() {
		Play.Start("mainMenu");
		GameObject help = new GameObject("help");
		HelpScreenScript script = help.AddComponent<HelpScreenScript>();
		script.buttonPrevScreen = Scenes.Button("buttonPrev", help.transform, new Vector3(-10, -20, 0), help, "GotoPrevScreen");
		script.buttonNextScreen = Scenes.Button("buttonNext", help.transform, new Vector3(10, -20, 0), help, "GotoNextScreen");
		script.screens = new Transform[3];
		for (int i = 0; i < 3; ++i) {
			script.screens[i] = Scenes.Text("screen" + i, help.transform, "").transform;
			script.screens[i].gameObject.active = false;
		}
		// After one frame only the first screen is active and Prev is hidden. Two Next clicks
		// reach the last screen and hide Next and its child. One Prev click returns to the second
		// screen and shows Next again.
		Host.Frame();
		Assert.True(script.screens[0].gameObject.active);
		Assert.False(script.buttonPrevScreen.renderer.enabled);
		Play.Click(script.buttonNextScreen.transform.position);
		Play.Click(script.buttonNextScreen.transform.position);
		Assert.True(script.screens[2].gameObject.active);
		Assert.False(script.screens[1].gameObject.active);
		Assert.False(script.buttonNextScreen.renderer.enabled || script.buttonNextScreen.transform.GetChild(0).renderer.enabled);
		Assert.True(script.buttonPrevScreen.renderer.enabled);
		Play.Click(script.buttonPrevScreen.transform.position);
		Assert.True(script.screens[1].gameObject.active);
		Assert.True(script.buttonNextScreen.renderer.enabled);
	}

	[Fact]
	public void RateButton() {
		// On iPhone, a rate button instantiated before free15 is completed removes itself. After
		// that completion it stays, and Select opens exactly one link, plays a click and logs a
		// Click event under the instance name rate(Clone).
		Play.Start("mainMenu", null, RuntimePlatform.IPhonePlayer);
		GameObject prefab = Host.Prefab("rate");
		prefab.AddComponent<ClickableRate>();
		GameObject early = (GameObject)GameObject.Instantiate(prefab);
		Host.Frame();
		Assert.False(early);
		PersistentData.SetLevelCompleted("free15", 30f);
		GameObject rate = (GameObject)GameObject.Instantiate(prefab);
		Host.Frame();
		rate.GetComponent<ClickableRate>().Select();
		Assert.StartsWith("http://itunes.apple.com/", Assert.Single(Host.OpenedUrls));
		Assert.Equal(1, Play.Played("buttonClick"));
		Assert.Equal("rate(Clone)", Play.LastEvent("Click").Parameters["name"]);
	}

	[Fact]
	public void DemoBuyText() {
		Host.Reset();
		Host.Platform = RuntimePlatform.IPhonePlayer;
		GameObject text = Scenes.Text("buyText", null, "");
		// The check runs without a frame because AddComponent wakes the component through
		// Host.Wake. The platform at that moment picks the ending, and the second component, added
		// after the switch to Android, rewrites the same TextMesh.
		text.AddComponent<DemoGameBuyTextCustomDevice>();
		Assert.EndsWith("on the\nApp Store.", text.GetComponent<TextMesh>().text);
		Host.Platform = RuntimePlatform.Android;
		text.AddComponent<DemoGameBuyTextCustomDevice>();
		Assert.EndsWith("in the\nAndroid Market.", text.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Notifications() {
		Play.Start("mainMenu");
		GameObject notification = new GameObject("notification");
		notification.AddComponent<Animation>().clip = new AnimationClip();
		Scenes.Sprite("background", notification.transform, Vector3.zero);
		TextMesh text = Scenes.Text("text", notification.transform, "").GetComponent<TextMesh>();
		notification.AddComponent<Notification>();
		// The notifications queue: first is shown after 2 frames and second after 6 more. The
		// urgent one, passed true, goes ahead of third within 2 frames and is still shown 100
		// frames later.
		Notification.Notify("first", 0.1f);
		Notification.Notify("second", 0.1f);
		Host.Frame(2);
		Assert.Equal("first", text.text);
		Host.Frame(6);
		Assert.Equal("second", text.text);
		Notification.Notify("third");
		Notification.Notify("urgent", 1f, true);
		Host.Frame(2);
		Assert.Equal("urgent", text.text);
		Host.Frame(100);
		Assert.Equal("urgent", text.text);
	}

	[Fact]
	public void Portals() {
		Play.Start("level0_0");
		SphereController cube = Play.Throw();
		Portal entry = new GameObject("portalA").AddComponent<Portal>();
		entry.connectedPortal = new GameObject("portalB").AddComponent<Portal>();
		entry.connectedPortal.transform.position = new Vector3(12, -6, -24);
		// Entering portalA puts a copy of the cube at the connected portal's position with its
		// collider disabled. Leaving removes the copy, and the original cube can still jump.
		entry.gameObject.SendMessage("OnTriggerEnter", cube.collider);
		Host.Frame(3);
		GameObject copy = GameObject.Find("iceCube(Clone)");
		Assert.Equal(new Vector3(12, -6, -24), copy.transform.position);
		Assert.False(copy.collider.enabled);
		entry.gameObject.SendMessage("OnTriggerExit", cube.collider);
		Host.Frame();
		Assert.Null(GameObject.Find("iceCube(Clone)"));
		Host.Click(Play.ScreenCenter);
		Host.Frame();
		Assert.Equal(1, cube.GetJumpCount());
	}

	[Fact]
	public void ScreenDimming() {
		Host.Reset();
		// With only this object in the scene, the device first never sleeps and gets a sleep
		// timeout of 60 after Host.Frame(3050). Touch restores NeverSleep, Dim(false) keeps it
		// through another 3050 frames, and Dim(true) sets 60 at once.
		ScreenDimController dimmer = new GameObject("Main Camera").AddComponent<ScreenDimController>();
		Host.Frame();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Host.Frame(3050);
		Assert.Equal(60, Screen.sleepTimeout);
		dimmer.Touch();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		dimmer.Dim(false);
		Host.Frame(3050);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		dimmer.Dim(true);
		Assert.Equal(60, Screen.sleepTimeout);
	}

	[Fact]
	public void Fading() {
		RootSceneScript root = Play.Start("mainMenu");
		FadeController fade = root.GetFadeController();
		Transform blocker = fade.transform.GetChild(0);
		bool black = false;
		// While fading, the blocker child is scaled to one, and the callback runs between frames
		// 30 and 45. Within 50 more frames the fade object is inactive and the blocker is scaled
		// to zero. FadeManually sets the alpha directly, and EndFademanually ends the fade at
		// once.
		fade.FadeInOut(() => black = true);
		Assert.Equal(Vector3.one, blocker.localScale);
		Host.Frame(30);
		Assert.False(black);
		Host.Frame(15);
		Assert.True(black);
		Host.Frame(50);
		Assert.False(fade.IsFading() || fade.gameObject.active);
		Assert.Equal(Vector3.zero, blocker.localScale);
		fade.FadeManually(0.4f);
		Assert.Equal(0.4f, fade.renderer.material.color.a);
		Assert.Equal(Vector3.one, blocker.localScale);
		fade.EndFademanually();
		Assert.False(fade.IsFading() || fade.gameObject.active);
		Assert.Equal(Vector3.zero, blocker.localScale);
	}

	[Fact]
	public void EditorHelpers() {
		Host.Reset();
		PersistentData.SetLevelCompleted("level0_0", 5f);
		// Reset is sent by hand here. ResetGameScript clears the stored progress.
		// RenderSettingsScript records the ambient light at Reset and puts it back when its object
		// is instantiated, since Instantiate wakes the copy.
		new GameObject("reset").AddComponent<ResetGameScript>().SendMessage("Reset");
		Assert.False(PersistentData.CurrentLevelHasBeenCompleted("level0_0"));
		GameObject level = new GameObject("level0_0");
		level.AddComponent<RenderSettingsScript>();
		Color sceneLight = new Color(0.5f, 0.4f, 0.3f);
		RenderSettings.ambientLight = sceneLight;
		level.SendMessage("Reset");
		RenderSettings.ambientLight = Color.white;
		GameObject.Instantiate(level);
		Assert.Equal(sceneLight, RenderSettings.ambientLight);
	}

	[Fact]
	public void Quit() {
		RootSceneScript root = Play.Start("level0_0", null, RuntimePlatform.Android);
		// On Android, Escape in a level does not quit, nor on the main menu while its fade is
		// still running. Only once the fade has ended does Escape request quitting.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(Host.QuitRequested);
		root.LoadNewLevel("mainMenu", true);
		Host.Frame(45);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(Host.QuitRequested);
		while (root.IsFading()) Host.Frame();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void Analytics() {
		RootSceneScript root = Play.Start("level0_0");
		Play.Throw();
		// The throw logs a Level start event with the game's analytics key and the level name.
		// Pausing the application clears the session key, and resuming restores it.
		AnalyticsEvent start = Play.LastEvent("Level start");
		Assert.Equal(Game.FLURRY_KEY, start.ApplicationKey);
		Assert.Equal("level0_0", start.Parameters["name"]);
		root.gameObject.SendMessage("OnApplicationPause", true);
		Assert.Null(AnalyticsAgent.SessionKey);
		root.gameObject.SendMessage("OnApplicationPause", false);
		Assert.Equal(Game.FLURRY_KEY, AnalyticsAgent.SessionKey);
	}
}
