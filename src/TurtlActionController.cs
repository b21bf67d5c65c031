/*
 * Drives the turtle Animator. It plays a random emotion clip while the draw button is usable, and
 * a result-egg clip whose sprite matches the drawn item type. Animator states are played by the
 * names of the eAniType values.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class TurtlActionController : MonoBehaviour {

    public Animator turAni;
    
    public UISprite resultEggSprite;

    private enum eAniType
    {
        TurtleEmotion_0,
        TurtleEmotion_1,
        TurtleEmotion_2,
        TurtleEmotion_3,
        TurtleEmotion_4,
        RaondomMaxCount,
        ResutEggAni,
    }

    public void EndAction()
    {
        Debug.Log("-----------------------GotyaSceneManager.Instance.IsUseGotyaBtn() : "+ GotyaSceneManager.Instance.IsUseGotyaBtn());
        // A new random clip plays only when the scene manager reports the draw button as usable.
        if (GotyaSceneManager.Instance.IsUseGotyaBtn())
        {
            PlayRandomAction();
        }
    }


    public void PlayRandomAction()
    {
        // Turning the Animator object off and back on restarts it before the new state plays.
        turAni.gameObject.SetActive(false);

        // The upper bound is exclusive, so only TurtleEmotion_0 to TurtleEmotion_4 can be picked.
        int randAni = Random.Range(0, (int)eAniType.RaondomMaxCount);

        eAniType aniType = (eAniType)randAni;

        turAni.gameObject.SetActive(true);
        turAni.PlayInFixedTime(aniType.ToString());             
    }

    public void DoResultAction(List<CommonDefine.eGotyaItemType> _eggType)
    {
        Debug.Log("============DoResultAction");
        StringBuilder sb = new StringBuilder();
        sb.Append("turtle_p12_egg");
        // Only the first item type is used, so the list must not be empty. For example, type value
        // 2 gives "turtle_p12_egg2".
        sb.Append((int)_eggType[0]);
        resultEggSprite.spriteName = sb.ToString();

        turAni.gameObject.SetActive(false);
        turAni.gameObject.SetActive(true);
        turAni.PlayInFixedTime(eAniType.ResutEggAni.ToString());
    }

    public void EndResultAction()
    {
        // The idle cycle restarts before the result effect is shown.
        EndAction();
        GotyaSceneManager.Instance.DoShowResultEffect();
    }

}
