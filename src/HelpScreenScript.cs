/*
 * Pages through the screens array with previous and next buttons. Each move deactivates the
 * hierarchy of the screen being left and activates the next one, and the button at either end of
 * the array is hidden. Buttons are hidden by turning off their renderers and making their collider
 * a trigger, so their objects stay active.
 */
using UnityEngine;

public class HelpScreenScript : MonoBehaviour {
	public GameObject buttonNextScreen;
	public GameObject buttonPrevScreen;
	public Transform[] screens;
	
	private int currentScreen = 0;

	// Use this for initialization
	void Start () {
		DisableButton(buttonPrevScreen);
		if (screens.GetLength(0) <= 1) {
			DisableButton(buttonNextScreen);
		}
		if (screens.GetLength(0) > 0) {
			Activate(screens[0]);
		}
	}

	void EnableButton(GameObject button) {
		button.renderer.enabled = true;
		// GetComponentInChildren<Transform> returns the button's own transform, and iterating over
		// a Transform visits its direct children.
		foreach(Transform child in button.GetComponentInChildren<Transform>()) {
			child.renderer.enabled = true;
		}
		button.collider.isTrigger = false;
	}

	void DisableButton(GameObject button) {
		button.renderer.enabled = false;
		foreach(Transform child in button.GetComponentInChildren<Transform>()) {
			child.renderer.enabled = false;
		}
		button.collider.isTrigger = true;
	}

	/// <summary>
	/// Sets the parent active before its children; Deactivate works the other way round,
	/// deactivating children first.
	/// </summary>
	void Activate(Transform obj) {
		obj.gameObject.active = true;
		foreach(Transform child in obj.GetComponentInChildren<Transform>()) {
			Activate(child);
		}
	}
	void Deactivate(Transform obj) {
		foreach(Transform child in obj.GetComponentInChildren<Transform>()) {
			Deactivate(child);
		}
		obj.gameObject.active = false;
	}

	public void GotoNextScreen() {
		// With three screens, Next moves from 0 to 1 and shows Prev, then from 1 to 2 and hides
		// Next.
		if (currentScreen < screens.GetLength(0)-1) {
			++currentScreen;
			EnableButton(buttonPrevScreen);
			Deactivate(screens[currentScreen-1]);
			Activate(screens[currentScreen]);
			if (currentScreen == screens.GetLength(0)-1) {
				DisableButton(buttonNextScreen);
			}
		}
	}
	public void GotoPrevScreen() {
		if (currentScreen > 0) {
			--currentScreen;
			EnableButton(buttonNextScreen);
			Deactivate(screens[currentScreen+1]);
			Activate(screens[currentScreen]);
			if (currentScreen == 0) {
				DisableButton(buttonPrevScreen);
			}
		}
	}
}
