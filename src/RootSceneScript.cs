using UnityEngine;

public class RootSceneScript : MonoBehaviour
{
	// specify start level in prefab, if not: splash...
	public string startScene="splash";
	private string curLevel;
	private string nextLevel;
	// keep track of initial unlocked levels in a world (needed this to handle unlocked levels when bonus levels are added)
	private int curWorldInitialUnlockedLevels;
	private int worldNum;
	
	// music
	public AudioClip levelSelectMusic;
	public AudioClip[] worldMusic;
	
	// manages the fading in and out
	private FadeController fadeController;
	
	// for debugging
	public GameObject text3D;
	
	// whether the next level is loaded additively
	private bool loadAdditive = true;
	
	
	// Use this for initialization
	void Start ()
	{
		// force portrait orientation on mobile devices
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{ 
			Screen.orientation = ScreenOrientation.Portrait;
			// if no framerate is set it defaults on 30 fps on iOS and 60 fps on android
			Application.targetFrameRate = 60;
		}
		
		Tracker.StartSession();
		
		// -1 marks that no world has just been unlocked this session.
		PersistentData.SetNewlyUnlockedWorld(-1);
		// Always start on world 9
		PersistentData.SetLastSelectedWorld("world9");

		curLevel = startScene;
		// Levels load additively, so this root scene and its controllers stay loaded throughout.
		Application.LoadLevelAdditive(curLevel);
		ChangeMusic(curLevel);
		
		// Setup object to automatic start fading
		GameObject fadeObj = GameObject.Find("fade");
		if(fadeObj != null) {
			fadeController = fadeObj.GetComponent<FadeController>();
			// If there is no "fade" object, fadeController stays null and the fade-based loading
			// will fail.
			fadeController.FadeOut();
		}
	}
	
	// the world that is currently shown
	public void SetCurrentWorldNum(int world) 
	{
		worldNum = world;
	}
	
	public int GetCurrentWorldNum() 
	{
		return worldNum;
	}
	
	// initial unlocked levels is needed in case bonus levels are added to a world
	public void SetCurWorldInitialUnlockedLevels(int unlockedLevels) 
	{
		curWorldInitialUnlockedLevels = unlockedLevels;
	}
	
	// initial unlocked levels is needed in case bonus levels are added to a world
	public int GetCurWorldInitialUnlockedLevels() 
	{
		return curWorldInitialUnlockedLevels;
	}
	
	public string GetLevelName()
	{
		return curLevel;
	}
	
	// "levelW_L" levels play the music of world W, every other scene the level select music
	public void ChangeMusic(string level) {
		AudioClip music = levelSelectMusic;
		if (level.Length == 8 && level.Substring(0, 5) == "level") {
			music = worldMusic[int.Parse(level.Substring(5, 1))];
		}
		// a clip that is already playing goes on undisturbed
		if (audio.clip != music || !audio.isPlaying) {
			audio.clip = music;
			audio.Play();
		}
	}
	
	public void RestartLevel()
	{
		ChangeMusic (curLevel);
		LoadNewLevel(curLevel, true);
	}
	
	public void LoadNewLevelWithoutFade(string newLevel)
	{
		// In case level was restarted...
		if (PauseGameController.IsGamePaused())
		{
			PauseGameController.UnPauseGame();
		}
		
		// Delete the current level
		GameObject currentLevel = GameObject.Find(curLevel);
		if (currentLevel != null)
		{
			Destroy(currentLevel);
		}
			
		curLevel = newLevel;
		Application.LoadLevelAdditive(newLevel);
		ChangeMusic(newLevel);
	}
	
	public void LoadNewLevel(string newLevel, bool lAdditive)
	{
		// In case level was restarted...
		if (PauseGameController.IsGamePaused())
		{
			PauseGameController.UnPauseGame();
		}
		
		// Fade out, if faded out, it loads the new level
		fadeController.FadeInOut(new FadeController.FadedOut(LoadNewLevelDelayed));
		// These fields are set after starting the fade and are read only by the callback, so they
		// must be set before the fade completes.
		loadAdditive = lAdditive;
		
		// Remember level when fading ended
		nextLevel = newLevel;
	}
	
	
	public void LoadNewLevelDelayed() {
		if(loadAdditive) {
		
			// Delete the current level
			GameObject currentLevel = GameObject.Find(curLevel);
			if (currentLevel != null)
			{
				Destroy(currentLevel);
			}
	
			curLevel = nextLevel;
			Application.LoadLevelAdditive(nextLevel);
			ChangeMusic(nextLevel);
		} else {
			// A non-additive load replaces this root scene too, so curLevel is left unchanged.
			Application.LoadLevel(nextLevel);
		}
	}
	
	public FadeController GetFadeController()
	{
		return fadeController;
	}
	
	public bool IsFading()
	{
		return fadeController.IsFading();
	}
	
	public void OnApplicationPause(bool paused)
	{
		// The tracking session is ended when the app goes to the background and started again on
		// resume.
		if(paused)
		{
			Tracker.EndSession();
		}
		else
		{
			Tracker.StartSession();
		}
	}
	
	public void OnApplicationQuit()
	{
		Tracker.EndSession();
	}
	
	
}
