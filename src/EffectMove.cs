/*
 * Moves this object toward a target that MoveEffect finds by name, and destroys it once it is
 * within 0.2 units.
 */
using UnityEngine;

public class EffectMove : MonoBehaviour
{
    public GameObject TargetObject;
    Vector3 target;

    float speed = 100;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (TargetObject)
        {
            // At 100 units per second, a frame of 0.02 seconds moves the object up to 2 units.
            float step = speed * Time.deltaTime;
            if (Vector3.Distance(transform.position, TargetObject.transform.position) < 0.2f)
            {
                // Destroy takes effect after this frame, so the move below still runs.
                Destroy(transform.gameObject);
            }
            transform.position = Vector3.MoveTowards(transform.position, TargetObject.transform.position, step);

        }

    }
    void MoveEffect(string goName)
    {
        TargetObject = GameObject.Find(goName);

    }
}
