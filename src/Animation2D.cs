using UnityEngine;

/// <summary>
/// Sprite-sheet animation over the renderer's material: the texture holds columns x rows frames,
/// numbered from 1, left to right and top to bottom.
/// </summary>
public class Animation2D : MonoBehaviour {
	public int columns = 1;
	public int rows = 1;

	private int currentFrame = 1;
	private int firstFrame = 1;
	private int lastFrame = 1;
	private float frameDuration;
	private float frameTimer;
	private int loopsLeft;
	private bool playing;

	protected virtual void Awake() {
		// the texture is sized to one frame
		renderer.material.mainTextureScale = new Vector2(1.0f / columns, 1.0f / rows);
	}

	protected virtual void Start() {
		ShowFrame(currentFrame);
	}

	/// <summary>
	/// Plays firstFrame to lastFrame, starting startOffset frames in; loops -1 plays forever.
	/// </summary>
	public void PlayFromFrame(int startOffset, int first, int last, int framesPerSecond, int loops) {
		firstFrame = first;
		lastFrame = last;
		frameDuration = 1.0f / framesPerSecond;
		frameTimer = 0;
		loopsLeft = loops;
		playing = true;
		ShowFrame(first + startOffset);
	}

	public void UpdateAnimation(float deltaTime) {
		frameTimer += deltaTime;
		while (playing && frameTimer >= frameDuration) {
			frameTimer -= frameDuration;
			if (currentFrame < lastFrame) {
				ShowFrame(currentFrame + 1);
			} else if (loopsLeft == -1 || --loopsLeft > 0) {
				ShowFrame(firstFrame);
			} else {
				// stays on the last frame
				playing = false;
				SendMessage("AnimationDone");
			}
		}
	}

	void ShowFrame(int frame) {
		currentFrame = frame;
		int column = (frame - 1) % columns;
		int row = (frame - 1) / columns;
		// texture offsets count from the bottom, frames from the top
		renderer.material.mainTextureOffset = new Vector2((float)column / columns, 1.0f - (float)(row + 1) / rows);
	}
}
