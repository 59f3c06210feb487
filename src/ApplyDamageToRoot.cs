/*
 * Relays a hit on one part of an enemy to targetToSendMessage, picking the message from this
 * object's tag. A head hit also shows the head-shot label, which Start finds by tag. A rocket hit
 * arriving as GetDamageByRocket goes to the target's GetDamage, not to this object's own.
 */
using UnityEngine;

public class ApplyDamageToRoot : MonoBehaviour {
    public GameObject targetToSendMessage;
    public GameObject headShotLabel;

    void Start()
    {
        headShotLabel = GameObject.FindGameObjectWithTag("headShotLabel");
    }
	// Update is called once per frame
	void Update () {
	
	}
    void GetDamageByRocket()
    {
        targetToSendMessage.SendMessage("GetDamage" ,                  SendMessageOptions.DontRequireReceiver);
    }
    void GetDamage()
    {
        // A tag other than these three sends nothing.
        if (this.gameObject.tag == "EnemyHead")
        {
            headShotLabel.SendMessage("ShowHeadShotOnScreen",              SendMessageOptions.DontRequireReceiver);
            targetToSendMessage.SendMessage("GetDamageOnHead",SendMessageOptions.DontRequireReceiver);
        }
	else if (this.gameObject.tag == "EnemyBody")
	{			
	targetToSendMessage.SendMessage("GetDamageOnBody",SendMessageOptions.DontRequireReceiver);
	}
	else if (this.gameObject.tag == "EnemyLegsAndSolders")
	{
	targetToSendMessage.SendMessage("GetDamageOnLegOrSolder",SendMessageOptions.DontRequireReceiver);
	}
    }
}
