using UnityEngine;

public class PickupScript : MonoBehaviour
{
	public GameObject particlePrefab;
	
	// Use this for initialization
	void Awake()
	{		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// make gameEngine increase amount of collected pickups in this session
		GameObject gameEngine = GameObject.Find ("gameEngine");
		GameEngine gameEngineScript = gameEngine.GetComponent<GameEngine>();
		gameEngineScript.AddPickupCollected();
		
		// remove the pickup
		Destroy (gameObject);
		
		GameObject particle = (GameObject)Instantiate(particlePrefab);
		// The particle is shifted 4 units toward the camera on z so it draws in front of the
		// level.
		particle.transform.position = transform.position + new Vector3(0,0,-4);
		particle.transform.parent = transform.parent;
	}
}
