using UnityEngine;

/// <summary>
/// The player's weapon, on each player's reference object. GamePlayController reaches it by
/// SendMessage: Shoot along the camera's view, Zoom, DisableZoom and ChangeWeapon.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public Camera playerCamera;
    public GameObject[] weapons;
    public GameObject rocketLauncher;
    public int selectedWeapon;
    public float zoomFieldOfView = 20f;
    private float normalFieldOfView;

    void Awake()
    {
        normalFieldOfView = playerCamera.fieldOfView;
    }

    void Shoot()
    {
        RaycastHit hit;
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit))
        {
            // The hit collider passes the damage on to its enemy (ApplyDamageToRoot, the tank).
            if (weapons[selectedWeapon] == rocketLauncher)
            {
                hit.collider.gameObject.SendMessage("GetDamageByRocket", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                hit.collider.gameObject.SendMessage("GetDamage", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void ChangeWeapon()
    {
        selectedWeapon = (selectedWeapon + 1) % weapons.Length;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(i == selectedWeapon);
        }
    }

    void Zoom()
    {
        if (playerCamera.fieldOfView == normalFieldOfView)
        {
            playerCamera.fieldOfView = zoomFieldOfView;
        }
        else
        {
            playerCamera.fieldOfView = normalFieldOfView;
        }
    }

    void DisableZoom()
    {
        playerCamera.fieldOfView = normalFieldOfView;
    }
}
