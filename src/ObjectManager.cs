/*
 * Base for story page objects that hide themselves when the story's object type changes to one
 * they do not handle. On enable it subscribes to the change event and calls the virtual InitObj;
 * subclasses can override InitObj and OnResetPage.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour 
{
	[SerializeField] private CommonDefine.eStoryObjectType[] m_ThisObjType;	

	public GameObject m_ObjRoot;
	
	public bool isResetObj = true;
	
	void OnEnable()
	{
		EventManager.EVENT_CHANGE_OBJTYPE += EventChangeobjType;

		InitObj();
	}

	void OnDisable()
	{
		EventManager.EVENT_CHANGE_OBJTYPE -= EventChangeobjType;
	}

	public virtual void InitObj()
	{
	}

	
	/// <summary>
	/// Events the changeobj type.
	/// </summary>
	/// <param name="_objType">Object type.</param>
	private void EventChangeobjType(string[] _objType)
	{
    #region -------------------_m_ObjRoot_Check
		// Does nothing while the root is inactive or resetting is turned off.
		if (!m_ObjRoot.activeSelf || !isResetObj)
			return;
    #endregion

    #region _-------------고정하고 있는 objtype string 회차 merge _ TDA_A---
		// Empty entries are rewritten to "Normal" in the caller's array. If any entry matches one
		// of this object's types the page is kept; only when none matches does OnResetPage run.
		for (int i = 0; i < _objType.Length; i++) 
		{			
			if (string.IsNullOrEmpty(_objType[i]))
			{
				_objType[i] = CommonDefine.eStoryObjectType.Normal.ToString();
			}	

			for (int j = 0; j < m_ThisObjType.Length; j++) 
			{
				if (string.Equals(_objType[i], m_ThisObjType[j].ToString()))
				{
					return;
				}           
			}
		}
    #endregion //_-------------고정하고 있는 objtype string 회차 merge _ TDA_A

		OnResetPage();
	}

	private CommonDefine.eStoryObjectType GetPrevObjectType()
	{
		ScriptData curScriptData = StorySceneManager.Instance.GetPrevScriptData();
		return (CommonDefine.eStoryObjectType)System.Enum.Parse(typeof(CommonDefine.eStoryObjectType), curScriptData.CurStoryObjType);
    }

    public virtual void OnResetPage()
    {
		m_ObjRoot.SetActive(false);
    }


    /// <summary>
    /// Gets the string to enum.
    /// </summary>
    /// <returns>The string to enum.</returns>
    /// <param name="_enumString">Enum string.</param>
    private T GetStringToEnum<T>(string _enumString) where T : struct
    {
        T _enumType = (T)System.Enum.Parse(typeof(T), _enumString);
        return _enumType;
    }
}
