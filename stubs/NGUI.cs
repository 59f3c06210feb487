// Stand-in for NGUI (global namespace): the button listener and the slider that the scripts use.
// A tap reaches the button as NGUI sends it, an OnClick message to the button's object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}
