/*
 * Builds a scrolling chat log in which each story message is copied from a template, stacked under
 * the previous one and scrolled so the newest stays in view. SetObject maps a story object type to
 * a bubble type. MakeMessagContents fills the template fields, instantiates the copy under
 * messageListRoot, places it and adjusts the panel. OnResetPage destroys all bubbles and returns
 * the panel to its start; the root is hidden by InitObj and shown on the first message.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryMessageManager : ObjectManager {

	public float paddingY;

	public GameObject messageListRoot;
	public UIPanel scrollPanel;

	public StoryMessageContents messageContents;

	private List<StoryMessageContents> contentsList = new List<StoryMessageContents>();

	/// <summary>
	/// Running total of the heights of bubbles that have had another bubble placed below them.
	/// </summary>
	private float contentsSize_Y;

	public UIScrollView scrollView;

	private int instantiateIndex = -1;

	public override void InitObj()
	{
		base.InitObj();
		m_ObjRoot.SetActive(false);
	}

	public override void OnResetPage()
	{
		base.OnResetPage();
		DestroyMessage();

		scrollPanel.transform.localPosition = Vector3.zero;
		scrollPanel.clipOffset = Vector2.zero;
	}

	private void DestroyMessage()
	{
		// Destroy only takes effect at the end of the frame, so the list is cleared separately to
		// drop its references at once.
		foreach (Transform item in messageListRoot.transform) 
		{
			Destroy(item.gameObject);    
		}
		contentsList.Clear();
	}

	public void SetObject(CommonDefine.eStoryObjectType _objType, string _message, string _name, string _filePath, CommonDefine.eCharacterType _characterType)
	{

		if(!m_ObjRoot.activeSelf)	
			m_ObjRoot.SetActive(true);

		switch (_objType) 
		{
		case CommonDefine.eStoryObjectType.Message_Me:
			MakeMessagContents(StoryMessageContents.eMessageType.MyMessage, _message, _name, _filePath, _characterType);
			break;
		case CommonDefine.eStoryObjectType.Message_Friend:
			MakeMessagContents(StoryMessageContents.eMessageType.FriendMessage, _message, _name, _filePath, _characterType);
			break;
		case CommonDefine.eStoryObjectType.Message_Image_Me:
			// Image bubbles get an empty text; only the file path carries their content.
			MakeMessagContents(StoryMessageContents.eMessageType.Image_MyMessage, string.Empty, _name, _filePath, _characterType);
			break;
		case CommonDefine.eStoryObjectType.Message_Image_Friend:
			MakeMessagContents(StoryMessageContents.eMessageType.Image_FriendMessage, string.Empty, _name, _filePath, _characterType);
			break;
		}
	}

	private float GetContentsSizeY()
	{
		float result = 0f;
		for(int i = 0; i < contentsList.Count; ++i)
		{
			Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(contentsList[i].transform);
			result += bound.size.y;
		}
		return result;
	}

	private void MakeMessagContents(StoryMessageContents.eMessageType _messageType, string _message, string _name, string _filePath, CommonDefine.eCharacterType _characterType)
	{
		// The fields are set on the template before Instantiate so the copy carries them; the
		// template keeps the last values it was given.
		messageContents.messageType = _messageType;
		messageContents.message = _message;
		messageContents.characterName = _name;
		messageContents.filePath = _filePath;
		messageContents.characterType = _characterType;

		StoryMessageContents instance = Instantiate(messageContents) as StoryMessageContents;
		instance.transform.parent = messageListRoot.transform;
		instance.transform.localScale = Vector3.one;

		// SetScroll also sizes the new bubble's collider from its bounds.
		instance.SetScroll(scrollView);

		float pos_y = 0f;
		Bounds preObjBounds = new Bounds();
		if(contentsList.Count != 0)
		{
			StoryMessageContents preObj = contentsList[contentsList.Count - 1];
			preObjBounds = NGUIMath.CalculateRelativeWidgetBounds(preObj.transform);
			Vector3 preObjPos = preObj.transform.localPosition;
			// Each bubble is placed directly below the previous one: a previous bubble at y = -120
			// with height 80 puts the new one at y = -200. The first bubble sits at y = 0.
			pos_y = preObjPos.y - preObjBounds.size.y;
			contentsSize_Y += preObjBounds.size.y;
			instance.pos = new Vector3(0f, pos_y, 0f);
		}
		else
		{
			instance.pos = new Vector3(0f, 0f, 0f);
		}

		instance.InitObjectType();
		contentsList.Add(instance);

		Vector2 curClipOffset = scrollPanel.clipOffset;
		Vector3 curPos = scrollPanel.transform.localPosition;

		// Once the total height exceeds the view, clip offset and panel position move by opposite
		// amounts: a view of 600 and content of 800 give offset -200 and panel y 200, which shows
		// the bottom of the list.
		if(GetContentsSizeY() > scrollPanel.GetViewSize().y)
		{
			scrollView.ResetPosition();
			float changOffsetY = scrollPanel.GetViewSize().y - GetContentsSizeY();
			scrollPanel.clipOffset = new Vector2(0f, changOffsetY);
			scrollPanel.transform.localPosition = new Vector3(curPos.x, -1f * changOffsetY, curPos.z);
		}
	}
}
