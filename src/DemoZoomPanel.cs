/*
 * ZoomPanelDone hides the panel by deactivating this object.
 */
using UnityEngine;

public class DemoZoomPanel : MonoBehaviour
{
    void ZoomPanelDone()
    {
        gameObject.SetActive(false);
    }
}
