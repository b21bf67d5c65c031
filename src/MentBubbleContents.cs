/*
 * A speech bubble that shows one line of dialogue and lets a caller wait until it has been shown.
 * SetMent opens the bubble, replays its tweens, sets the label and then yields until
 * OnEndTypeWritterEffect is called. Closing plays the tweens in reverse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MentBubbleContents : MonoBehaviour
{
    [SerializeField]
    UILabel m_MentLabel;
    [SerializeField]
    TypewriterEffect m_TypeWriterEffect;
    [SerializeField]
    UITweener[] m_BubbleTween;
    [SerializeField]
    GameObject m_CurObjRoot;

    private const string BUBBLE_SOUND = "effect_textballon";

    bool m_IsSendEvent = false;

    void OnDisable()
    {
        m_TypeWriterEffect.ResetToBeginning();
        ResetTweener();
    }

    /// <summary>
    /// Ends the wait in SetMent; if it is never called after SetMent, that coroutine keeps yielding
    /// forever.
    /// </summary>
    public void OnEndTypeWritterEffect()
    {
        m_IsSendEvent = false;
    }

    public IEnumerator SetMent(string _text)
    {
        m_IsSendEvent = true;

        ResetTweener();
        SetBubbleActive(true);
        SetTextEffect(_text);

        while (m_IsSendEvent)
        {
            yield return null;
        }
    }

    void SetTextEffect(string _text)
    {
        // Turns each literal backslash-n pair in the data into a real line break, so the text
        // Hi\nthere shows on two lines.
        m_MentLabel.text = _text.Replace("\\n", "\n");
    }

    void ResetTweener()
    {
        for (int i = 0; i < m_BubbleTween.Length; i++)
        {
            // Enabling each tween before it plays lets it restart even after it has finished and
            // disabled itself.
            m_BubbleTween[i].enabled = true;
            m_BubbleTween[i].ResetToBeginning();
            m_BubbleTween[i].PlayForward();
        }
    }

    public void ReverseTweener()
    {
        for (int i = 0; i < m_BubbleTween.Length; i++)
        {
            m_BubbleTween[i].enabled = true;
            m_BubbleTween[i].PlayReverse();
        }
    }

    public void SetBubbleActive(bool _isActive)
    {
        m_CurObjRoot.SetActive(_isActive);
        
        // The bubble sound plays only when the bubble is shown, never when it is hidden.
        if (_isActive)
            AudioController.Play(BUBBLE_SOUND);
    }
}
