using UnityEngine;

public class LaunchRocket : MonoBehaviour {

    public GameObject Rocket;
    public GameObject Position;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The rocket takes this object's rotation but spawns at Position.
    /// </summary>
    void LaunchRocketNow()
    {
        Debug.Log("Rocket rotation "+ transform.rotation);
        Instantiate(Rocket,Position.transform.position, transform.rotation);
    }
}
