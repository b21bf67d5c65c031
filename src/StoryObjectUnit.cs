/*
 * Base class for animated story objects: it stores a target object and a message name, and sends
 * that message when its animation ends.
 */
using UnityEngine;

public class StoryObjectUnit : MonoBehaviour
{
    //Setting Variable
    protected GameObject m_CallObject;
    protected string m_CallFunc;

    /// <summary>
    /// Virtual so subclasses can do more setup; they should still store the target and message.
    /// </summary>
    public virtual void InitObjectUnit(GameObject _callObject, string _callFunc)
    {
        m_CallObject = _callObject;
        m_CallFunc = _callFunc;
    }

    //ButtonFunc
    public void OnEndAnimation()
    {
        // Nothing is sent until InitObjectUnit has supplied both a target and a non-empty message
        // name.
        if (m_CallObject != null && !string.IsNullOrEmpty(m_CallFunc))
        {
            m_CallObject.SendMessage(m_CallFunc);
        }
    }
}
