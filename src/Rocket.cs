/*
 * Moves this object forward along its local z axis at 150 units per second and destroys it after
 * timeOut seconds.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float timeOut = 4.0f;
    void Start()
    {
        Destroy(gameObject, timeOut);
    }
    void Update()
    {
        transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * 150);
    }
}
