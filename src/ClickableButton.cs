using UnityEngine;

/// <summary>
/// Menu and popup button; a click sends message to target while the button is enabled.
/// </summary>
public class ClickableButton : ClickableObject {
	public GameObject target;
	public string message;

	private bool buttonEnabled = true;

	public void Enable() {
		buttonEnabled = true;
	}

	public void Disable() {
		buttonEnabled = false;
	}

	public override void Select() {
		// Disabled buttons ignore clicks entirely, with no sound or feedback.
		if (buttonEnabled) {
			GameObject soundManagerObj = GameObject.Find("soundManager");
			SoundPlayer soundPlayer = soundManagerObj.GetComponent<SoundPlayer>();
			soundPlayer.PlayButtonClickSound();

			Tracker.Click(this.name);

			target.SendMessage(message);
		}
	}
}
