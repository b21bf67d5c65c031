// Stand-in for the NGUI UI kit: the widgets (UIWidget, UILabel, UISprite, UI2DSprite, UITexture) and the sprite atlas.
// Nothing is drawn; each widget keeps the state that the scripts set and read back.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The base of every widget: colour (with its alpha), size and draw depth.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;
    [SerializeField]
    protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Sizes the widget to its art's own pixel size, where the art has one.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    private string mText = "";
    [SerializeField]
    private int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField]
    private UIAtlas mAtlas;
    [SerializeField]
    private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>Takes the size that the atlas gives the current sprite.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData data = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (data != null)
        {
            mWidth = data.width;
            mHeight = data.height;
        }
    }
}

public class UI2DSprite : UIWidget
{
    [SerializeField]
    private Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    /// <summary>Takes the size of the sprite's texture.</summary>
    public override void MakePixelPerfect()
    {
        if (mSprite != null)
        {
            mWidth = mSprite.texture.width;
            mHeight = mSprite.texture.height;
        }
    }
}

public class UITexture : UIWidget
{
    [SerializeField]
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

/// <summary>The sprites that an atlas holds, by name and pixel size.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        return spriteList.Find(s => s.name == name);
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
