/*
 * Fades this object's material alpha with a small state machine run from FixedUpdate. FadeInOut
 * eases from transparent to opaque, runs the callback at full opacity and then eases back out,
 * while FadeOut only eases out. FadeManually and EndFademanually let a caller set alpha directly.
 * While the overlay is visible the first child is kept at unit scale; it is scaled to zero once
 * alpha drops below colliderDisablePercentage or the fade ends, and colliderDisabled stops it from
 * being rescaled on every tick.
 */
using UnityEngine;

public class FadeController : MonoBehaviour {
	public delegate void FadedOut();

	private enum State {
		fadingIn,
		fadingOut,
		idle,
		manualFading
	}

	private State state = State.idle;
	private FadedOut fadedOutCallback;
	private Color curColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	private Vector3 origColSize;
	private float fadeProgress;
	private float colliderDisablePercentage = 0.5f;
	private bool colliderDisabled = true;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The result is not clamped, so inputs outside min..max give values outside 0..1; for example,
	/// fadeProgress 0 gives about 0.0003, which the threshold checks tolerate.
	/// </summary>
	float smoothstep(float min, float max, float input) {
		float t = (input - min) / (max - min);
		return t * t * (3.0f - 2.0f * t);
	}

	void FixedUpdate () {
		if (state == State.fadingIn) {
			// Alpha is eased from fadeProgress, which steps 0.025 per fixed tick, so a full fade
			// in takes about 40 ticks.
			curColor.a = smoothstep(0.01f, 1.0f, fadeProgress);
			fadeProgress += 0.025f;
			if (curColor.a >= 1.0f) {
				curColor.a = 1.0f;
				// The fade reverses here, and fadeProgress keeps its current value, so the
				// fade-out eases back down from where the fade-in stopped.
				state = State.fadingOut;
				if (fadedOutCallback != null) {
					// The callback runs while the overlay is fully opaque, before any of it has
					// faded away.
					fadedOutCallback();
				}
			}
			renderer.material.color = curColor;
		} else if (state == State.fadingOut) {
			curColor.a = smoothstep(0.01f, 1.0f, fadeProgress);
			fadeProgress -= 0.025f;
			// Alpha falls below 0.5 once fadeProgress drops under about 0.505, which is roughly
			// halfway through the fade-out.
			if (!colliderDisabled && curColor.a < colliderDisablePercentage) {
				transform.GetChild(0).localScale = new Vector3(0f, 0f, 0f);
				colliderDisabled = true;
			}
			// Alpha reaches 0.01 when fadeProgress is near 0.068, so the fade-out ends a few ticks
			// before progress reaches zero.
			if (curColor.a <= 0.01f) {
				curColor.a = 0.0f;
				state = State.idle;
				renderer.enabled = false;
				gameObject.active = false;
			}
			renderer.material.color = curColor;
		}
	}

	public void FadeInOut(FadedOut callbackFaded) {
		fadedOutCallback = callbackFaded;
		transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
		colliderDisabled = false;
		state = State.fadingIn;
		fadeProgress = 0f;
		curColor.a = 0f;
		renderer.material.color = curColor;
		renderer.enabled = true;
		gameObject.active = true;
	}

	public void FadeOut() {
		transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
		colliderDisabled = false;
		state = State.fadingOut;
		fadeProgress = 1.0f;
		curColor.a = 1.0f;
		renderer.material.color = curColor;
	}

	public void FadeManually(float fadeAmount) {
		// Manual fading only starts from idle, so a call made during an automatic fade is ignored.
		if (state == State.idle) {
			state = State.manualFading;
			renderer.enabled = true;
			gameObject.active = true;
			transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
			colliderDisabled = false;
		}
		if (state == State.manualFading) {
			curColor.a = fadeAmount;
			renderer.material.color = curColor;
		}
	}

	/// <summary>
	/// Returns to idle from any state, including an automatic fade that is still running.
	/// </summary>
	public void EndFademanually() {
		curColor.a = 0f;
		renderer.enabled = false;
		gameObject.active = false;
		state = State.idle;
		transform.GetChild(0).localScale = new Vector3(0f, 0f, 0f);
		colliderDisabled = true;
	}

	public bool IsFading() {
		return (state != State.idle);
	}
}
