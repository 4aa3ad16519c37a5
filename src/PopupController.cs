using UnityEngine;

public class PopupController : MonoBehaviour {
	/// <summary>
	/// Type of the AfterFadeIn and AfterFadeOut hooks, which run when a fade finishes.
	/// </summary>
	public delegate void SimpleCallBack();
	
	private enum State{
		fadingIn,
		fadingOut,
		visible,
		hidden
	}
	
	/// <summary>
	/// When true, showing the popup pauses the game and hiding it resumes the game.
	/// </summary>
	public bool PauseGame = true;
	private float currentVisibility;
	private Color curColor;
	/// <summary>
	/// Amount added to or taken from the visibility each frame. At 0.25, a full fade takes about
	/// five frames.
	/// </summary>
	public float fadeSpeed = 0.25f;  
	private State state = State.hidden;
	private FadeController fadeController;
	private RootSceneScript rootScript;
	public SimpleCallBack AfterFadeIn;
	public SimpleCallBack AfterFadeOut;
	
	private static float minFadingTransparency = 0.0f;
	
	// Use this for initialization
	void Awake(){

		// The material colour is cached so that fades change only its alpha.
		curColor = renderer.material.color;
		renderer.enabled = false;
		
		//Hide buttons childs of Popup!
		gameObject.SetActiveRecursively(false);
		// Every child is deactivated first, then the popup itself is reactivated so that Update
		// keeps running.
		gameObject.active = true;
		
		GameObject rootScene = GameObject.Find("rootScene");
		rootScript = rootScene.GetComponent<RootSceneScript>();
		
		fadeController = rootScript.GetFadeController();
	}
	
	/// <summary>
	/// Smoothstep between min and max. For example, an input of 0.5 gives x ≈ 0.495, and the result
	/// is ≈ 0.245 × 2.01 ≈ 0.49.
	/// </summary>
	private float fadeFunction(float min, float max, float input){
		float x = Mathf.Clamp01((input - min) / (max - min));
		return (x * x * (3 - 2 * x));
	}
	
	// Update is called once per frame
	void Update () {
		if(state == State.fadingIn){
			// Alpha comes from the visibility before it is increased. Visibility goes 0, 0.25,
			// 0.5, 0.75, 1.0, and alpha reaches 1 on the fifth frame.
			curColor.a = fadeFunction(0.01f, 1.0f, currentVisibility);			
			currentVisibility += fadeSpeed;
			
			if(curColor.a >= 1) {
				curColor.a = 1;
				state = State.visible;
				// Child buttons become active only when the popup is fully visible, so they cannot
				// be used during the fade.
				gameObject.SetActiveRecursively(true);
				if(AfterFadeIn != null) AfterFadeIn(); 
			}
				
			renderer.material.color = curColor;
			fadeController.FadeManually(curColor.a - minFadingTransparency);
		}
		else if (state==State.fadingOut){
			curColor.a = fadeFunction(0.01f, 1.0f, currentVisibility);
			currentVisibility -= fadeSpeed;
			
			Debug.Log(curColor.a + "   " + currentVisibility);
			
			// The fade-out ends on visibility, not alpha. Visibility goes 1 → 0.75 → 0.5 → 0.25 →
			// 0, and alpha is then forced to 0.
			if(currentVisibility <= 0){
				curColor.a = 0;
				state = State.hidden;
				renderer.enabled = false; 
				
				if(PauseGame)
					PauseGameController.UnPauseGame();
				
				if(AfterFadeOut != null) AfterFadeOut(); 
			}
			
			renderer.material.color = curColor;
			fadeController.FadeManually(curColor.a - minFadingTransparency);
		}
		
		// Escape stands for the Android back button, and it is also checked in the Windows editor.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor){
			if(state != State.hidden && Input.GetKeyDown(KeyCode.Escape)){
				OnAndroidBackButton();
			}
		}		
	}
	
	public virtual void OnAndroidBackButton(){
		HideAndDestroy();
	}
	
	public void HideAndDestroy(){
		Hide();
		// Hide runs first, so the manual fade ends and the game resumes before the object goes
		// away.
		Destroy(gameObject);
	}
	
	public void Show(){
		// Any manual fade still running is ended before the popup appears at full opacity.
		fadeController.EndFademanually();
		
		state = State.visible;
		renderer.enabled = true;
		currentVisibility = 1;
		curColor.a = 1;
		fadeController.FadeManually(1);
		gameObject.SetActiveRecursively(true);
		
		if(PauseGame)
			PauseGameController.PauseGame();
	}
	
	public void Hide(){
		fadeController.EndFademanually();
		
		state = State.hidden;
		currentVisibility = 0;
		curColor.a = 0;
		
		//Hide buttons childs
		gameObject.SetActiveRecursively(false);
		gameObject.active = true; //Keep this one active, so update gets called..
		
		renderer.enabled = false;
		
		if(PauseGame)
			PauseGameController.UnPauseGame();
	}
	
	public void FadeIn(){
		// A fade-in starts only from hidden, and a fade-out only from visible, so a fade already
		// running cannot be reversed.
		if(state == State.hidden){
			
			//Reset
			state = State.fadingIn;
			currentVisibility = 0;
			curColor.a = 0;
			renderer.material.color = curColor;
			
			renderer.enabled = true;
			fadeController.FadeManually(curColor.a - minFadingTransparency);	
			
			if(PauseGame)
				PauseGameController.PauseGame();
		}
	}
	
	public void FadeOut(){
		if(state == State.visible){
			state = State.fadingOut;
			
			//Reset
			currentVisibility = 1;
			curColor.a = 1;
			renderer.material.color = curColor;
			
			//Hide buttons childs
			gameObject.SetActiveRecursively(false);
			gameObject.active = true; //Keep this one active, so update gets called..
			
			fadeController.FadeManually(curColor.a - minFadingTransparency);
		}
	}
}
