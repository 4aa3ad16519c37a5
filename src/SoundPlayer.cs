using UnityEngine;

/// <summary>
/// Sits on "soundManager" and plays each game sound once through the object's AudioSource.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	public AudioClip newPickupSound;
	public AudioClip pickupSoundLevelComplete;
	public AudioClip heroDieSound;
	public AudioClip buttonClickSound;
	public AudioClip congratsPopupSound;
	// one sound per reveal: 0 time, 1 jumps, 2 turns, 3 message
	public AudioClip[] newStarEarnedSounds;

	public void PlayNewPickupSound() {
		audio.PlayOneShot(newPickupSound);
	}

	public void PlayPickupSoundLevelComplete() {
		audio.PlayOneShot(pickupSoundLevelComplete);
	}

	public void PlayHeroDieSound() {
		audio.PlayOneShot(heroDieSound);
	}

	public void PlayButtonClickSound() {
		audio.PlayOneShot(buttonClickSound);
	}

	public void PlayCongratsPopupSound() {
		audio.PlayOneShot(congratsPopupSound);
	}

	public void PlayNewStarEarnedSound(int star) {
		audio.PlayOneShot(newStarEarnedSounds[star]);
	}
}
