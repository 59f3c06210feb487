/*
 * AddHealth forwards heathToAdd to the object tagged GamePlayController, then destroys this
 * object.
 */
using UnityEngine;

public class RecieveHealth : MonoBehaviour
{

    public float heathToAdd = 20;

    void AddHealth()
    {
        GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("AddHealth", heathToAdd, SendMessageOptions.DontRequireReceiver);
        Destroy(this.gameObject);
    }
}
