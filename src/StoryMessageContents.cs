/*
 * Holds the data for one chat bubble and shows the single child object that matches its message
 * type. messageObjs is indexed by the eMessageType value, so its order must follow the enum.
 * InitObjectType hides every child, shows the chosen one, applies pos and fills it with the
 * message data.
 */
using UnityEngine;

public class StoryMessageContents : MonoBehaviour {

	public enum eMessageType
	{
		MyMessage = 0,
		FriendMessage,
		Image_MyMessage,
		Image_FriendMessage,
		Undefine
	}

	public MessageObj[] messageObjs;

	[HideInInspector]
	public eMessageType messageType;
	[HideInInspector]
	public string message;
	[HideInInspector]
	public string characterName;
	[HideInInspector]
	public string filePath;
	[HideInInspector]
	public CommonDefine.eCharacterType characterType;

	[HideInInspector]
	public Vector3 pos;

	public UIDragScrollView dragScroll;

	public BoxCollider2D collider;

	void ResetObjectVisible()
	{
		for(int i = 0; i < messageObjs.Length; ++i)
		{
			messageObjs[i].gameObject.SetActive(false);
		}
	}

	public Bounds SetScroll(UIScrollView _scrollView)
	{
		dragScroll.scrollView = _scrollView;
		Bounds objBounds = NGUIMath.CalculateRelativeWidgetBounds(gameObject.transform);

		// The collider takes the size of the widget bounds so the whole bubble can pass drags to
		// the scroll view.
		collider.size = (Vector2)objBounds.size;

		return objBounds;
	}

	public void InitObjectType()
	{
		ResetObjectVisible();
		messageObjs[(int)messageType].gameObject.SetActive(true);
		gameObject.transform.localPosition = pos;
		ShowMessage();
	}

	public void ShowMessage()
	{
		messageObjs[(int)messageType].SetObj(message, characterName, filePath, characterType);
	}
}
