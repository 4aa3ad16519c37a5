using System;
using UnityEngine;

/// <summary>
/// Does the engine's part for one play of level0_0 and prints what the player sees.
/// </summary>
public static class Program {
	public static void Main() {
		Host.SceneLoaded = Scenes.BuildLevel;
		RootSceneScript rootScript = Scenes.BuildRootScene("level0_0");
		Vector2 screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);

		// the level fades in from black
		Host.Frame();
		while (rootScript.IsFading()) Host.Frame();

		// a click on the intro throws the cube, the mouse turns the level, another click jumps
		Host.Click(screenCenter);
		Host.Frame(5);
		Host.SetAxis("Mouse X", 40);
		Host.Frame(5);
		Host.Click(screenCenter);
		Host.Frame(50);

		// the engine reports the cube touching each pickup
		Collider cube = GameObject.Find("iceCube").collider;
		GameObject.Find("pickup1").SendMessage("OnTriggerEnter", cube);
		Host.Frame(25);
		GameObject.Find("pickup2").SendMessage("OnTriggerEnter", cube);
		Host.Frame(300);

		Console.WriteLine("Level number: " + Shown("level_number"));
		Console.WriteLine(Shown("textLevelComplete"));
		Console.WriteLine("Time:  " + Shown("textTime"));
		Console.WriteLine("Jumps: " + Shown("textJumps"));
		Console.WriteLine("Turns: " + Shown("textFlips"));
		GameObject popup = GameObject.Find("levelCompletePopup");
		foreach (string medal in new[] { "medalTime", "medalJumps", "medalFlips" }) {
			Console.WriteLine(medal + ": " + (popup.transform.Find(medal).renderer.enabled ? "earned" : "-"));
		}
		GameObject message = popup.transform.Find("textNewWorldUnlocked").gameObject;
		Console.WriteLine("Message: " + (message.renderer.enabled ? message.GetComponent<TextMesh>().text : "none"));
		Console.WriteLine("Levels completed in world 0: " + PersistentData.GetLevelCompleted(0));
		Console.WriteLine("Best time of level0_0: " + PersistentData.GetTimeScore("level0_0").ToString("n2"));
	}

	static string Shown(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}
}
