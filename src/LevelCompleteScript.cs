/*
 * Runs the level-complete popup. Other scripts first feed it the level number, the statistics and
 * the medal or unlock flags through the setters. Activate then fades the screen and calls
 * ShowPopupAndChildren, which moves the popup in front of the camera and removes the cube and the
 * in-game menu. If any unlock flag is set, it shows a special congratulation screen first.
 * Otherwise it goes straight to ActivatePopupElements, which shows the normal popup and sets the
 * state to active. In the active state, FixedUpdate counts down the staggered delays and reveals
 * each delayed medal and the unlock text with a sound and fireworks.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour {
	/// <summary>
	/// The default value is active, because it is the first member. Start sets inactive, so before
	/// Start runs Activate would do nothing. specialCongratsPopup lasts while the congratulation
	/// screen is up. active is the only state in which FixedUpdate runs the reveal countdowns.
	/// </summary>
	private enum State
	{
		active, 
		inactive,
		specialCongratsPopup
	};
	
	/// <summary>
	/// The world position the popup jumps to when ShowPopupAndChildren runs, placing it in front of
	/// the camera.
	/// </summary>
	private Vector3 finalPosition = new Vector3(-16.97f, 6.7f, -33);
	public Texture originalBackgroundTexture;
	public Texture secretWorldUnlockedTextureBG;
	public Texture allLevelsCompletedTextureBG;
	public Texture allStarsAchievedTextureBG;
	public Texture completeAllLevelsTextureBG;

	public Texture secretWorldUnlockedImage;
	public Texture allLevelsCompletedImage;
	public Texture allStarsAchievedImage;
	public Texture completeAllLevelsImage;
	
	public GameObject congratsMessage;
	
	
	public GameObject congratsHeader;
	public GameObject congratsFooter;
	public GameObject congratsImage;
	
	public GameObject rateButtonPrefab;
	GameObject rateButton;
	
	public GameObject specialButtonToGoToNextScreenPrefab;
	GameObject specialButtonToGoToNextScreen;
	
	
	
	/// <summary>
	/// ShowPopupAndChildren reads these six flags. If any is true, it shows the special screen
	/// instead of the normal popup. When several are set, the first one in the order declared here
	/// picks the texts and textures.
	/// </summary>
	private bool completeAllLevelsToUnlockSecretWorld = false;
	private bool secretWorldUnlocked = false;
	private bool allLevelsCompleted = false;
	private bool allStarsAchieved = false;
	
	private bool unlockPlasmaWorld = false;
	private bool plasmaWorldUnlocked = false;
	
	public	GameObject	textTime;
	public	GameObject	textJumps;
	public	GameObject	textFlips;
	public 	GameObject	textLevelComplete;
	
	
	
	public GameObject	messageTime;
	public GameObject	messageJumps;
	public GameObject	messageFlips;
	public GameObject	textNewWorldUnlocked;
	
	
	public GameObject	medalTime;
	public GameObject	medalJumps;
	public GameObject	medalFlips;
	public GameObject particlesPrefab;
	
	
	/// <summary>
	/// Each flag marks a pending reveal. FixedUpdate clears it when its countdown reaches zero, so
	/// each reveal fires only once per request.
	/// </summary>
	private bool showMedalTimeDelayed = false;
	private bool showMedalJumpsDelayed = false;
	private bool showMedalFlipsDelayed = false;
	private bool showWorldUnlockedDelayed = false;
	/// <summary>
	/// The amount each delayed request adds to delayIncrease, so queued reveals are spaced by this
	/// many countdown units.
	/// </summary>
	private static float delay = 2;
	private float initialTime;
	
	public GameObject[] ButtonsInsidePopup;
	
	/// <summary>
	/// A running total shared by every delayed request, so reveals come one after another. Example:
	/// time medal, then flips medal, then an unlock message gives countdowns 2, 4 and 6. At 0.05
	/// per fixed step, they fire after 40, 80 and 120 steps.
	/// </summary>
	private float delayIncrease = 0;
	private float showTimeMedalDelayedCountDown = 0;
	private float showJumpsMedalDelayedCountDown = 0;
	private float showFlipsMedalDelayedCountDown = 0;
	private float showWorldUnlockedDelayedCountDown = 0;
	private State state;
	
	SoundPlayer	soundPlayer;
	
	/// <summary>
	/// These medals appear at once when ActivatePopupElements runs, with no countdown, sound or
	/// fireworks.
	/// </summary>
	private bool showTimeMedal = false;
	private bool showJumpsMedal = false;
	private bool showFlipsMedal = false;
	
	
	// Use this for initialization
	void Start ()
	{
		// This must be set here, because the enum field starts as active. Without it, Activate
		// would never start the fade.
		state = State.inactive;
		GameObject goSoundPlayer = GameObject.Find("soundManager");
		soundPlayer = goSoundPlayer.GetComponent<SoundPlayer>();
	}
	
	/// <summary>
	/// Builds the title from a translated "Level" and a translated "complete" around the number.
	/// For 3 in English that gives "Level 3 complete".
	/// </summary>
	public void SetLevelCompleteNumber(int levelNum)
	{
		TextMesh theText = textLevelComplete.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("Level") + " " +
			levelNum + " " + Translate.TranslateString("complete");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
	}
	
	/// <summary>
	/// Appends rather than replaces, so any label already in each TextMesh stays in front of the
	/// value. A second call would append the values again.
	/// </summary>
	public void SetStatistics(string time, string jumps, string flips)
	{
		TextMesh theText = textTime.GetComponent<TextMesh>();
		theText.text += time;
		theText = textJumps.GetComponent<TextMesh>();
		theText.text += jumps;
		theText = textFlips.GetComponent<TextMesh>();
		theText.text += flips;
	}
	      
	public void	ShowTimeMedal()
	{
		showTimeMedal = true;
	}
	
	public void	ShowJumpsMedal()
	{
		showJumpsMedal = true;
	}
	
	public void	ShowFlipsMedal()
	{
		showFlipsMedal = true;
	}
			
	/// <summary>
	/// Queues the time medal behind every delayed request made before it. The same pattern holds
	/// for the jumps and flips versions below.
	/// </summary>
	public void ShowTimeMedalDelayed()
	{
		showMedalTimeDelayed = true;
		delayIncrease += delay;
		showTimeMedalDelayedCountDown = delayIncrease;
	}
	
	public void ShowJumpsMedalDelayed()
	{
		showMedalJumpsDelayed = true;
		delayIncrease += delay;
		showJumpsMedalDelayedCountDown = delayIncrease;
	}
	
	public void ShowFlipsMedalDelayed()
	{
		showMedalFlipsDelayed = true;
		delayIncrease += delay;
		showFlipsMedalDelayedCountDown = delayIncrease;
	}
	
	
	/// <summary>
	/// Schedules the reveal of textNewWorldUnlocked with its current text. It sets no special flag,
	/// so the normal popup is shown without a congratulation screen.
	/// </summary>
	public void ShowNewWorldUnlockedMessage()
	{
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
	}
	
	/// <summary>
	/// Like the messages below, this writes into the one shared textNewWorldUnlocked and its single
	/// countdown. A later call of any of them replaces the text and pushes the reveal further back.
	/// It also sets a flag that makes ShowPopupAndChildren show the special screen.
	/// </summary>
	public void ShowSecretWorldUnlockedMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("Secret world unlocked!");
		
		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
		
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		secretWorldUnlocked = true;
	}
	
	public void ShowAllStarsAchievedMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("All stars earned!");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
		
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		allStarsAchieved = true;
	}
	public void ShowAllLevelsCompletedMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("All levels completed!");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
		
		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		allLevelsCompleted = true;
	}
	
	public void ShowCompleteAllLevelsToUnlockSecretWorldMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("Complete all the levels to\nunlock the next world!");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		completeAllLevelsToUnlockSecretWorld = true;
	}
	
	public void ShowUnlockPlasmaWorldMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("Ununoctium completed!");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		unlockPlasmaWorld = true;
	}
	public void ShowPlasmaWorldUnlockedMessage()
	{
		TextMesh theText = textNewWorldUnlocked.GetComponent<TextMesh>();
		theText.text = Translate.TranslateString("Plasma world unlocked!");

		Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

		showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
		plasmaWorldUnlocked = true;
	}
	
	/// <summary>
	/// Leaves the special screen and shows the normal popup. Destroy is called on the four
	/// congratulation objects unconditionally. The instantiated buttons are destroyed only if they
	/// exist, since they are created only on the special path.
	/// </summary>
	public void ActivatePopupElements()
	{
		// remove special popup messages
		Destroy(congratsFooter);
		Destroy(congratsHeader);
		Destroy(congratsImage);
		Destroy(congratsMessage);
		if(specialButtonToGoToNextScreen != null) Destroy(specialButtonToGoToNextScreen);
		if(rateButton != null) Destroy(rateButton);
		
		// show popup bg
		this.renderer.material.mainTexture = originalBackgroundTexture;

		// show buttons
		foreach(GameObject obj in ButtonsInsidePopup)
		{
			// Each popup button needs a renderer, at least one child and a ClickableButton
			// component. The first child is made visible along with the button itself.
			obj.renderer.enabled = true;
			(obj.transform.GetChild(0)).renderer.enabled = true;
			ClickableButton button = obj.GetComponent<ClickableButton>();
			button.Enable();
		}
		
		// show text and statistics
		messageTime.renderer.enabled = true;
		messageJumps.renderer.enabled = true;
		messageFlips.renderer.enabled = true;
		textTime.renderer.enabled = true;
		textJumps.renderer.enabled = true;
		textFlips.renderer.enabled = true;
		textLevelComplete.renderer.enabled = true;
		
		
		// show medals
		if(showTimeMedal) 
			medalTime.renderer.enabled = true;
		if (showJumpsMedal)
			medalJumps.renderer.enabled = true;
		if (showFlipsMedal)
			medalFlips.renderer.enabled = true;
		
		
		// finnaly, change the state
		state = State.active;
	}
	
	// put teh popup in front of the camera, kill inactive objects
	// and activate always objects (texts, buttons and popup background)
	private void ShowPopupAndChildren()
	{
		transform.position = finalPosition;
		
		// The cube and the in-game menu are looked up by object name, so they must be named
		// "iceCube" and "ingameMenu" in the scene.
		GameObject cube = GameObject.Find("iceCube");
		Destroy(cube);
		
		GameObject menu = GameObject.Find("ingameMenu");
		Destroy(menu);
		
		
		// The flags are checked in a fixed priority order. For example, if both allLevelsCompleted
		// and allStarsAchieved are true, the all-levels screen wins.
		if(completeAllLevelsToUnlockSecretWorld || secretWorldUnlocked || allLevelsCompleted || allStarsAchieved 
			|| unlockPlasmaWorld || plasmaWorldUnlocked)
		{
			// While in this state, FixedUpdate does not tick the countdowns, so delayed reveals
			// wait until ActivatePopupElements sets the state to active.
			state = State.specialCongratsPopup;
			
			if(completeAllLevelsToUnlockSecretWorld)
			{
				this.renderer.material.mainTexture = completeAllLevelsTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				theText.text =
					Translate.TranslateString("Complete all levels to unlock\nthe secret world");

				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
				// Each branch places the footer, header and image with its own local positions and
				// image scale, to fit the texts and images of that screen.
				congratsFooter.transform.localPosition = new Vector3(3.18f, 0.3f, 2.6f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("YOU COMPLETED\nRADON");
				congratsHeader.transform.localPosition = new Vector3(3.29f, 0.3f, 0.82f);
				
				congratsImage.renderer.material.mainTexture = completeAllLevelsImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -1.23f);		
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1, 0.2929688f);
			}
			
			else if(secretWorldUnlocked)
			{
				this.renderer.material.mainTexture = secretWorldUnlockedTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("You have unlocked the secret world");

				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

				congratsFooter.transform.localPosition = new Vector3(3.2f, 0.3f, -2.92f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("UNUNOCTIUM");
				congratsHeader.transform.localPosition = new Vector3(2.58f, 0.3f, 1.36f);
				
				congratsImage.renderer.material.mainTexture = secretWorldUnlockedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.47f);		
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1, 0.484375f);
			}
			
			else if(allLevelsCompleted)
			{
				this.renderer.material.mainTexture = allLevelsCompletedTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("Collect all the rewards\nto complete the game");

				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

				congratsFooter.transform.localPosition = new Vector3(2.17f, 0.3f, 2.69f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("ALL LEVELS\nCOMPLETE");
				congratsHeader.transform.localPosition = new Vector3(2.21f, 0.3f, 1.2f);
				
				congratsImage.renderer.material.mainTexture = allLevelsCompletedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.935f);		
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1, 0.2929688f);
			}
			else if(allStarsAchieved)
			{
				this.renderer.material.mainTexture = allStarsAchievedTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("You have earned all the rewards!");

				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

				congratsFooter.transform.localPosition = new Vector3(2.9f, 0.3f, -2.92f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("GAME COMPLETE");
				congratsHeader.transform.localPosition = new Vector3(3.25f, 0.3f, 1.36f);
				
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.72f);		
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1, 0.484375f);
			}
			else if(unlockPlasmaWorld)
			{
				// This branch reuses the background from the complete-all-levels screen and the
				// image from the all-stars screen.
				this.renderer.material.mainTexture = completeAllLevelsTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				// The footer includes the number from
				// PersistentData.NumMissingStarsToUnlockPlasmaWorld between two translated pieces.
				theText.text = Translate.TranslateString("Collect") + " " +
					PersistentData.NumMissingStarsToUnlockPlasmaWorld() +
						" " + Translate.TranslateString("stars to unlock the next\nworld!");

				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());

				congratsFooter.transform.localPosition = new Vector3(3.18f, 0.3f, 2.6f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("YOU COMPLETED\nUNUNOCTIUM");
				congratsHeader.transform.localPosition = new Vector3(3.29f, 0.3f, 0.82f);
				
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -1.23f);		
				congratsImage.transform.localScale = new Vector3(0.3658537f, 1, 0.2929688f);
			}
			else if(plasmaWorldUnlocked)
			{
				// This branch reuses the secret-world background and the all-stars image.
				this.renderer.material.mainTexture = secretWorldUnlockedTextureBG;
				TextMesh theText = congratsFooter.GetComponent<TextMesh>();
				Translate.ChangeFontToJapanese(theText.renderer, theText.GetComponent<TextMesh>());
				theText.text = Translate.TranslateString("You have unlocked the plasma world");
				congratsFooter.transform.localPosition = new Vector3(3.2f, 0.3f, -2.92f);
				
				theText = congratsHeader.GetComponent<TextMesh>();
				theText.text = Translate.TranslateString("PLASMA");
				congratsHeader.transform.localPosition = new Vector3(1.46f, 0.3f, 1.36f);
				
				congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
				congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.47f);		
				congratsImage.transform.localScale = new Vector3(0.6048781f, 1, 0.484375f);
			}
			// The four congratulation objects are enabled after the branch, whichever screen was
			// chosen.
			congratsFooter.renderer.enabled = true;
			congratsHeader.renderer.enabled = true;
			congratsImage.renderer.enabled = true;
			congratsMessage.renderer.enabled = true;
			
			// Six fireworks are parented to congratsMessage, spaced 10 apart along local x from 7
			// to 57.
			GameObject firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(7, -3, -1);
			
			firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(17, -3, -1);
			
			firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(27, -3, -1);
			
			firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(37, -3, -1);
			
			firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(47, -3, -1);
			
			firework = (GameObject) Instantiate(particlesPrefab);
			firework.transform.parent = congratsMessage.transform;
			firework.transform.localPosition = new Vector3(57, -3, -1);
			
			soundPlayer.PlayCongratsPopupSound();
			
			// Both instances are kept in fields so that ActivatePopupElements can destroy them
			// when leaving the special screen.
			specialButtonToGoToNextScreen = (GameObject) Instantiate(specialButtonToGoToNextScreenPrefab);
			specialButtonToGoToNextScreen.transform.parent = this.transform;
			
			rateButton = (GameObject) Instantiate(rateButtonPrefab);
			rateButton.transform.parent = this.transform;
			rateButton.name = "ratePopup";
		}
		else ActivatePopupElements();
	}
	
	/// <summary>
	/// Each pending reveal loses 0.05 per fixed step. Several reveals can run in the same step, and
	/// each one that reaches zero or below fires that step.
	/// </summary>
	void FixedUpdate()
	{
		if(state == State.active)
		{
			if (showMedalTimeDelayed)
			{
				showTimeMedalDelayedCountDown -= 0.05f;
				if (showTimeMedalDelayedCountDown <= 0)
				{
					medalTime.renderer.enabled = true;
					// Each reveal passes its own index to PlayNewStarEarnedSound: 0 for time, 1
					// for jumps, 2 for flips and 3 for the unlock text.
					soundPlayer.PlayNewStarEarnedSound(0);
					showMedalTimeDelayed = false;
					GameObject firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = medalTime.transform;
					// The firework is parented to the medal, one unit above it in local space.
					firework.transform.localPosition = new Vector3(0, 1, 0);
				}
			}
			if (showMedalJumpsDelayed)
			{
				showJumpsMedalDelayedCountDown -= 0.05f;
				if (showJumpsMedalDelayedCountDown <= 0)
				{
					medalJumps.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(1);
					showMedalJumpsDelayed = false;	
					GameObject firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = medalJumps.transform;
					firework.transform.localPosition = new Vector3(0, 1, 0);
				}
			}
			if (showMedalFlipsDelayed)
			{
				showFlipsMedalDelayedCountDown -= 0.05f;
				if (showFlipsMedalDelayedCountDown <= 0)
				{
					medalFlips.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(2);
					showMedalFlipsDelayed = false;
					GameObject firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = medalFlips.transform;
					firework.transform.localPosition = new Vector3(0, 1, 0);
				}
			}
			if (showWorldUnlockedDelayed)
			{
				showWorldUnlockedDelayedCountDown -= 0.05f;
				if (showWorldUnlockedDelayedCountDown <= 0)
				{
					textNewWorldUnlocked.renderer.enabled = true;
					soundPlayer.PlayNewStarEarnedSound(3);
					showWorldUnlockedDelayed = false;
					// Three fireworks are placed under the unlock text at local x 17.5, 7.5 and
					// 27.5.
					GameObject firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = textNewWorldUnlocked.transform;
					firework.transform.localPosition = new Vector3(17.5f, -2, -1);
					
					firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = textNewWorldUnlocked.transform;
					firework.transform.localPosition = new Vector3(7.5f, -2, -1);
					
					firework = (GameObject) Instantiate(particlesPrefab);
					firework.transform.parent = textNewWorldUnlocked.transform;
					firework.transform.localPosition = new Vector3(27.5f, -2, -1);
				}
			}
		}
	}
	
	// activate the objects after finishing rolling the cube (pop the popup)
	public void Activate()
	{
		if(state == State.inactive)
		{
			GameObject root = GameObject.Find("rootScene");
			RootSceneScript rootScript = root.GetComponent<RootSceneScript>();
			FadeController fader = rootScript.GetFadeController();
			fader.FadeInOut(ShowPopupAndChildren);
		}
	}
}
