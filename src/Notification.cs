/*
 * Shows queued text messages one at a time, each played through the object's animation. Notify
 * finds the scene object named "notification" on first use and appends messages to its queue.
 * Update starts the next message only once the previous animation has stopped, and keeps the text
 * pinned near the left edge of the camera view.
 */
using UnityEngine;
using System.Collections.Generic;

public class Notification : MonoBehaviour {
	private class Message {
		public string text;
		public float duration;
		public Message(string t, float d) { text = t; duration = d; }
	}

	private const float BORDER_SPACING = 3f;
	
	private static Notification instance;
	private Transform textTransform;
	private TextMesh textMesh;
	private List<Message> messages = new List<Message>();
	
	public void Start() {
		textTransform = transform.GetChild(1);
		textMesh = textTransform.GetComponent<TextMesh>();
		
		// The animation jumps to its end, so the first Play finishes at once and Update sees it as
		// not playing.
		foreach (AnimationState state in animation)
			state.time = animation.clip.length;
		
		animation.Play();
	}

	public void Update() {
		float widthHalf = Camera.main.orthographicSize * Camera.main.aspect;
		textTransform.position = new Vector3(-widthHalf + Camera.main.transform.position.x + BORDER_SPACING, textTransform.position.y, textTransform.position.z);
		
		if (!animation.isPlaying && messages.Count > 0) {
			textMesh.text = messages[0].text;
			
			foreach (AnimationState state in animation)
				state.speed = 1f / messages[0].duration;
			animation.Play();
			
			messages.RemoveAt(0);
		}
	}
	
	public static void Notify(string text, float duration = 3.5f, bool interrupt = false) {
		if (instance == null) {
			GameObject obj = GameObject.Find("notification");
			if (obj != null) {
				instance = obj.GetComponent<Notification>();
				if (instance == null) { Debug.LogError("Notification component not found"); return; }
			} else {
				Debug.LogError("Notification object not found");
				return;
			}
		}
			
		// An interrupt drops the queued messages and ends the running animation, so the new
		// message shows on the next Update.
		if (interrupt) {
			instance.messages.Clear();
			foreach (AnimationState state in instance.animation)
				state.time = instance.animation.clip.length;
			instance.animation.Play();
		}
		
		instance.messages.Add(new Message(text, duration));
	}
}
