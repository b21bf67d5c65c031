/*
 * Shows an NPC's pose for an age: SetNPC falls back to the Default pose when none is assigned for
 * that age, shows only that pose and passes it the emotion.
 */
using UnityEngine;

public class NPCObjectUnit : CharacterObjectController
{
    public NPCPoseUnit[] poseArr;
    public bool isUseVariableEmotion = true;

    public void SetNPC(int _emotionNum, CommonDefine.eOldType _oldType)
    {
        if (poseArr[(int)_oldType] == null)
            _oldType = CommonDefine.eOldType.Default;

        // Shows only the pose of that age, after the fallback.
        ResetPose(_oldType);

        poseArr[(int)_oldType].SetPose(_oldType, thisCharacterType, _emotionNum, isUseVariableEmotion);
    }

    private void ResetPose(CommonDefine.eOldType _oldType)
    {
        // Null entries are skipped, so ages without a pose need no object.
        for (int i = 0; i < poseArr.Length; i++)
        {
            if (poseArr[i] != null)
            {
                poseArr[i].gameObject.SetActive(i.Equals((int)_oldType));
            }
        }
    }
}
