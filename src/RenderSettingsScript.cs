/*
 * Captures the scene's ambient light when the component is reset, and applies it again on Awake,
 * including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderSettingsScript : MonoBehaviour {
	public Color ambientLight;
	
	// Use this for initialization
	void Reset()
	{
		ambientLight = RenderSettings.ambientLight;
	}

	void Awake()
	{
		RenderSettings.ambientLight = ambientLight;
	}
}
