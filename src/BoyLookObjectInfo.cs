/*
 * Plain data holder: three sprite names, a deco prefab name and two flags, all defaulting to empty
 * or false.
 */
using UnityEngine;

public class BoyLookObjectInfo
{
    public string HairSpriteName = string.Empty;
    public string TopSpriteName = string.Empty;
    public string BottomSpriteName = string.Empty;
    public string DecoPrefabObj = string.Empty;
    public bool IsUseEmotionFace = false;
    public bool IsUseDefaultAccCloth = false;
}
