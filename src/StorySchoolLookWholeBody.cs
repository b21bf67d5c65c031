/*
 * Loads a boy's whole-body sprite from an asset bundle chosen by type and plays one configured
 * group of show tweens.
 */
using UnityEngine;

public class StorySchoolLookWholeBody : StoryObjectUnit
{
    private enum eShowType
    {
        FadeIn,
        Biger,
        MovPos,
        Undefine,
    }

    private const string PATH_HEADER = "highschool_{0}";

    public UI2DSprite boySprite;
    public ShowEffectGroup[] showTweener;

    public void SetBoyObject(string _boyType, int _showEffectType)
    {
        string boyPath = string.Format(PATH_HEADER, _boyType);

        // The bundle name is highschool_ plus the type string and must match a BundleName member,
        // or Enum.Parse throws.
        BundleManager.BundleName btype = (BundleManager.BundleName)System.Enum.Parse(typeof(BundleManager.BundleName), boyPath);

        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(this.boySprite, "WholeBody", btype);
        SetShowEffect(_showEffectType);
    }

    private void SetShowEffect(int _showEffectType)
    {
        // _showEffectType indexes showTweener directly, and every tween in that group is enabled
        // and restarted from its beginning.
        for(int i = 0; i < this.showTweener[_showEffectType].tweener.Length; i++)
        {
            this.showTweener[_showEffectType].tweener[i].enabled = true;
            this.showTweener[_showEffectType].tweener[i].ResetToBeginning();
            this.showTweener[_showEffectType].tweener[i].PlayForward();
        }
    }

    public void OnNext()
    {
        StorySceneManager.Instance.OnNextEpisodePageBtn(false);
    }
}

/// <summary>
/// Wrapper class lets the inspector serialize a list of tween arrays, which Unity cannot do with a
/// jagged array.
/// </summary>
[System.Serializable]
public class ShowEffectGroup
{
    public UITweener[] tweener;
}
