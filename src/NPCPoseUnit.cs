/*
 * Sets the emotion sprite of one NPC pose from the npc bundle and hides the sprite when the load
 * fails; single-texture poses are left unchanged.
 */
using UnityEngine;

public class NPCPoseUnit : MonoBehaviour
{
    public UI2DSprite emotionSprite;
    public string emotionFileHeader = string.Empty;

    private const string EMOTION_HEADER = "Emotion_{0}_{1}_{2}";

    public bool isSingleTexture = false;

    public void SetPose(CommonDefine.eOldType _oldType, CommonDefine.eCharacterType _characterType, int _emotionNum, bool _isUseVariableEmotion)
    {
        if (isSingleTexture)
            return;

        string spriteName = string.Empty;

        // 폴더명으로
        if (string.IsNullOrEmpty(emotionFileHeader))
        {
            // Without variable emotion every age reuses the Default sprite, giving
            // Emotion_Default_{type}_{n}; otherwise the age name is used.
            if (!_isUseVariableEmotion)
            {
                spriteName = string.Format(EMOTION_HEADER, CommonDefine.eOldType.Default.ToString(), _characterType.ToString(), _emotionNum);
            }
            else
            {
                spriteName = string.Format(EMOTION_HEADER, _oldType.ToString(), _characterType.ToString(), _emotionNum);
            }
        }
        // 커스텀
        else
        {
            // A custom header is formatted with the emotion number only, as its {0}.
            spriteName = string.Format(emotionFileHeader, _emotionNum);
        }

        emotionSprite.gameObject.SetActive(GameBase.Instance.bundleManager.SetSpriteAsset(emotionSprite, spriteName, BundleManager.BundleName.npc));
    }
}
