using UnityEngine;

public class ScreenDimController : MonoBehaviour
{
	
	// We will set this at runtime
	float dimDelay;
	bool canDim = true;
	
	// Use this for initialization
	public void Start()
	{
		// Dimming is allowed 60 seconds after start or after the last touch.
		dimDelay = Time.realtimeSinceStartup + Game.DIM_SCREEN_TIME;
	}
	
	public void Dim(bool enable)
	{
		canDim = enable;
		if (!enable)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else
		{
			// The screen may sleep after 60 seconds without input.
			Screen.sleepTimeout = Game.DIM_SCREEN_TIME;	
		}
	}

	
	public void Touch()
	{
		dimDelay = Time.realtimeSinceStartup + Game.DIM_SCREEN_TIME;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	public void Update()	
	{
		// While dimming is allowed and the delay has not passed, the screen is kept awake; after
		// that the 60-second sleep timeout is back.
		if (canDim && Time.realtimeSinceStartup <= dimDelay)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else if (canDim)
		{
			Dim(true);
		}
	}
}
