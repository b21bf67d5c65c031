/*
 * One character slot in a mini story page, driven only by EventManager events. A show event with
 * this slot's curTransIndex activates it and sets its SD sprite. A speech event shows the bubble
 * only if this slot holds the speaking character. The next-button and reset events clear the slot.
 * Subscriptions live only while the component is enabled.
 */
using UnityEngine;

public class MiniStoryScriptUnit : MonoBehaviour {
    //===========Setting Variable==============
    private CommonDefine.eCharacterType m_CurCharacterType = CommonDefine.eCharacterType.Undefine;

    /// <summary>
    /// e.g. a character type A gives the sprite name "SD_A".
    /// </summary>
    private const string CHARACTER_SPRITE_NAME_HEADER = "SD_{0}";

    //===========ObjectSetting Variable==============
    public UILabel speechBubbleLabel;
    public UISprite characterSprite;
    /// <summary>
    /// Slot number that show events are matched against; set per instance in the inspector.
    /// </summary>
    public int curTransIndex = 0;
    public GameObject enableRoot;
    public GameObject speechBubbleObject;
    public UITweener speechTweenAni;
    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disabled slot receives no events and
    /// an enable never adds a second subscription.
    /// </summary>
    void OnEnable()
    {
        EventManager.EVENT_MINISTORY_SPEECH_CHARACTER += OnEventSpeechCharacter;
        EventManager.EVENT_MINISTORY_SHOW_CHARACTER += OnEventShowCharacter;
        EventManager.EVENT_MINISTORY_NEXT_BTN += OnEventNextScript;
        EventManager.EVENT_MINISTORY_RESET_CHARACTER += OnEventResetCharacter;
    }
    void OnDisable()
    {
        EventManager.EVENT_MINISTORY_SPEECH_CHARACTER -= OnEventSpeechCharacter;
        EventManager.EVENT_MINISTORY_SHOW_CHARACTER -= OnEventShowCharacter;
        EventManager.EVENT_MINISTORY_NEXT_BTN -= OnEventNextScript;
        EventManager.EVENT_MINISTORY_RESET_CHARACTER -= OnEventResetCharacter;
    }

    #region EVENT_FUNC
    /// <summary>
    /// A next tap clears the slot before the new page places characters.
    /// </summary>
    private void OnEventNextScript()
    {
        ResetCharacterState();
    }
    private void OnEventResetCharacter()
    {
        ResetCharacterState();
    }
    private void OnEventShowCharacter(int _showTransIndex, CommonDefine.eCharacterType _showCharacterType)
    {
        // Only the matching slot changes its character. MakePixelPerfect still runs on every slot
        // for every show event.
        if (curTransIndex.Equals(_showTransIndex))
        {
            enableRoot.SetActive(true);
            m_CurCharacterType = _showCharacterType;
            characterSprite.spriteName = string.Format(CHARACTER_SPRITE_NAME_HEADER, _showCharacterType);
        }
        characterSprite.MakePixelPerfect();
    }
    private void OnEventSpeechCharacter(CommonDefine.eCharacterType _speechCharacter, string _script)
    {
        // Speech is accepted only when the type equals the character this slot currently holds; if
        // two slots hold the same character, both speak.
        if (m_CurCharacterType.Equals(_speechCharacter))
        {
            SetSpeechCharacter(_speechCharacter, _script);
            
        }
    }
    #endregion
    
    #region UTILITY_FUNC
    //Speech Character
    private void SetSpeechCharacter(CommonDefine.eCharacterType _speechCharacter, string _script)
    {
        speechBubbleObject.SetActive(true);
        speechTweenAni.enabled = true;
        speechTweenAni.PlayForward();
        // "UserName" and "FullName" in the line are replaced with the short and full user names.
        speechBubbleLabel.text = _script.Replace("UserName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(false)).Replace("FullName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));
    }
    //Reset Character State
    private void ResetCharacterState()
    {
        // Setting the type back to Undefine means later speech events for any real character are
        // ignored until a show event assigns one again.
        m_CurCharacterType = CommonDefine.eCharacterType.Undefine;
        speechBubbleObject.SetActive(false);
        enableRoot.SetActive(false);
        speechTweenAni.enabled = false;
        speechTweenAni.ResetToBeginning();
    }
    #endregion
}
