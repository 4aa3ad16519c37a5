using UnityEngine;

/// <summary>
/// Camera.main is what the methods use, so the Camera this requires is assumed to be the main
/// camera.
/// </summary>
[RequireComponent (typeof (Camera))]
public class InputController : MonoBehaviour
{
	private const float MOUSE_SENSITIVITY_DIVIDER = 25;
	private const float SCROLL_SENSITIVITY_DIVIDER = 0.5f;
	private const float CAMERA_ORTHOGRAPHIC_SIZE = 27;
	private const float CAMERA_ZOOM_SPEED = 0.005f;
	private const float CAMERA_MOVE_SPEED = 0.035f;
	
	/// <summary>
	/// Clicks are only detected on colliders within this distance of the camera.
	/// </summary>
	private const float RayLength = 1000; // in units
	
	private Vector2 downPos = new Vector2(); // where is the camera aiming
	private Vector3 origPos = new Vector3(); // original camera position
	private float origSize; // original zoom
	
	private SphereController	sphereController;
	private RootSceneScript		rootScript;
	/// <summary>
	/// Steering angle in radians, kept in [-PI, PI). PI means the camera's resting roll of 0
	/// degrees, since the rotation adds 180 to it.
	/// </summary>
	private float 	mouseAngle = Mathf.PI;
	
	public GameObject buyTokensPrefab;
	
    // Use this for initialization
    void Start ()
	{
		// Start throws if "rootScene" is missing, and later Update calls would use a null
		// rootScript.
		GameObject root = GameObject.Find("rootScene");
		rootScript = root.GetComponent<RootSceneScript>();
		origPos = Camera.main.transform.position;
		origSize = Camera.main.orthographicSize;
		Time.timeScale = 1;
	}
	
	public void RegisterCube(SphereController sc)
	{
		sphereController = sc;
	}
	
    // Update is called once per frame
    void Update ()
	{
		// chech if it is a desktop or a mobile environment
		if(Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsEditor || 
			Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// No cube is registered yet, so the scroll wheel turns the intro view and the cursor
			// stays visible for clicking.
			if (sphereController == null)
			{
				Screen.showCursor = true;
				mouseAngle -= Input.GetAxis("Mouse ScrollWheel") / SCROLL_SENSITIVITY_DIVIDER;
				// Wrap back into [-PI, PI). A single step is enough while one frame's delta is
				// smaller than 2*PI.
				if (mouseAngle >= Mathf.PI) mouseAngle -= Mathf.PI * 2;
				if (mouseAngle < -Mathf.PI) mouseAngle += Mathf.PI * 2;
			}
			else
			{
				Screen.showCursor = false;
				// Positive mouse X turns one way. The intro scroll wheel subtracts, so the two
				// inputs turn opposite ways for the same sign.
				mouseAngle += Input.GetAxis("Mouse X") / MOUSE_SENSITIVITY_DIVIDER;
				if (mouseAngle >= Mathf.PI) mouseAngle -= Mathf.PI * 2;
				if (mouseAngle < -Mathf.PI) mouseAngle += Mathf.PI * 2;
			}
			// Convert radians to degrees and add 180. For example, mouseAngle PI gives 360, which
			// is the same as 0 roll.
			Camera.main.transform.rotation = Quaternion.Euler(0,0,mouseAngle * 180 / Mathf.PI + 180);
			
			// check for new click
			if (Input.GetMouseButtonDown(0))
			{
				Camera.main.GetComponent<ScreenDimController>().Touch();
				// clicked at an object with a Clickable script on it
				downPos = Input.mousePosition;
				// A click that hits a ClickableObject is used up by the button. Only a miss while
				// unpaused jumps or throws.
				if (!Click (downPos) && !PauseGameController.IsGamePaused())
				{
					if (sphereController != null)
					{ // if game not paused and we are inside the game, do jump
						sphereController.Jump();
					}
					else
					{//it is the level intro screen. lets throw a cube!
						// The intro screen throws the cube at the clicked world point, logs the
						// level start and undims the screen. This only happens if the generator
						// exists.
						GameObject iceCubeGenerator = GameObject.Find("iceCubeGenerator");
						if (iceCubeGenerator != null)
						{
							iceCubeGenerator.GetComponent<IceCubeGenerator>().GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
							Tracker.LogEvent("Level start","name",rootScript.GetLevelName());
							Camera.main.GetComponent<ScreenDimController>().Dim(false);
						}
					}
				}
			}
		}
		else // it is a mobile platform
		{
			foreach (Touch theTouch in Input.touches)
			{ 
				// Every active touch, moving ones included, counts as activity for the dimmer.
				// Only Began touches act.
				Camera.main.GetComponent<ScreenDimController>().Touch();
				if (theTouch.phase == TouchPhase.Began)
				{
					downPos = theTouch.position;
					// clicked at an object with a Clickable script on it
					if (!Click (downPos) && !PauseGameController.IsGamePaused())
					{
						if (sphereController != null)
						{ // if game not paused and we are inside the game, do jump
							sphereController.Jump();
						}
						else
						{//it is the level intro screen. lets throw a cube!
							GameObject iceCubeGenerator = GameObject.Find("iceCubeGenerator");
							if (iceCubeGenerator != null)
							{
								iceCubeGenerator.GetComponent<IceCubeGenerator>().GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
								Tracker.LogEvent("Level start","name",rootScript.GetLevelName());
								Camera.main.GetComponent<ScreenDimController>().Dim(false);
							}
						}
					}
				}
			}
		}

		// handle quit event for android
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.WindowsEditor	)
		{
			// While a fade is running, Escape is ignored. Quitting is only allowed from the main
			// menu.
			if (Input.GetKeyDown(KeyCode.Escape) && !rootScript.IsFading())
			{
				string levelName = rootScript.GetLevelName();
				if (levelName == "mainMenu")
				{
					Application.Quit();
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		// chech if it is a desktop or a mobile environment
		if(Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// With no cube, the camera snaps back to where it started. The angle and cursor lock
			// reset only once, on the first step after the zoom differs.
			if (sphereController == null)
			{
				Camera.main.transform.position = origPos;
				if(Camera.main.orthographicSize != origSize)
				{
					Camera.main.orthographicSize = origSize;
					mouseAngle = Mathf.PI;
					Screen.lockCursor = false;
				} // if we just transitioned, set the original size
			}
			else
			{
				Screen.lockCursor = true;
				// Throws if no "iceCube" object exists while a cube is registered.
				GameObject iceCube = GameObject.Find("iceCube");
				// The camera keeps 0.965 of its position and adds 0.035 of the cube's position
				// each physics step. The weights sum to 1, so it settles on the cube, closing 3.5%
				// of the gap per step. Z is taken from the camera itself, so depth never changes.
				Camera.main.transform.position = Camera.main.transform.position * 0.965f + new Vector3(iceCube.transform.position.x,
					iceCube.transform.position.y,Camera.main.transform.position.z) * CAMERA_MOVE_SPEED;
			}
		}
	}
	
	// Click, it has to be position at a collider
	// need to know what is being clicked so we need a Clickable component
	bool Click (Vector2 position)
	{
		Ray ray = Camera.main.ScreenPointToRay(position); // Ray from camera to the position
		RaycastHit hit;
		bool found = false;
		// Only the nearest collider is tested. A non-clickable object in front will block a button
		// behind it.
		if (Physics.Raycast(ray, out hit, RayLength))
		{
			GameObject obj = hit.collider.gameObject;
			if (obj != null)
			{
				// looking for a Clickable component
				ClickableObject c = obj.GetComponent<ClickableObject>();
				if (c != null)
				{
					// success, object is clickable
					c.Select(); // this will mark the object as selected
					found = true;
				}
			}
		}
		return found;
	}
	
	/// <summary>
	/// Returns a tilt angle in radians from Atan2, in [-PI, PI]. iOS and Android read different
	/// accelerometer axes and signs. Every other platform returns the mouse or scroll angle.
	/// </summary>
	public float GetPhoneAngle()
	{
		// check if in iOS
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Mathf.Atan2(-Input.acceleration.x, Input.acceleration.y);
		}
		// check if we are in android instead
		else if(Application.platform == RuntimePlatform.Android)
		{
			return Mathf.Atan2(Input.acceleration.y, Input.acceleration.x);
		}
		// if the game is not running on a mobile environment, run with the mouse angle variable
		return mouseAngle;
	}
}
