/*
 * ChangeWeaponPanelDone swaps to the zoom panel by activating it and deactivating this object.
 */
using UnityEngine;

public class DemoChangeWeapon : MonoBehaviour
{
    public GameObject ZoomPanel;
    void ChangeWeaponPanelDone()
    {
        ZoomPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
