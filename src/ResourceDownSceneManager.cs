/*
 * Resource download scene: on enable it hides the icon ad view and, when a bundle logic object is
 * set, runs that object's LoadBundles coroutine.
 */
using UnityEngine;
using System.Collections;

public class ResourceDownSceneManager : RSceneController {

    int bgIdx = 0;
    string[] bgs = { "1", "2", "3" };
    public UILabel message;
    public UI2DSprite bg;
    private BundleManager.BundleLogic bundleMa;

    public override void SceneEnable()
    {
        base.SceneEnable();
        Singleton<GameBase>.Instance.SDKManager.iconAdView(false);

        if (bundleMa != null)
        {
            StartCoroutine(bundleMa.LoadBundles());
        }
    }

    IEnumerator BgChange(float nextTime)
    {
        // bgIdx keeps rising while the modulo wraps it over the three names, so the sprites cycle
        // 1, 2, 3, 1; each call waits nextTime seconds and then starts itself again.
        bg.sprite2D = Resources.Load<Sprite>("ResourceScene/png/" + bgs[bgIdx++ % bgs.Length]);
        yield return new WaitForSeconds(nextTime);
        StartCoroutine(BgChange(nextTime));
    }

    public void LoadEnd()
    {

    }
}
