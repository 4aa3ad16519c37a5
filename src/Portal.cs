using UnityEngine;

public class Portal : MonoBehaviour {
	
	public Portal connectedPortal;
    private GameObject transportedCube = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("entering");
        // A second entry is logged, and the earlier copy is destroyed before it is replaced.
        if (transportedCube)
        {
            Debug.LogError("Cube already exists on this portal");
            Destroy(transportedCube);
        }

        // The copy is kinematic and has no collider, so it stays put and cannot set off the
        // connected portal.
        transportedCube = Instantiate(other.gameObject) as GameObject;
        transportedCube.rigidbody.isKinematic = true;
        transportedCube.collider.enabled = false;

        transportedCube.transform.position = connectedPortal.transform.position;
    }

    void OnTriggerExit(Collider other)
    {
        Debug.Log("leaving");
        // Any exiting collider removes the copy, not only the one that created it.
        Destroy(transportedCube);
        transportedCube = null;
    }
}
