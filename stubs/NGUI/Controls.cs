// Stand-in for the NGUI UI kit: the input controls (UIToggle, UIProgressBar, UISlider, UIInput, UIDragDropItem).
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    [SerializeField]
    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}

/// <summary>A bar filled from 0 to 1.</summary>
public class UIProgressBar : MonoBehaviour
{
    [SerializeField]
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
}

public class UIDragDropItem : MonoBehaviour
{
}
