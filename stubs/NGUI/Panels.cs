// Stand-in for the NGUI UI kit: panels and layout (UIPanel, UIScrollView, UIDragScrollView, UIGrid, NGUIMath).
using UnityEngine;

/// <summary>A panel: alpha and depth for its widgets, and the clip region that a scroll view moves.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField]
    private float mAlpha = 1f;
    [SerializeField]
    private int mDepth = 0;
    [SerializeField]
    private Vector2 mClipOffset;
    [SerializeField]
    private Vector4 mClipRange;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>Centre (x, y) and size (z, w) of the clip region.</summary>
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The clip region's size; a panel that does not clip sees the whole screen.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipRange.z > 0f && mClipRange.w > 0f)
        {
            return new Vector2(mClipRange.z, mClipRange.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }
}

/// <summary>Scrolls by moving its panel and shifting the panel's clip offset the other way.</summary>
public class UIScrollView : MonoBehaviour
{
    /// <summary>Scrolls back to the start: the panel's clip offset is undone.</summary>
    public void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null)
        {
            return;
        }
        Vector2 offset = panel.clipOffset;
        transform.localPosition = transform.localPosition + new Vector3(offset.x, offset.y, 0f);
        panel.clipOffset = Vector2.zero;
    }
}

/// <summary>Lets a drag on its object move the given scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>Lays its active children out in cells, row after row (or column after column).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the active children in their order, from the top left; maxPerLine 0 keeps one line.</summary>
    public void Reposition()
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, 0f - cellHeight * y, z)
                : new Vector3(cellWidth * y, 0f - cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }
}

public static class NGUIMath
{
    /// <summary>The bounds of the enabled widgets under (and on) a transform, in that transform's space;
    /// widgets are centred on their position.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        bool any = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
            {
                continue;
            }
            float hw = w.width * 0.5f;
            float hh = w.height * 0.5f;
            Vector3 a = ToAncestor(w.transform, trans, new Vector3(-hw, -hh, 0f));
            Vector3 b = ToAncestor(w.transform, trans, new Vector3(hw, hh, 0f));
            Vector3 lo = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
            Vector3 hi = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
            if (!any)
            {
                min = lo;
                max = hi;
                any = true;
            }
            else
            {
                min = new Vector3(Mathf.Min(min.x, lo.x), Mathf.Min(min.y, lo.y), Mathf.Min(min.z, lo.z));
                max = new Vector3(Mathf.Max(max.x, hi.x), Mathf.Max(max.y, hi.y), Mathf.Max(max.z, hi.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>A point in a transform's space carried up to an ancestor's space (position and scale).</summary>
    private static Vector3 ToAncestor(Transform from, Transform ancestor, Vector3 point)
    {
        for (Transform t = from; t != null && t != ancestor; t = t.parent)
        {
            point = Vector3.Scale(t.localScale, point) + t.localPosition;
        }
        return point;
    }
}
