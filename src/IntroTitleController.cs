/*
 * Hooks for the title animation: one switches playback to the title music, the other tells the
 * prologue group that this unit has finished.
 */
using UnityEngine;

public class IntroTitleController : PrologueUnit {
    public PrologueGroupController groupController;
    
    public void SetChangeMusic()
    {
        AudioController.PlayMusic("title_music", 1f, 0f, 0f);
    }
    public void EndTitleAni()
    {
        groupController.SetEndPrologueUnit(true);
    }
}
