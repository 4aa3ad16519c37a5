using System;
using UnityEngine;

public class PickupAnimation : Animation2D
{
	public enum AnimationType
	{
		IDLE,
		
		ANIMATING
	};
	
	protected int startFrame;
	
	public int idleStartFrame = 1;
	public int idleEndFrame  = 1;
	public int idleSpeed = 14;

	public int animStartFrame = 1;
	public int animEndFrame = 6;	
	public int animSpeed = 14;
	
	private AnimationType state = AnimationType.ANIMATING;
	
	protected override void Awake()
	{
		base.Awake();

	}
	
	// Use this for initialization
	protected override void Start()
	{
		// start on a random idle frame to create variation
		startFrame = (int)(UnityEngine.Random.value * 3.99f);
		
		SetAnimation(state);
		base.Start();
	}

	// Update is called once per frame
	void Update()
	{
		UpdateAnimation(Time.deltaTime);	
	}
	
	public void SetAnimation(AnimationType type)
	{
		state = type;
		
		switch (state)
		{
            // IDLE leaves the current frame and renderer as they are, so the animation stays on
            // its last state.
            case AnimationType.IDLE: 
			break;
            case AnimationType.ANIMATING:
			{
				renderer.enabled = true;
				// -1 loops plays the animation on forever.
				PlayFromFrame(startFrame, animStartFrame, animEndFrame, animSpeed, -1);
			}	
			break;
		}
	}
	
	// getters
	
	public AnimationType GetAnimation()
	{
		return state;
	}
	
	// callback from animation
	
	public void AnimationDone()
	{
		// override completion state
		switch (state)
		{
			case AnimationType.IDLE: 
			break;
			case AnimationType.ANIMATING:
			{
				// After one run of the animation the pickup settles into IDLE and is not
				// restarted.
				SetAnimation(AnimationType.IDLE);
			}				
			break;
			
		}						    
	}
}
