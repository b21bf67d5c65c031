/*
 * Shows the face of one boy pose: SetPose builds a sprite name from the character type and emotion
 * number, loads it from the given bundle, and hides the face image when that load fails.
 */
using UnityEngine;

public class BoySchoolPoseUnit : MonoBehaviour
{
    public UI2DSprite emotionSprite;
    public string emotionHeader = "high_b{0}_face_{1}";

    public void SetPose(CommonDefine.eCharacterType _characterType, int _emotionNum, BundleManager.BundleName _bundleType)
    {
        if (emotionSprite != null)
        {
            // The type value is shifted by one, so type value 0 with emotion 3 gives
            // high_b1_face_3.
            string spriteName = string.Format(emotionHeader, (int)_characterType + 1, _emotionNum);
            emotionSprite.gameObject.SetActive(GameBase.Instance.bundleManager.SetSpriteAsset(emotionSprite, spriteName, _bundleType));
        }
    }
}
