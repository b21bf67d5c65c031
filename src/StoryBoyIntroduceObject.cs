using UnityEngine;

/// <summary>
/// The page that introduces the boys: one name label per boy, in boy order.
/// </summary>
public class StoryBoyIntroduceObject : StoryObjectUnit
{
    public UILabel[] nameLabelArr;

    public void SetObj()
    {
        for (int i = 0; i < nameLabelArr.Length; i++)
        {
            nameLabelArr[i].text = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName((CommonDefine.eCharacterType)i);
        }
    }
}
