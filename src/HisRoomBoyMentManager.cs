/*
 * Shows a boy's speech bubble in his room. A random line is picked every 5.5 to 10.5 seconds and
 * sets the bubble text, the boy's pose and emotion, restarts the typewriter effect and plays a
 * bubble sound. Each line is a "text/emotion/pose" string taken from language-specific JSON.
 * OnCloseBubble stops the cycle and puts the boy back to emotion 0 and Pose_0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelviRia;

public class HisRoomBoyMentManager : MonoBehaviour {

    private const string BUBBLE_SOUND = "effect_textballon";

    public UILabel mentLabel;

    [SerializeField]
    private TypewriterEffect m_TypeWriterEffect;

    /// <summary>
    /// Values match field positions in a split line: 0 is text, 1 is emotion number, 2 is pose
    /// name.
    /// </summary>
    private enum eMentType
    {
        ment,
        emotion,
        pose,
        Undefine,
    }

    private BoyObjectUnit m_BoyUnit;

    private List<string> m_MentList = new List<string>();

    public GameObject activeRoot;

    private bool isPlayChangeMent = true;

    public void SetBoyMent(CommonDefine.eCharacterType _boyType, BoyObjectUnit _boyUnit)
    {
        m_MentList = GetMentList(_boyType);
        m_BoyUnit = _boyUnit;
        StartCoroutine(WaitChangeInterior());
    }


    IEnumerator WaitChangeInterior()
    {
        // The flag is tested after each wait, so once OnCloseBubble clears it the loop ends
        // without showing another line.
        while (isPlayChangeMent)
        {
            SetRandomMent();
            float randSec = Random.Range(5.5f, 10.5f);    
            yield return new WaitForSeconds(randSec);
        }
    }

    private void SetRandomMent()
    {
        int randMent = Random.Range(0, m_MentList.Count);
        // Turns a literal backslash-n in the data into a real line break before splitting on '/'.
        string curMentDataStr = m_MentList[randMent].Replace(@"\n", "\n");
        string[] splitResult = curMentDataStr.Split('/');

        mentLabel.text = splitResult[(int)eMentType.ment];

        // The pose field must match a pose enum name exactly, or Enum.Parse throws.
        CommonDefine.eBoyPoseType boyPose = (CommonDefine.eBoyPoseType)System.Enum.Parse(typeof(CommonDefine.eBoyPoseType), splitResult[(int)eMentType.pose]);
        Debug.Log("BoyPose :" + boyPose + "   Ment :"+ curMentDataStr);

        SetBoyPose(m_BoyUnit, boyPose);

        SetBoyEmotion(m_BoyUnit,System.Convert.ToInt32( splitResult[(int)eMentType.emotion]));
        m_TypeWriterEffect.ResetToBeginning();

        AudioController.Play(BUBBLE_SOUND);
    }

    private void SetBoyEmotion(BoyObjectUnit _boyUnit, int _emotionNum)
    {
        _boyUnit.SetEmotion(_emotionNum);
    }

    private void SetBoyPose(BoyObjectUnit _boyUnit, CommonDefine.eBoyPoseType _poseType)
    {
        _boyUnit.SetPose(_poseType, false);
    }

    
    private List<string> GetMentList(CommonDefine.eCharacterType _boyType)
    {
        string languageStr = Global_Base.GetLanguageFileString_B();
        JSONObject json = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/HisRoom_MentData", languageStr));
        // The JSON is keyed by boy type name. Each array entry prints with quotes, which are
        // trimmed below.
        List<JSONObject> boyList = json[_boyType.ToString()].list;

        List<string> retList = new List<string>();
        for (int i = 0; i< boyList.Count;i++)
        {
            retList.Add(boyList[i].ToString().Trim('"'));
        }

        return retList;
    }


    public void OnCloseBubble()
    {
        isPlayChangeMent = false;
        SetBoyEmotion(m_BoyUnit, 0);
        SetBoyPose(m_BoyUnit, CommonDefine.eBoyPoseType.Pose_0);
        activeRoot.SetActive(false);
    }
   
}
