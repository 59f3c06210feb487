using UnityEngine;

public class DemoShootController : MonoBehaviour
{
  
    public EnemyDamage eneDamage;
    public GameObject SelectNextPlayer;
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; deactivating this object stops the polling after the switch.
        if (eneDamage.KilledStatusOfEnemy)
        {
            SelectNextPlayer.SetActive(true);
            gameObject.SetActive(false);
        }
    }


}
