using UnityEngine;

/// <summary>
/// Grabs the screen for sharing. Nothing is rendered here, so the texture is a blank one of the
/// screen's size.
/// </summary>
public class screenShot : MonoBehaviour
{
    public Texture2D takeScreenShotTexture()
    {
        return new Texture2D(Screen.width, Screen.height);
    }
}
