/*
 * Shows one school pose object and sets its expression. InitBoyUnit activates only the poseUnitArr
 * entry at the pose's integer value, parses emotionBundleType into a bundle name and passes the
 * character and emotion number to that entry.
 */
using UnityEngine;
using System;

using static CommonDefine;

public class BoySchoolUnit : MonoBehaviour
{
    public string emotionBundleType;

    public BoySchoolPoseUnit[] poseUnitArr;

    public void InitBoyUnit(eCharacterType _characterType, eBoyPoseType _poseType, int _emotionNum)
    {
        SetPoseVisible(_poseType);

        BundleManager.BundleName _bundleName = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), emotionBundleType);
        poseUnitArr[(int)_poseType].SetPose(_characterType, _emotionNum, _bundleName);
    }

    public void SetPoseVisible(eBoyPoseType _poseType)
    {
        for(int i = 0; i < poseUnitArr.Length; i++)
        {
            poseUnitArr[i].gameObject.SetActive(i.Equals((int)_poseType));
        }
    }
}
