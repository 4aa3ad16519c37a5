using UnityEngine;

/// <summary>
/// The ice cube: gravity follows the steering angle, and jumps and turns are counted for the
/// medals.
/// </summary>
public class SphereController : MonoBehaviour {
	private const float JUMP_SPEED = 15f;
	private const float QUARTER_TURN = Mathf.PI / 2;

	private InputController inputController;
	private int jumpCount;
	private int rotationCount;
	private int quarter;
	private bool isDeath;

	// Use this for initialization
	void Start () {
		inputController = Camera.main.GetComponent<InputController>();
		quarter = GetQuarter(inputController.GetPhoneAngle());
		// Portal's still copy stays put: the thrown cube keeps the controls and the timer.
		if (rigidbody.isKinematic) {
			return;
		}
		inputController.RegisterCube(this);

		GameObject engineObj = GameObject.Find("gameEngine");
		engineObj.GetComponent<GameEngine>().StartTimer(this);
	}

	/// <summary>
	/// The nearest quarter turn of the angle, 0 to 3, so both ends of [-PI, PI) give the same one.
	/// </summary>
	int GetQuarter(float angle) {
		return ((Mathf.RoundToInt(angle / QUARTER_TURN) % 4) + 4) % 4;
	}

	void FixedUpdate () {
		if (!isDeath) {
			float angle = inputController.GetPhoneAngle();
			// Down on the screen, as InputController rolls the camera for this angle.
			Physics.gravity = Quaternion.Euler(0, 0, angle * 180 / Mathf.PI + 180) * Vector3.down * Physics.gravity.magnitude;

			int newQuarter = GetQuarter(angle);
			if (newQuarter != quarter) {
				quarter = newQuarter;
				++rotationCount;
			}
		}
	}

	/// <summary>
	/// Pushes the cube away from the bottom of the screen.
	/// </summary>
	public void Jump() {
		if (!isDeath) {
			rigidbody.velocity = rigidbody.velocity - Physics.gravity.normalized * JUMP_SPEED;
			++jumpCount;
		}
	}

	public int GetJumpCount() {
		return jumpCount;
	}

	public int GetRotationCount() {
		return rotationCount;
	}

	public bool IsDeath() {
		return isDeath;
	}

	public void SetIsDeath() {
		isDeath = true;
	}
}
