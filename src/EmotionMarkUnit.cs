/*
 * Shows its object only when the given emotion number equals the inspector-set mark index.
 */
using UnityEngine;

public class EmotionMarkUnit : MonoBehaviour
{
    [SerializeField]
    private int m_markEmotionIndex = -1;

    public void SetMarkVisible(int _emotionNum)
    {
        this.gameObject.SetActive(m_markEmotionIndex.Equals(_emotionNum));
    }
}
