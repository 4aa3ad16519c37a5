/*
 * Holds build-wide constants: level and world counts, the world indices unlocked outside the
 * regular order, the running VersionType, and per-version analytics keys and reward settings. The
 * static constructor copies the key that matches VERSION_TYPE into FLURRY_KEY once, when the type
 * is initialized.
 */
using UnityEngine;

internal static class Game {
	public const int NUM_LEVELS = 9;
	public const int NUM_WORLDS = 9;
	public const int NUM_REGULARLY_UNLOCKED_WORLDS = 7;
	/// <summary>
	/// GameEngine shows the secret-world message only for worlds below this index, once all regular
	/// levels have been completed.
	/// </summary>
	public const int WORLD_UNUNOCTIUM = 7;
	/// <summary>
	/// GameEngine unlocks this world after level7_8 is completed and no stars are missing.
	/// </summary>
	public const int WORLD_PLASMA = 8;
	/// <summary>
	/// Stars needed in worlds 0 to 7 to unlock WORLD_PLASMA.
	/// </summary>
	public const int NUM_REWARDS_TO_UNLOCK_WORLD_PLASMA = 162;
	public const int DIM_SCREEN_TIME = 60;
	public const int MAIN_MENU = 100;
	public const int DEMO_WORLD = 1000;
	public const string LANGUAGE = "English";

	public const string VERSION = "1.2a";
	public enum VersionType {
		FULL, DEMO, POCKETCHANGE, NOOK, KINDLE, HOTEL
	};

	/// <summary>
	/// Field initializers run before the static constructor body, so FLURRY_KEY follows this
	/// initial value; assigning VERSION_TYPE later does not update FLURRY_KEY.
	/// </summary>
	public static VersionType VERSION_TYPE = VersionType.FULL;
	public static string FLURRY_KEY;
	public static string FLURRY_KEY_FULL = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_DEMO = "YOUR_FLURRY_KEY_DEMO";
	public static string FLURRY_KEY_POCKETCHANGE = "YOUR_FLURRY_KEY_POCKETCHANGE";
	public static string FLURRY_KEY_NOOK = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_KINDLE = "YOUR_FLURRY_KEY_FULL";
	public static string FLURRY_KEY_HOTEL = "YOUR_FLURRY_KEY_HOTEL";
	static Game () {
		switch (VERSION_TYPE) {
		case VersionType.FULL:
			FLURRY_KEY = FLURRY_KEY_FULL;
			break;
		case VersionType.DEMO:
			FLURRY_KEY = FLURRY_KEY_DEMO;
			break;
		case VersionType.POCKETCHANGE:
			FLURRY_KEY = FLURRY_KEY_POCKETCHANGE;
			break;
		case VersionType.NOOK:
			FLURRY_KEY = FLURRY_KEY_NOOK;
			break;
		case VersionType.KINDLE:
			FLURRY_KEY = FLURRY_KEY_KINDLE;
			break;
		case VersionType.HOTEL:
			FLURRY_KEY = FLURRY_KEY_HOTEL;
			break;
		// This branch is reached only for values outside the six named VersionType members.
		default:
			FLURRY_KEY = string.Empty;
			break;
		}
	}

	public const string POCKETCHANGE_ID = "YOUR_POCKETCHANGE_APP_ID";
	public const int POCKETCHANGE_ON_DEATH = 4;
	public const int POCKETCHANGE_ON_PLAY = 1;
	public const int POCKETCHANGE_ON_SKIP = 16;
	public const float POCKETCHANGE_TIME_W_O_LOSS = 2f;

}
