/*
 * On every enable, picks the background sprite and the one active particle system that match the
 * current episode's concept, read from the localized EpisodeStoryInfo XML. Once the episode number
 * reaches the number of story entries, defaultParticleType is used instead. bgNameArr and
 * particleArr are both indexed by the concept's integer value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangingObjByEpisode : MonoBehaviour 
{
    public UI2DSprite bg;

    public ParticleSystem[] particleArr;
    public string[] bgNameArr;

    public CommonDefine.eEpisodeConcept defaultParticleType;

    void OnEnable()
    {
        SetObj();
    }

    void SetObj()
    {
        // The empty list is replaced at once by the parser's result.
        List<StoryInfo> storyInfoList = new List<StoryInfo>();
		storyInfoList = XmlParser.Read<StoryInfo>("Datas/" + Global_Base.GetLanguageFileString_B() + "/EpisodeStoryInfo", false, false, false);

        int episodeNum = System.Convert.ToInt32(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum());
        // The episode number is used as a zero-based index; with 10 story entries, an episode
        // number of 10 or more counts as complete.
        bool isCompleteEpisode = episodeNum >= storyInfoList.Count;
        Debug.Log("episodeNum : " + episodeNum);
        if(isCompleteEpisode)
        {
            SetBG(defaultParticleType, isCompleteEpisode);
            SetParticle(defaultParticleType, isCompleteEpisode);
            return;
        }

        string curEpisodeConcept = storyInfoList[episodeNum].StoryConcept;

        // StoryConcept must match an eEpisodeConcept name exactly, or Enum.Parse throws.
        CommonDefine.eEpisodeConcept curEpisodeType = (CommonDefine.eEpisodeConcept)System.Enum.Parse(typeof(CommonDefine.eEpisodeConcept), curEpisodeConcept);

        SetBG(curEpisodeType, isCompleteEpisode);
        SetParticle(curEpisodeType, isCompleteEpisode);
    }

    /// <summary>
    /// When complete, _concept is ignored and the default concept's background is loaded from the
    /// bg bundle.
    /// </summary>
    void SetBG(CommonDefine.eEpisodeConcept _concept, bool _isCompleteEpisode)
    {
        if(_isCompleteEpisode)
        {
            Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(bg, bgNameArr[(int)defaultParticleType], BundleManager.BundleName.bg, false);    
        }
        else
        {
            Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(bg, bgNameArr[(int)_concept], BundleManager.BundleName.bg, false);
        }
        
    }

    void SetParticle(CommonDefine.eEpisodeConcept _concept, bool _isCompleteEpisode)
    {
        if(_isCompleteEpisode)
        {
            SetParticleVisible((int)defaultParticleType);    
        }
        else
        {
            SetParticleVisible((int)_concept);
        }
        
    }

    /// <summary>
    /// Activates only the system at _index; an index outside the array leaves every system
    /// inactive.
    /// </summary>
    void SetParticleVisible(int _index)
    {
        for(int i = 0; i < particleArr.Length; i++)
        {
            particleArr[i].gameObject.SetActive(_index.Equals(i));
        }
    }
}
