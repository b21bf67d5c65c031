/*
 * Shows one illustration from the controller's shared list and remembers its index, so each step
 * moves it to the next one and wraps at the end.
 */
using UnityEngine;

public class ScrollSpriteUnit : MonoBehaviour {

    public UI2DSprite illustSprite;
    public MainIllustController illustCtrl;

    private int m_IllustIndex = 0;

    public void InitScrollSprite(int _illustIndex)
    {
        m_IllustIndex = _illustIndex;
        SetIllust(_illustIndex);
    }

    private void SetIllust(int _illustIndex)
    {
        illustSprite.sprite2D = illustCtrl.originSpriteArr[_illustIndex].sprite2D;
        Debug.LogFormat("illustIndex : {0}\t/\tillustName : {1}", _illustIndex, illustSprite.sprite2D.name);
    }

    public void SetScrollNextSprite()
    {
        // With 3 sprites, index 2 plus 1 is 3, which GetRepeatType turns into 0.
        m_IllustIndex = illustCtrl.GetRepeatType(m_IllustIndex + 1);
        Debug.Log("SetScrollNextSprite call!! :" + m_IllustIndex);
        SetIllust(m_IllustIndex);
    }
}
