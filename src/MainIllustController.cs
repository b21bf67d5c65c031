/*
 * Supplies the shared illustration list to the scroll units and advances them together. Each unit
 * asks GetRepeatType for its next index, and OnEndMovingScrolling steps every unit and then
 * restarts the scroll tween from the beginning.
 */
using UnityEngine;

public class MainIllustController : MonoBehaviour {

    public ScrollSpriteUnit[] scrollSpriteArr;

    public UI2DSprite[] originSpriteArr;

    public UITweener scrollTweener;

	void Start () {
	}

    private void InitObj()
    {
        int curNextIndex = 0;
        for (int i = 0; i < scrollSpriteArr.Length; i++)
        {
            scrollSpriteArr[i].InitScrollSprite(GetRepeatType(i));
            curNextIndex++;
        }
    }

    /// <summary>
    /// Wraps any index at or past the end to 0: with 3 sprites, both 3 and 4 become 0. Negative
    /// values are returned unchanged.
    /// </summary>
    public int GetRepeatType(int _illustIndex)
    {
        int changedIndex = _illustIndex;

        if (_illustIndex >= originSpriteArr.Length)
        {
            changedIndex = 0;
        }

        return changedIndex;
    }

    public void OnEndMovingScrolling()
    {
        for (int i = 0; i < scrollSpriteArr.Length; i++)
        {
            scrollSpriteArr[i].SetScrollNextSprite();
        }

        scrollTweener.ResetToBeginning();
        scrollTweener.PlayForward();
    }
}
