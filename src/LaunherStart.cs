using UnityEngine;

public class LaunherStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Force in local axes: 1200 up and 1400 forward, applied once at spawn.
        gameObject.rigidbody.AddRelativeForce(0, 1200, 1400);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
