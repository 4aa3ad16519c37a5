/*
 * Spawns a single ice cube at a given world position and then removes itself.
 */
using UnityEngine;

public class IceCubeGenerator : MonoBehaviour {

	public GameObject iceCubePrefab;
	
	private bool iceCubeGenerated;

	// Use this for initialization
	void Start () {
		// Renamed so that other code can find this object by this name.
		name = "iceCubeGenerator";
	}
	
	public void GenerateIceCube(Vector3 worldPos) {
		// Positions at or below -26 are ignored, and the cube is always placed at depth -24.
		if (worldPos.y > -26.0f && !iceCubeGenerated) {
			GameObject iceCube = (GameObject)Instantiate(iceCubePrefab);
			iceCube.transform.position = new Vector3(worldPos.x,
			                                         worldPos.y,
			                                         -24.0f);
			// The cube is parented to this generator's parent, so it survives the generator being
			// destroyed.
			iceCube.transform.parent = transform.parent;
			iceCube.name = "iceCube";
			DestroyObject(gameObject);
			// Destruction takes effect later in the frame, so until then this flag blocks any
			// further spawns.
			iceCubeGenerated = true;
		}
	}
}
