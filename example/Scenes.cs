/*
 * Builds, as plain objects with components, everything the root scene and a level scene hold, so
 * that the scripts can find their parts by name and wire themselves together. BuildRootScene runs
 * first and makes the camera, "rootScene", the fade and "soundManager". BuildLevel is later handed
 * the empty root object of each loaded level and hangs the level's objects under it. Several level
 * parts look up "rootScene" and "soundManager" by name, so the root scene must already exist.
 * Prefabs stay out of the scene until a script instantiates them, and popup parts start with their
 * renderers off.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part of the scenes: builds the objects that the root scene and a level scene hold,
/// an object with the named components standing for each. No scene file or art is written.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The clip holds no sound data; its name is all that tells it apart, for example in
	/// Host.PlayedSounds.
	/// </summary>
	public static AudioClip Clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	public static Texture Texture(string name) {
		Texture texture = new Texture();
		texture.name = name;
		return texture;
	}

	/// <summary>A visible quad.</summary>
	public static GameObject Sprite(string name, Transform parent, Vector3 localPosition) {
		// parent may be null, as for the fade, which leaves the object at the top of the scene;
		// the MeshRenderer is what Hidden and the scripts switch on and off.
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = localPosition;
		obj.AddComponent<MeshRenderer>();
		return obj;
	}

	public static GameObject Text(string name, Transform parent, string text) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.AddComponent<MeshRenderer>();
		// This text is what Program.Shown reads back.
		obj.AddComponent<TextMesh>().text = text;
		return obj;
	}

	/// <summary>A button with a label as its first child, sending message to target when clicked.</summary>
	public static GameObject Button(string name, Transform parent, Vector3 localPosition, GameObject target, string message) {
		GameObject button = Sprite(name, parent, localPosition);
		button.transform.localScale = new Vector3(4, 2, 1);
		// The collider is what a click hits; without it the button cannot be selected.
		button.AddComponent<BoxCollider>();
		// The label is added before anything else is parented to the button, so it is child 0; the
		// replay button relies on this through GetChild(0).
		Text("label", button.transform, name);
		ClickableButton clickable = button.AddComponent<ClickableButton>();
		clickable.target = target;
		clickable.message = message;
		return button;
	}

	/// <summary>
	/// The root scene: the main camera, "rootScene" that loads startScene, the fade and the sound
	/// manager.
	/// </summary>
	public static RootSceneScript BuildRootScene(string startScene) {
		GameObject cameraObj = new GameObject("Main Camera");
		// The tag lets Camera.main find this object, and SphereController takes its
		// InputController that way.
		cameraObj.tag = "MainCamera";
		cameraObj.transform.position = new Vector3(0, 0, -50);
		cameraObj.AddComponent<Camera>().orthographicSize = 27;
		cameraObj.AddComponent<InputController>();
		cameraObj.AddComponent<ScreenDimController>();

		GameObject root = new GameObject("rootScene");
		RootSceneScript rootScript = root.AddComponent<RootSceneScript>();
		rootScript.startScene = startScene;
		rootScript.levelSelectMusic = Clip("levelSelectMusic");
		// One clip per world, named worldMusic0, worldMusic1 and so on, sized by Game.NUM_WORLDS.
		rootScript.worldMusic = new AudioClip[Game.NUM_WORLDS];
		for (int world = 0; world < Game.NUM_WORLDS; ++world) {
			rootScript.worldMusic[world] = Clip("worldMusic" + world);
		}
		// File.ReadAllText throws if ScoreSheet.txt is missing beside the executable, so no root
		// scene gets built.
		string sheet = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ScoreSheet.txt"));
		root.AddComponent<ScoreSheetController>().scoreSheet = new TextAsset(sheet);
		root.AddComponent<AudioSource>();

		// a black quad in front of everything; its child blocks clicks while it is shown
		GameObject fade = Sprite("fade", null, new Vector3(0, 0, -45));
		// An orthographic size of 27 shows 54 units of height, and at 640 by 960 that is 36 units
		// of width, so a 40 by 60 quad covers the whole view.
		fade.transform.localScale = new Vector3(40, 60, 1);
		Sprite("inputBlocker", fade.transform, Vector3.zero).AddComponent<BoxCollider>();
		fade.AddComponent<FadeController>();

		// ClickableButton finds this object by the name "soundManager" and plays its click through
		// SoundPlayer, which uses the object's AudioSource.
		GameObject soundManager = new GameObject("soundManager");
		soundManager.AddComponent<AudioSource>();
		SoundPlayer soundPlayer = soundManager.AddComponent<SoundPlayer>();
		soundPlayer.newPickupSound = Clip("newPickup");
		soundPlayer.pickupSoundLevelComplete = Clip("pickupLevelComplete");
		soundPlayer.heroDieSound = Clip("heroDie");
		soundPlayer.buttonClickSound = Clip("buttonClick");
		soundPlayer.congratsPopupSound = Clip("congratsPopup");
		// The order is the index PlayNewStarEarnedSound takes: 0 time, 1 jumps, 2 turns, 3
		// message.
		soundPlayer.newStarEarnedSounds = new[] { Clip("starTime"), Clip("starJumps"), Clip("starTurns"), Clip("starMessage") };
		return rootScript;
	}

	/// <summary>
	/// What a level's scene holds, under the root object that the load made: the game engine with
	/// two pickups, the in-game menu, the level number, the ice cube generator and the level
	/// complete popup.
	/// </summary>
	public static void BuildLevel(GameObject level) {
		GameObject engine = new GameObject("gameEngine");
		engine.transform.parent = level.transform;
		// SphereController finds "gameEngine" by name to start the timer; totalPickups matches the
		// two pickups made below.
		engine.AddComponent<GameEngine>().totalPickups = 2;

		BuildIngameMenu(level.transform);
		Text("level_number", level.transform, "");

		// The cube is a prefab, so only the copy that IceCubeGenerator makes takes part; Program
		// finds that copy under the name "iceCube".
		GameObject iceCube = Host.Prefab("iceCube");
		iceCube.transform.localScale = new Vector3(2, 2, 2);
		iceCube.AddComponent<MeshRenderer>();
		iceCube.AddComponent<BoxCollider>();
		iceCube.AddComponent<Rigidbody>();
		iceCube.AddComponent<SphereController>();
		GameObject generator = new GameObject("iceCubeGenerator");
		generator.transform.parent = level.transform;
		generator.AddComponent<IceCubeGenerator>().iceCubePrefab = iceCube;

		// A single particles prefab is shared by both pickups.
		GameObject particles = Host.Prefab("pickupParticles");
		for (int i = 1; i <= 2; ++i) {
			GameObject pickup = new GameObject("pickup" + i);
			// The pickup is filled while inactive and activated at the end of the loop, so its
			// scripts wake with particlePrefab, columns and rows already set.
			pickup.active = false;
			pickup.transform.parent = level.transform;
			// i = 1 gives x = -10 and i = 2 gives x = 10, both at y = -15.
			pickup.transform.localPosition = new Vector3(-10 + 20 * (i - 1), -15, 0);
			pickup.AddComponent<MeshRenderer>();
			// As a trigger, the pickup receives OnTriggerEnter from the cube, which is how Program
			// reports each touch.
			pickup.AddComponent<BoxCollider>().isTrigger = true;
			pickup.AddComponent<PickupScript>().particlePrefab = particles;
			PickupAnimation animation = pickup.AddComponent<PickupAnimation>();
			animation.columns = 3;
			animation.rows = 2;
			pickup.active = true;
		}

		BuildLevelCompletePopup(level.transform);
	}

	static void BuildIngameMenu(Transform level) {
		GameObject menu = new GameObject("ingameMenu");
		menu.transform.parent = level;
		IngameMenuController controller = menu.AddComponent<IngameMenuController>();
		// The root scene has to be built first, or the restart button is left without a target.
		GameObject rootScene = GameObject.Find("rootScene");
		controller.buttonPause = Button("buttonPause", menu.transform, new Vector3(15, 24, -10), menu, "EnableMenu");
		controller.ButtonsInsideMenu = new[] {
			Button("buttonResume", menu.transform, new Vector3(-12, 22, 1.489f), menu, "DisableMenu"),
			Button("buttonRestart", menu.transform, new Vector3(-12, 18, 1.489f), rootScene, "RestartLevel"),
			// the skip button is the last one; the question it asks is not among the scripts, so here it
			// only closes the menu
			Button("buttonSkip", menu.transform, new Vector3(-12, 14, 1.489f), menu, "DisableMenu")
		};
		controller.buttonAskSkip = Text("buttonAskSkip", menu.transform, "Skip this level?");
		controller.statsTime = Text("statsTime", menu.transform, "");
		controller.statsJumps = Text("statsJumps", menu.transform, "");
		controller.statsFlips = Text("statsFlips", menu.transform, "");
		controller.statsLevel = Text("statsLevel", menu.transform, "");
		controller.statsLevelText = Text("statsLevelText", menu.transform, "Level");
		// Each medal starts hidden and is shown only when the script turns its renderer on.
		controller.medalTime = Hidden(Sprite("medalTime", menu.transform, Vector3.zero));
		controller.medalJumps = Hidden(Sprite("medalJumps", menu.transform, Vector3.zero));
		controller.medalFlips = Hidden(Sprite("medalFlips", menu.transform, Vector3.zero));
	}

	/// <summary>
	/// Returns the same object, so an object can be hidden in the same expression that builds it.
	/// </summary>
	static GameObject Hidden(GameObject obj) {
		obj.renderer.enabled = false;
		return obj;
	}

	/// <summary>Off screen, every part hidden, until the level is completed.</summary>
	static void BuildLevelCompletePopup(Transform level) {
		GameObject popup = new GameObject("levelCompletePopup");
		popup.transform.parent = level;
		// y = 200 lies far outside the 27 units above and below the centre that the camera shows.
		popup.transform.localPosition = new Vector3(0, 200, 0);
		popup.AddComponent<MeshRenderer>();
		LevelCompleteScript script = popup.AddComponent<LevelCompleteScript>();
		Transform parent = popup.transform;
		script.originalBackgroundTexture = Texture("popupBackground");
		script.secretWorldUnlockedTextureBG = Texture("secretWorldUnlockedBackground");
		script.allLevelsCompletedTextureBG = Texture("allLevelsCompletedBackground");
		script.allStarsAchievedTextureBG = Texture("allStarsAchievedBackground");
		script.completeAllLevelsTextureBG = Texture("completeAllLevelsBackground");
		script.secretWorldUnlockedImage = Texture("secretWorldUnlocked");
		script.allLevelsCompletedImage = Texture("allLevelsCompleted");
		script.allStarsAchievedImage = Texture("allStarsAchieved");
		script.completeAllLevelsImage = Texture("completeAllLevels");
		script.congratsMessage = Hidden(Sprite("congratsMessage", parent, Vector3.zero));
		script.congratsHeader = Hidden(Text("congratsHeader", parent, ""));
		script.congratsFooter = Hidden(Text("congratsFooter", parent, ""));
		script.congratsImage = Hidden(Sprite("congratsImage", parent, Vector3.zero));
		script.particlesPrefab = Host.Prefab("fireworks");

		// the special popup's two buttons, side by side on the popup that stands at (-16.97, 6.7, -33)
		GameObject rateButton = Host.Prefab("rateButton");
		rateButton.transform.position = new Vector3(-12, 0, -34);
		// The renderer and collider let the button be seen and clicked once the popup instantiates
		// it.
		rateButton.AddComponent<MeshRenderer>();
		rateButton.AddComponent<BoxCollider>();
		rateButton.AddComponent<ClickableRate>();
		script.rateButtonPrefab = rateButton;
		GameObject nextScreenButton = Host.Prefab("buttonNextScreen");
		// Eight units to the right of the rate button.
		nextScreenButton.transform.position = new Vector3(-4, 0, -34);
		nextScreenButton.AddComponent<MeshRenderer>();
		nextScreenButton.AddComponent<BoxCollider>();
		ClickableButton next = nextScreenButton.AddComponent<ClickableButton>();
		// A click on this button sends ActivatePopupElements back to the popup.
		next.target = popup;
		next.message = "ActivatePopupElements";
		script.specialButtonToGoToNextScreenPrefab = nextScreenButton;

		script.textTime = Hidden(Text("textTime", parent, ""));
		script.textJumps = Hidden(Text("textJumps", parent, ""));
		script.textFlips = Hidden(Text("textFlips", parent, ""));
		script.textLevelComplete = Hidden(Text("textLevelComplete", parent, ""));
		script.messageTime = Hidden(Text("messageTime", parent, "Time"));
		script.messageJumps = Hidden(Text("messageJumps", parent, "Jumps"));
		script.messageFlips = Hidden(Text("messageFlips", parent, "Turns"));
		// Program prints this text only while its renderer is on.
		script.textNewWorldUnlocked = Hidden(Text("textNewWorldUnlocked", parent, "New world unlocked!"));
		// These medals share names with the menu's medals, so Program finds them through the
		// popup's transform rather than by a scene-wide name.
		script.medalTime = Hidden(Sprite("medalTime", parent, Vector3.zero));
		script.medalJumps = Hidden(Sprite("medalJumps", parent, Vector3.zero));
		script.medalFlips = Hidden(Sprite("medalFlips", parent, Vector3.zero));

		GameObject replay = Button("buttonReplay", parent, new Vector3(-5, -8, -1), GameObject.Find("rootScene"), "RestartLevel");
		// The button and its label start hidden, and Disable makes Select ignore clicks even
		// though the collider can still be hit, until the popup enables the button.
		replay.renderer.enabled = false;
		replay.transform.GetChild(0).renderer.enabled = false;
		replay.GetComponent<ClickableButton>().Disable();
		script.ButtonsInsidePopup = new[] { replay };
	}
}
