/*
 * Plays story background music and comma-separated sound effects through the shared audio systems.
 */
using UnityEngine;

public class StorySoundManager : MonoBehaviour 
{
	public void SetBGM(string _filePath, bool _isSkip)
	{
    	// The path is stored even when playback is skipped, so the scene still knows the current
    	// music file.
    	StorySceneManager.Instance.BGMFile =  _filePath;
		if(_isSkip)
		{
			return;
		}

		Singleton<GameBase>.Instance.soundManager.PlayBGM(StorySceneManager.Instance.BGMFile);
	}

    public void SetFX(string _FXType)
    {
        // Each comma-separated name is played in order, e.g. "a,b" plays two clips.
        string[] splitFxType = _FXType.Split(',');

        if(splitFxType.Length > 0)
        {
            for(int i = 0; i < splitFxType.Length; i ++)
            {
                AudioController.Play(splitFxType[i]);
            }
        }
        else
        {
            AudioController.Play(_FXType);
        }
    }
}
