using UnityEngine;

public class DemoSecondPlayerPanel : MonoBehaviour
{
    public GameObject ChangeWeaponPanel;
    void Player2IsSelected()
    {
        // Opens the change-weapon panel before this panel hides itself.
        ChangeWeaponPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
