/*
 * Receives animation events from the title animation, plays the matching sound clips, and forwards
 * the music-change and end signals to the parent IntroTitleController.
 */
using UnityEngine;

public class PrologueAniController : MonoBehaviour {
    public IntroTitleController _parentObj;
    //======================MUSIC================================
    public void PlayPushSound()
    {
        AudioController.Play("prologue_title1");
    }
    //===========================================================
    public void PlayKickSound()
    {
        AudioController.Play("prologue_title2");
    }
    public void PlayNewVersionSound()
    {
        AudioController.Play("wink");
    }
    public void EndTitleAni()
    {
        // Passing the end on lets the parent mark its prologue unit as finished.
        _parentObj.EndTitleAni();
    }
    public void ChangeMusic()
    {
        _parentObj.SetChangeMusic();
    }
}
