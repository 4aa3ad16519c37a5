using UnityEngine;

[ExecuteInEditMode]
public class ResetGameScript : MonoBehaviour {
	
	// Use this for initialization
	void Reset()
	{
		// This runs in the editor when the component is added or reset, which wipes all saved
		// progress.
		PersistentData.ResetGame();
	}

}
