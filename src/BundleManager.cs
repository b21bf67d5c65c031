/*
 * Downloads the asset bundles listed in an XML file, reports progress in a bar and a counter
 * label, and rotates localized loading messages. On Awake a BundleLogic reads the bundle list and
 * the message coroutine starts. Start hooks AssetBundleManager's progress callback and runs
 * LoadBundles, which downloads each bundle one at a time. Bundle metadata sits in a static
 * dictionary keyed by list position, shared by every BundleLogic and by the static getAssetBundle
 * lookup. Completion listeners fire only when no download reported a failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BundleManager : MonoBehaviour {
    /// <summary>
    /// Values map by ordinal to the XML entries in file order, so this order must match the file;
    /// for example bg (9) names the tenth entry.
    /// </summary>
    public enum BundleName
    {
        character_girl = 0,
        event_banner,
        prologue,
        character_boy_1,
        character_boy_2,
        character_boy_3,
        character_boy_4,
        character_boy_5,
        character_boy_6,
        bg,
        episode_illust,
        album_chapter_image,
        select_date_boy_illust,
        illust_boy_1,
        illust_boy_2,
        illust_boy_3,
        illust_boy_4,
        illust_boy_5,
        illust_boy_6,
        ministory_illust,
        illust_album,
        girl_acc,
        girl_arm,
        girl_bottom,
        girl_face,
        girl_hair,
        girl_set,
        girl_top,
        highschool_boy_1,
        highschool_boy_2,
        highschool_boy_3,
        highschool_boy_4,
        highschool_boy_5,
        highschool_boy_6,
        highschool_girl,
        npc,
        story_object,
        minicut,
        object_cut,
        story_bg,
        twitter,
        Global_Image,
        Global_Sns
    };

    public UILabel progressLabel;
    public UIProgressBar progress;
    BundleLogic logic;

    public class BundleLogic
    {
        public class bundleInfo
        {
            public string bundleName = string.Empty; //번들 이름
            public int version = 0; // 버전
            public uint crc = 0;    //파일 체크섬
        }

        /// <summary>
        /// Each bundle URL is this prefix followed by the entry's bundleName.
        /// </summary>
        public static string CommonUrl = "http://bundles.example/Game_Global/AOS/";

        /// <summary>
        /// Incremented before the loaded check, so bundles that are already loaded still advance
        /// the counter shown in the progress label; it is never reset.
        /// </summary>
        public int bIdx;

        bool loadFailed;

        private class CoroutineHost : MonoBehaviour { }

        List<bundleInfo> bundleList;
        /// <summary>
        /// Filled only by the first constructor; later instances reread bundleList but reuse this
        /// dictionary.
        /// </summary>
        static Dictionary<BundleManager.BundleName, BundleLogic.bundleInfo> bundleData;

        public static event EventDelegate.Callback OnCompleteLoad;

        public BundleLogic()
        {
            //BUNDLE DATA XML Read
            bundleList = XmlParser.Read<bundleInfo>("AssetbundleData/BundleData", false, false, false);

            // Keys are list indices cast to BundleName, so they cannot collide.
            if (bundleData == null)
            {
                bundleData = new Dictionary<BundleName, bundleInfo>();
                for(int i = 0; i < bundleList.Count; i++)
                {
                    bundleData.Add((BundleName)i, bundleList[i]);
                }
            }
        }

        public int bundleCount
        {
            get{return bundleData.Count;}
        }
        public Dictionary<BundleManager.BundleName, bundleInfo> getBundleInfo()
        {
            return bundleData;
        }
        /// <summary>
        /// Returns false at the first bundle whose URL and version are not cached; an empty list
        /// yields true.
        /// </summary>
        public bool CacheCheck()
        {
            for(int i = 0; i < bundleList.Count; i++)
            {
                string url = CommonUrl + bundleList[i].bundleName;
                if(Caching.IsVersionCached(url, bundleList[i].version) == false)
                {
                    return false;
                }
            }

            return true;
        }
        public IEnumerator LoadBundles()
        {
            // Routes download errors into loadFailed for this run; the hook is cleared at the end.
            AssetBundleManager.OnDLFailed = LoadFail;
            loadFailed = false;
            // BundleLogic is not a MonoBehaviour, so this temporary object hosts the download
            // coroutines.
            GameObject BDLoadObj = new GameObject();
            BDLoadObj.AddComponent<CoroutineHost>();

            Debug.Log("BundleListCount : " + bundleList.Count);

            for (int i = 0; i < bundleList.Count; i++)
            {
                bIdx++;

                if (AssetBundleManager.getAssetBundle(CommonUrl + bundleList[i].bundleName, bundleList[i].version) == null)
                {
                    // Yielding on each download makes the bundles load sequentially.
                    yield return BDLoadObj.GetComponent<MonoBehaviour>().StartCoroutine(AssetBundleManager.downloadAssetBundle(CommonUrl + bundleList[i].bundleName, bundleList[i].version, bundleList[i].crc));
                }

            }


            if(BDLoadObj != null)
                Destroy(BDLoadObj);

            // Listeners are cleared after firing so a later run does not call them again.
            if(!loadFailed && OnCompleteLoad != null)
            {
                OnCompleteLoad();
                OnCompleteLoad = null;
            }

            AssetBundleManager.OnDLFailed = null;
        }

        public void LoadFail(string error)
        {
            Debug.LogError(error);
            loadFailed = true;
        }

        /// <summary>
        /// Constructs a BundleLogic, which rereads the XML, and throws KeyNotFoundException if no
        /// entry exists for name.
        /// </summary>
        public static AssetBundle getAssetBundle(BundleManager.BundleName name)
        {
            BundleLogic bnd = new BundleLogic();


            BundleLogic.bundleInfo info = bnd.getBundleInfo()[name];
            AssetBundle target = AssetBundleManager.getAssetBundle(CommonUrl + info.bundleName, info.version);

            return target;
        }
        
    }

    void Awake()
    {
        logic = new BundleLogic();
        RandomMessage();
    }
    IEnumerator Start () 
    {
      // Set before loading starts so that progress reports from the first download reach the UI.
      AssetBundleManager.OnDLProgress = updateProgress;
      yield return StartCoroutine(logic.LoadBundles());
    }

    public void updateProgress(float p)
    {
        progress.value = p;
        // Below 1 the label shows the counter, e.g. "3/43" at the third of 43 entries; 1 or more
        // calls patching instead.
        if (p < 1)
        {
            progressLabel.text = string.Format("{0}/{1}", logic.bIdx, logic.bundleCount);
        }
        else
        {
            patching();
        }
    }
        
    public	void	patching(){
	}

    /// <summary>
    /// 로딩씬 진행중인 메시지 출력
    /// </summary>
    public UILabel randomMent;

    private enum eRandomMentType
    {
        RESOURCE_DOWN_MENT_1,
        RESOURCE_DOWN_MENT_2,
        RESOURCE_DOWN_MENT_3,
        RESOURCE_DOWN_MENT_4,
        RESOURCE_DOWN_MENT_5,
        RESOURCE_DOWN_MENT_6,
        RESOURCE_DOWN_MENT_7,
        MAXCOUNT
    }

    #region For WaitResourceDownloadScene
    private void RandomMessage()
    {
        StartCoroutine(StartRandomMessage());
    }
    private IEnumerator StartRandomMessage()
    {
        while (true)
        {
            // The integer Range excludes its maximum, so indices are 0 to 6 across the seven
            // message keys, whose enum names serve as localization keys.
            int randomIndex = UnityEngine.Random.Range((int)0, (int)eRandomMentType.MAXCOUNT);
            randomMent.text = Localization.Get(((eRandomMentType)(randomIndex)).ToString());
            // The message changes every two seconds until Unity stops the coroutine with its
            // object.
            yield return new WaitForSeconds(2.0f);
        }
    }
    #endregion
  
}
