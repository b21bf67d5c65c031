/*
 * Passes one emotion number to every mark unit in emotionMarkArr, and each unit decides its own
 * visibility; DoEmotionMarkOff sends -1 to all of them.
 */
using UnityEngine;

using static CommonDefine;

public class EmotionMarkController : MonoBehaviour
{
    public EmotionMarkUnit[] emotionMarkArr;

    public void SetEmotionMark(int _emotionNum)
    {
        for(int i = 0; i < emotionMarkArr.Length; i++)
        {
            emotionMarkArr[i].SetMarkVisible(_emotionNum);
        }
    }

    public void DoEmotionMarkOff()
    {
        for (int i = 0; i < emotionMarkArr.Length; i++)
        {
            emotionMarkArr[i].SetMarkVisible(-1);
        }
    }
}
