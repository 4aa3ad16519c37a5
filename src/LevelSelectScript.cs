/*
 * Sets up one level button in the level select scene, and loads that level when it is clicked.
 * Start reads the level number from the object's name and shows it one-based. It compares that
 * number with the stored progress for the current world to choose the locked, unlocked or
 * completed look, and to show any earned medals. Select works only on buttons that Start unlocked.
 * It moves the highlight to this button, loads the level through the root scene, plays the click
 * sound and stores the level as the last one selected.
 */
using UnityEngine;

public class LevelSelectScript : ClickableObject {
	public Texture levelLocked;
	public Texture levelUnlocked;
	public Texture levelCompleted;
	public GameObject levelNumber;
	public Material textLocked;
	private bool unlocked = false;

	/// <summary>
	/// A six-character name gives its last two characters as the number (for example, an ending of
	/// "12" gives 12). Any other length uses only the last character. A name that does not end in
	/// digits makes int.Parse throw.
	/// </summary>
	private int GetLevelNumber() {
		int levelNr;
		
		if (name.Length == 6) {
			levelNr = int.Parse(name.Substring (name.Length - 2, 2));
		} else {
			levelNr = int.Parse(name.Substring (name.Length - 1, 1));
		}	
		return levelNr;
	}
	
	void Start()
	{
		int levelNr = GetLevelNumber();
		GameObject rootScene = GameObject.Find ("rootScene");
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		
		TextMesh text = levelNumber.GetComponent<TextMesh> ();
		text.text =  "" + (levelNr + 1);
		
		// Levels 0 up to the stored completed count are open. With 3 completed, levels 0 to 3 are
		// unlocked, so level 3 is the next unplayed one.
		if (levelNr <= PersistentData.GetLevelCompleted(rootSceneScript.GetCurrentWorldNum())) {
			if (PersistentData.IsLastSelectedLevel(levelNr)) {
				// The first child is taken to be the highlight object, and Select relies on the
				// same layout.
				Transform hiliteObject = transform.GetChild(0);
 				hiliteObject.renderer.enabled = true;
				hiliteObject.animation.Play();
			}
			
			unlocked = true;
		
			// The object's own name is the PlayerPrefs key for its best time and its medals.
			if (PersistentData.CurrentLevelHasBeenCompleted(name)) 
			{	
				if(PersistentData.GetHasJumpsMedal(name)) {
					Transform medal = transform.Find("medal2_jumps");
					medal.renderer.enabled = true;		
				}
				
				if(PersistentData.GetHasRotateMedal(name)) {
					Transform medal = transform.Find("medal3_rotations");
					medal.renderer.enabled = true;
				}
				
				if(PersistentData.GetHasTimeMedal(name)) {
					Transform medal = transform.Find("medal1_speed");
					medal.renderer.enabled = true;
				}
				
				renderer.material.mainTexture = levelCompleted;
			}
			else
			{
				renderer.material.mainTexture = levelUnlocked;
			}
		}
		else
		{
				// Locked level texture
				renderer.material.mainTexture = levelLocked;
				
				MeshRenderer meshRend = levelNumber.GetComponent<MeshRenderer>();
				meshRend.material = textLocked;
		}
	}
	
	public override void Select()
	{
		if (unlocked)
		{
			GameObject rootScene = GameObject.Find ("rootScene");
			if(rootScene != null)
			{
				RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
				if(rootSceneScript != null)
				{
					// Every highlight tagged "hilite" is switched off first, so only this button's
					// highlight stays visible.
					GameObject[] hiliteObjects = GameObject.FindGameObjectsWithTag("hilite");
					foreach(GameObject hiliteObject in hiliteObjects) {
						hiliteObject.renderer.enabled = false;
						hiliteObject.animation.Stop ();
					}
					
					Transform hilite = transform.GetChild(0);
					hilite.renderer.enabled = true;
					hilite.animation.Play();
					
					rootSceneScript.LoadNewLevel(gameObject.name, true);
					
					GameObject soundManager = GameObject.Find ("soundManager");
					SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
					if (soundPlayer == null)
					{
						Debug.LogError("No sound manager found...");
					}
					soundPlayer.PlayButtonClickSound();
					
					// Start uses this stored number to highlight the button again on the next
					// visit.
					PersistentData.SetLastSelectedLevel(GetLevelNumber());
				}
				else
				{
					Debug.LogError("RootSceneScript not found!");
				}
			}
			else
			{
				Debug.LogError("rootScene not found!");
			}			
		}
	}
		
}
