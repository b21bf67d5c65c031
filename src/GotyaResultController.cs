/*
 * Picks a gacha item type by a weighted random draw over the enabled item controllers, then builds
 * the result screen. It spawns one egg animation per drawn type under eggRoot and result rows
 * under resultUnitRoot. The egg controllers call back into OnNextAni to reveal the item panel, or
 * into OnMultipleNextAni to play the closing effect. ResetResult destroys every spawned egg and
 * row and hides both roots. It runs on enable, on OK and before a video-ad redraw, so each showing
 * starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GotyaResultController : MonoBehaviour
{
    /// <summary>
    /// Rebuilt by GetEnableGotya and then read by GetGotyaItemTypeByRate, so the band lookup only
    /// matches the list built by the latest call.
    /// </summary>
    private List<GotyaRateInfo> GotyaEnableItemList = new List<GotyaRateInfo>();

    public EggResultAniController m_EggResultObj;
	public GameObject eggRoot;
    public GameObject resultRoot;
    public GameObject resultItemRoot;
    public GotyaResultItem resultItemObj;
    public GameObject resultUnitRoot;
    public UIGrid eggGrid;
    public UIGrid itemGrid;
    public Animator ani_gotyaEffect;
    public GotyaItemController[] gotyaItemArr;

    public GameObject showMovADBtn;

    public TurtlActionController turtleActionCtrl;
	public UIGrid btnGrid;
    void OnEnable()
    {
        ResetResult();
    }

    void SetBtns(bool _isShowBtn)
    {
        showMovADBtn.SetActive(_isShowBtn);

		// Flags the button grid to lay itself out again, because showing or hiding the ad button
		// changes its children.
		btnGrid.repositionNow = true;
    }

    /// <summary>
    /// 확률에 의한 뽑기 리스트 처리
    /// </summary>
    /// <returns>The enable gotya.</returns>
    public CommonDefine.eGotyaItemType GetEnableGotya()
    {
        // Cleared first so that items disabled since the last draw drop out of the bands.
        GotyaEnableItemList.Clear();

        int totalPropapiltyNum = 0;
        for (int i = 0; i < gotyaItemArr.Length; i++)
        {
            if (gotyaItemArr[i].GetGotyaRateInfo().isEnableGotya)
            {
                // The total of all enabled rates becomes the exclusive upper bound of the random
                // roll.
                totalPropapiltyNum += System.Convert.ToInt32(gotyaItemArr[i].GetGotyaRateInfo().gotyaRate);
                GotyaEnableItemList.Add(gotyaItemArr[i].GetGotyaRateInfo());
            }
        }

        // If no item is enabled, or every enabled rate is zero, no roll is made and Undefine is
        // returned.
        if (totalPropapiltyNum.Equals(0))
        {
            return CommonDefine.eGotyaItemType.Undefine;
        }
        // The int overload of Random.Range excludes its maximum, so a total of 100 yields a value
        // from 0 to 99.
        int randValue = UnityEngine.Random.Range(0, totalPropapiltyNum);
        return GetGotyaItemTypeByRate( randValue );
    }

    /// <summary>
    /// 랜덤으로 나온 숫자 셋팅
    /// </summary>
    /// <returns>The gotya item type by rate.</returns>
    /// <param name="_randValue">Rand value.</param>
    private CommonDefine.eGotyaItemType GetGotyaItemTypeByRate(int _randValue)
    {
        // Returned only if no band contains the roll.
        CommonDefine.eGotyaItemType result = CommonDefine.eGotyaItemType.AlbumKey;
        int maxRange = 0;
        int minRange = 0;

        for (int i = 0; i < GotyaEnableItemList.Count; i++)
        {
            // Each enabled item owns the half-open band [minRange, maxRange). For example, rates
            // 50, 30 and 20 give the bands 0-49, 50-79 and 80-99, and a roll of 65 selects the
            // second item.
            maxRange += System.Convert.ToInt32(GotyaEnableItemList[i].gotyaRate);

            if (minRange <= _randValue && maxRange > _randValue)
            {
                result = GotyaEnableItemList[i].gotyaItemType;
                break;
            }
            minRange = maxRange;
        }
        return result;
    }

	/// <summary>
	/// 결과 보여주기
	/// </summary>
	/// <param name="_type">Type.</param>
	/// <param name="_showAdBtn">광고 버튼 여부</param>
    public void ShowResultEffect(List<CommonDefine.eGotyaItemType> _type, bool _showAdBtn)
    {
        SetBtns(_showAdBtn);
        resultRoot.SetActive(true);

        MakeResultAni(_type);
    }

    /// <summary>
    /// 범위 비교
    /// </summary>
    /// <returns><c>true</c>, if contain rand value was ised, <c>false</c> otherwise.</returns>
    /// <param name="_min">Minimum.</param>
    /// <param name="_max">Max.</param>
    /// <param name="_randValue">Rand value.</param>
    public bool IsContainRandValue(string _min, string _max, int _randValue)
    {
        // Both bounds are inclusive and are parsed with Convert.ToInt32, which throws on text that
        // is not a number.
        if (_randValue >= StringToInt(_min) && _randValue <= StringToInt(_max))
            return true;
        return false;
    }

    public int StringToInt(string _value)
    {
        return System.Convert.ToInt32(_value);
    }
        
    private void MakeResultAni(List<CommonDefine.eGotyaItemType> _type)
    {
        for (int i = 0; i < _type.Count; i++)
        {
            // One egg per drawn type, placed at the local origin with unit scale under eggRoot so
            // that eggGrid can position it.
            EggResultAniController newResultObj = Instantiate(m_EggResultObj) as EggResultAniController;
			newResultObj.transform.parent = eggRoot.transform;
            newResultObj.transform.localPosition = Vector3.zero;
            newResultObj.transform.localScale = Vector3.one;
            // A single result plays the one-egg animation. With several results, the egg at index
            // i opens i × eggOpenSpeed seconds after the start, and only the last egg is flagged
            // to run the closing effect.
            if (_type.Count <= 1)
                newResultObj.SetEggResult(this, (int)_type[i]);
            else
                StartCoroutine( newResultObj.SetMultiResult(this, (int)_type[i], i, (i == (_type.Count - 1))));
        }
        eggGrid.repositionNow = true;
    }

    public void SetResultObj(CommonDefine.eGotyaItemType _type, GotyaItemInfo _info = null )
    {
        GotyaResultItem newResultObj = Instantiate(resultItemObj) as GotyaResultItem;
        newResultObj.transform.parent = resultUnitRoot.transform;
        newResultObj.transform.localScale = Vector3.one;
        newResultObj.transform.localPosition = Vector3.zero;
        newResultObj.SetItemInfoUI(_type, _info );
    }

    public void OnNextAni()
    {
        // This guard means repeated calls only reposition and show the item panel once, until
        // ResetResult hides it again.
        if (!resultItemRoot.activeSelf)
        {
            itemGrid.repositionNow = true;
            resultItemRoot.SetActive(true);
        }
    }

    public void OnMultipleNextAni()
    {
        ani_gotyaEffect.PlayInFixedTime("GotyaEffect");
    }

    public void OnOkBtn()
    {
        // Ends the gacha and the turtle action, raises the result-end event, and only then clears
        // the spawned objects.
        GotyaSceneManager.Instance.GotyaEnd();
        turtleActionCtrl.EndAction();
        EventManager.EVENT_GOTYA_RESULT_END();
        ResetResult();
    }

    /// <summary>
    /// 영상 광고를 보고 다시 뽑기
    /// </summary>
    public void OnShowADBtn()
    {
        // Buttons are disabled before the screen is cleared and the ad-based draw starts.
        GotyaSceneManager.Instance.UseBtnEnable(false);
        ResetResult();
        GotyaSceneManager.Instance.OnGotyaByMov();
    }

    public void ResetResult()
    {
		// Unity's Destroy takes effect at the end of the frame, so enumerating the children while
		// destroying them does not skip any.
		foreach( Transform item in resultUnitRoot.transform )
		{
			Destroy( item.gameObject );
		}

		foreach( Transform egg in eggRoot.transform )
		{
			Destroy( egg.gameObject );
		}

		resultRoot.SetActive(false);
		resultItemRoot.SetActive(false);
    }
}
