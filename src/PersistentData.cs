using UnityEngine;

public class PersistentData : MonoBehaviour {

	// count how often the warning has been shown
	public static void IncreaseWarningShownCount()
	{
		PlayerPrefs.SetInt("WarningShownCount", PlayerPrefs.GetInt("WarningShownCount") + 1);
	}	
		
	public static int GetWarningShownCount()
	{
		return PlayerPrefs.GetInt("WarningShownCount");
	}

	public static void SetPlasmaUnlockedPopupShown() {
		PlayerPrefs.SetInt("plasmaUnlockedPopupShown", 1);
	}
	
	public static bool GetPlasmaUlockedPopupShown() {
		if(PlayerPrefs.GetInt("plasmaUnlockedPopupShown") > 0) 
			return true;
		return false;
	}
	
	// time score
	public static void SetTimeScore(string levelName, float time) {
		// Only a lower time replaces a stored best time, so the first time is always stored.
		if(PlayerPrefs.HasKey(levelName)) {
			if(PlayerPrefs.GetFloat(levelName) > time) {
				PlayerPrefs.SetFloat(levelName, time);
			}
		} else {
			PlayerPrefs.SetFloat(levelName, time);
		}
	}
	
	/// <summary>
	/// -1 means no time has been recorded for this level.
	/// </summary>
	public static float GetTimeScore(string levelName) {
		if(PlayerPrefs.HasKey(levelName)) 
			return PlayerPrefs.GetFloat(levelName);
		else 
			return -1;
	}
	
	// time medal
	public static void SetHasTimeMedal(string levelName) {
		PlayerPrefs.SetInt("timeMedal" + levelName, 1);		
	}
	
	public static bool GetHasTimeMedal(string levelName) {
		if(PlayerPrefs.GetInt("timeMedal" + levelName) > 0) 
			return true;
		return false;		
	}	
	
	// jumps medal
	public static void SetHasMinJumpsMedal(string levelName) {
		PlayerPrefs.SetInt("jumpsMedal" + levelName, 1);		
	}
	
	public static bool GetHasJumpsMedal(string levelName) {
		if(PlayerPrefs.GetInt("jumpsMedal" + levelName) > 0) 
			return true;
		return false;		
	}
	
	// rotate medal	
	public static void SetHasMinRotateMedal(string levelName) {
		PlayerPrefs.SetInt("rotateMedal" + levelName, 1);		
	}
	
	public static bool GetHasRotateMedal(string levelName) {
		if(PlayerPrefs.GetInt("rotateMedal" + levelName) > 0) 
			return true;
		return false;		
	}
	
	// unlocking a new world
	public static void UnlockNewWorld(int world) {
		// "levelProgress100" holds the highest unlocked world; it only ever grows here.
		if(PlayerPrefs.GetInt("levelProgress100") < world) {
			PlayerPrefs.SetInt("levelProgress100", world);
			Tracker.LogEvent("Unlock world", "name", "world" + world);
			SetNewlyUnlockedWorld(world);
		}
	}
	
	// keep track of which world was newly unlocked
	public static void SetNewlyUnlockedWorld(int world) {
		PlayerPrefs.SetInt("newlyUnlockedWorld", world);
	}
	
	// keep track of which world was newly unlocked
	public static int GetNewlyUnlockedWorld() {
		return PlayerPrefs.GetInt("newlyUnlockedWorld");
	}
	
	// check if a level has been completed
	public static bool CurrentLevelHasBeenCompleted(string lvl) {
		// A level counts as completed when it has a stored time above 0, so completion and best
		// time share one key.
		if(PlayerPrefs.GetFloat(lvl) > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	// if all regular levels have been completed, unlock the secret world
	public static bool AllRegularLevelsHaveBeenCompleted() {
		bool allRegularLevelsCompleted = true;

        // This checks worlds 0 to 6 with 9 levels each; break only leaves the inner loop, but the
        // flag stays false.
        for (int k = 0; k < Game.NUM_REGULARLY_UNLOCKED_WORLDS; k++)
        {
            for (int j = 0; j < Game.NUM_LEVELS; j++)
            {
                if (!CurrentLevelHasBeenCompleted("level" + k + "_" + j))
                {
                    allRegularLevelsCompleted = false;
                    break;
                }
            }
        }
		
		if(allRegularLevelsCompleted) // unlock the secret world
			UnlockNewWorld(Game.WORLD_UNUNOCTIUM);
		
		return allRegularLevelsCompleted;
	}
	
	
	
	public static bool AllStarsHaveBeenEarnedAndCongratsNotShown() {
		
		// keep track if the congrats message has already been shown before
		// it should only be shown the first time the user collects all stars
		if(PlayerPrefs.GetInt("allStarsEarned") == 1) {
			return false;
		}		
		
		bool allStarsEarned = true;
		string levelName;
		
		// check the regular world levels
		for(int i = 0; i < Game.NUM_WORLDS; i++) {
			for(int j = 0; j < Game.NUM_LEVELS; j++) {
				levelName = "level" + i + "_" + j;
				// make sure that all medals have been earned for each level
				if(!GetHasTimeMedal(levelName) || !GetHasJumpsMedal(levelName) || !GetHasRotateMedal(levelName)) {
					allStarsEarned = false;
					break;
				}
			}	
		}
		
		if(allStarsEarned) {
			PlayerPrefs.SetInt("allStarsEarned", 1);
		}
		
		return allStarsEarned;
	}
	
	public static void SetAllLevelsCompleted() {
		for(int i = 0; i < Game.NUM_WORLDS; i++) {
			for(int j = 0; j < Game.NUM_LEVELS; j++) {
				// Every level gets a completion time of 5.1, which also counts as a best time and
				// advances world progress.
				SetLevelCompleted("level" + i + "_" + j, 5.1f);
			}
		}
		
		UnlockNewWorld(Game.WORLD_UNUNOCTIUM);
		UnlockNewWorld(Game.WORLD_PLASMA);
	}
	
	// count the stars earned in all worlds up to and including the given one
	public static int NumStarsEarnedUpToWorldX(int WorldUpToWhichToCheck) {
		string levelName;
		int stars = 0;
		
		// check the regular world levels
		for(int i = 0; i <= WorldUpToWhichToCheck; i++) {
			for(int j = 0; j < Game.NUM_LEVELS; j++) {
				levelName = "level" + i + "_" + j;
				// count the medals earned for each level
				if(GetHasTimeMedal(levelName))
					stars++;
				if(GetHasJumpsMedal(levelName))
					stars++;
				if(GetHasRotateMedal(levelName))
					stars++;
			}	
		}
		
		return stars;
	}
	
	// check how many missing stars the user has in order to unlock the plasma world
	public static int NumMissingStarsToUnlockPlasmaWorld() {
		int stars = Game.NUM_REWARDS_TO_UNLOCK_WORLD_PLASMA - NumStarsEarnedUpToWorldX(Game.WORLD_UNUNOCTIUM);
		
		if(stars < 0) stars = 0;
		
		return stars;
	}
	
	// debug
	public static void SetAllStarsHaveBeenEarned() {
		string levelName;
		
		// check the regular world levels
		for(int i = 1; i < Game.NUM_WORLDS; i++) {
			for(int j = 0; j < Game.NUM_LEVELS; j++) {
				levelName = "level" + i + "_" + j;
				SetHasTimeMedal(levelName);
				SetHasMinRotateMedal(levelName);
				SetHasMinJumpsMedal(levelName);
			}	
		}
		
		for(int j = 1; j < Game.NUM_LEVELS; j++) {
			levelName = "level0" + "_" + j;
			SetHasTimeMedal(levelName);
			SetHasMinRotateMedal(levelName);
			SetHasMinJumpsMedal(levelName);
		}
	}
	
	// set a level to completed
	// return true if it's the first time this world is complete
	public static bool SetLevelCompleted(string levelName, float time)
	{
		bool firstTimeWorldComplete = false;
		
		// Progress counts only the first completion of each level; replays only update the best
		// time.
		if (!CurrentLevelHasBeenCompleted(levelName)) 
		{
			// how many levels has the user completed in this world
			// level0_5 -> worldNum = 0
			// free0_0 -> worldNum = 1000
			string worldNum;
			// Names are expected to look like "levelW_L", using the single digit at index 5, or to
			// start with "free", which counts toward world 1000.
			if(levelName.Substring (0, 4) == "free") {
				worldNum = "" + Game.DEMO_WORLD;
			} else {
				worldNum = levelName.Substring (5, 1);
			}
			PlayerPrefs.SetInt ("levelProgress" + worldNum , PlayerPrefs.GetInt ("levelProgress" + worldNum) + 1);
		
			// was this world just unlocked?
			if(PlayerPrefs.GetInt ("levelProgress" + worldNum) > 7 && int.Parse (worldNum) < 6
				&& PlayerPrefs.GetInt ("levelProgress100") < int.Parse (worldNum) + 1)
			{	
				// its a new world unlocked!				
				UnlockNewWorld ((int.Parse (worldNum) + 1 ));
				firstTimeWorldComplete = true;
			}
		}
		
		SetTimeScore(levelName, time);
		
		return firstTimeWorldComplete;
	}	
	
	// check if the world is unlocked
	public static bool IsWorldUnlocked(int world) {
		if(PlayerPrefs.GetInt ("levelProgress100") < world)
			return false;
		
		return true;		
	}
	
	public static void SetInitialLevelsCompleted(int world, int initialUnlockedLevels) 
	{
		// This only raises the progress count, so earned progress is never lowered; for example, 3
		// initial levels sets the count to at least 2.
		if (PlayerPrefs.GetInt("levelProgress" + world) < initialUnlockedLevels - 1)
		{
			PlayerPrefs.SetInt("levelProgress" + world, initialUnlockedLevels - 1);
		}
	}
	
	// how many levels have been completed in the given world
	public static int GetLevelCompleted(int currentWorld) 
	{
		return PlayerPrefs.GetInt("levelProgress" + currentWorld);	
	}
	
	// the last selected world is remembered for convenience
	// this is used so that the world scene can remember the world of the last played level
	public static void SetLastSelectedWorld(string world) 
	{
		// Only the last character is used, so the world number must be a single digit.
		int worldNum = int.Parse(world.Substring (world.Length - 1, 1));
		
		PlayerPrefs.SetInt("lastSelectedWorld", worldNum);
		// Changing the world resets the highlighted level to the first one.
		SetLastSelectedLevel(0);
	}
	
	public static string GetLastSelectedWorld() 
	{
		int worldNum = PlayerPrefs.GetInt("lastSelectedWorld");
		
		return "world" + worldNum;
	}
	
	// which level was last appearing in the level select scene
	public static void SetLastSelectedLevel(int lvl) {
		PlayerPrefs.SetInt("lastSelectedLevel", lvl);
	}
	
	// check to see if the current level is the last level the user played
	public static bool IsLastSelectedLevel(int lvl) 
	{
		if(lvl == PlayerPrefs.GetInt("lastSelectedLevel")) {
			return true;
		}
		
		return false;
	}
	
	
	// -------------------
	
	// set a registry integer
	public static void SetInt(string name, int value)
	{
		PlayerPrefs.SetInt(name, value);
	}
	
	// set a registry float
	public static void SetFloat(string name, float value)
	{
		PlayerPrefs.SetFloat(name, value);
	}
	
	// set a registry string
	public static void SetString(string name, string value)
	{
		PlayerPrefs.SetString(name, value);
	}
	
	// query a registry value
	public static float GetInt(string name)
	{
		return PlayerPrefs.GetInt(name);
	}
	
	// query a registry value
	public static float GetFloat(string name)
	{
		return PlayerPrefs.GetFloat(name);
	}
	
	// query a registry value
	public static string GetString(string name)
	{
		return PlayerPrefs.GetString(name);
	}
	
	// reset the game
	public static void ResetGame() {
		PlayerPrefs.DeleteAll();
	}
	
	// tell PersistentData that the game has started
	public static void SetGameHasStarted() {
		if(!PlayerPrefs.HasKey("gameStarted")) {
			PlayerPrefs.SetInt("gameStarted", 1);
		}
	}
}
