using System;
using Analytics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scripts the way the engine does, on the example's scenes.</summary>
static class Play {
	public static readonly Vector2 ScreenCenter = new Vector2(320, 480);

	/// <summary>A new game: no progress, the root scene booted with startScene, faded in.</summary>
	public static RootSceneScript Start(string startScene, Action<GameObject> fill = null, RuntimePlatform platform = RuntimePlatform.WindowsEditor) {
		Host.Reset();
		PersistentData.ResetGame();
		AnalyticsAgent.Events.Clear();
		Host.Platform = platform;
		// levels are named after their number, other scenes are empty unless the test fills them
		Host.SceneLoaded = fill ?? (level => { if (char.IsDigit(level.name[level.name.Length - 1])) Scenes.BuildLevel(level); });
		RootSceneScript root = Scenes.BuildRootScene(startScene);
		Host.Frame();
		while (root.IsFading()) Host.Frame();
		return root;
	}

	/// <summary>A click on the world point, through the main camera as it stands.</summary>
	public static void Click(Vector3 world) {
		Transform camera = Camera.main.transform;
		Vector3 local = new Quaternion(-camera.rotation.x, -camera.rotation.y, -camera.rotation.z, camera.rotation.w) * (world - camera.position);
		float pixelsPerUnit = (Screen.height / 2f) / Camera.main.orthographicSize;
		Host.Click(new Vector2(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit));
		Host.Frame();
	}

	/// <summary>Throws the cube at the middle of the screen.</summary>
	public static SphereController Throw() {
		Host.Click(ScreenCenter);
		Host.Frame(2);
		return GameObject.Find("iceCube").GetComponent<SphereController>();
	}

	public static void Touch(string pickup, Component cube) {
		GameObject.Find(pickup).SendMessage("OnTriggerEnter", cube.collider);
		Host.Frame();
	}

	/// <summary>Both pickups of the level, then frames until the popup is up and its reveals are done.</summary>
	public static SphereController Complete() {
		SphereController cube = Throw();
		Touch("pickup1", cube);
		Touch("pickup2", cube);
		Host.Frame(300);
		return cube;
	}

	public static T Get<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name) {
		return Get<TextMesh>(name).text;
	}

	public static bool Shown(string name) {
		return GameObject.Find(name).renderer.enabled;
	}

	public static int Played(string clip) {
		return Host.PlayedSounds.FindAll(played => played.name == clip).Count;
	}

	public static AnalyticsEvent LastEvent(string name) {
		return AnalyticsAgent.Events.FindLast(logged => logged.Name == name);
	}
}
