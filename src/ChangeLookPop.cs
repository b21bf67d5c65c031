/*
 * Shows a look that was just applied. Callers fill itemName, attractionLabel, twitterValue,
 * changeLookBoyType and showType before opening. Opening hides both grids and then spawns a boy
 * model, a girl model or both under the matching root, according to showType. It also builds a
 * localized share message and plays a sound and a particle effect. The Twitter success handler is
 * attached only while the popup is enabled; a post that succeeds grants twitterValue gold, shows
 * an alert and hides the share button. Closing calls sendMsgObject's method when both the object
 * and the name are set.
 */
using UnityEngine;

public class ChangeLookPop : RPopupController
{
    /// <summary>
    /// These values index gridObj: girlGrid is 0 and boyGrid is 1, so the girl grid must be the
    /// first element.
    /// </summary>
    private enum eGridObjType
    {
        girlGrid,
        boyGrid,
		MAXCOUNT,
		Undefine
    }

	public enum eShowType
	{
		girl,
		boy,
		couple,
		specialLookBoy,
		specialLookGirl,
		MAXCOUNT,
		Undefine
	}

	[HideInInspector]
	public CommonDefine.eCharacterType changeLookBoyType;
	[HideInInspector]
	public eShowType showType;

	public GirlObjectUnit girlUnitData;
	public GameObject girlRoot;
	public GameObject boyRoot;
	public GameObject[] gridObj;

    public UILabel itemName;
	public UILabel attractionLabel;
	public int twitterValue;

	public UIGrid characterGrid;
	public GameObject twitterBtn;
	public UILabel shareValueLabel;
	public screenShot shareScreenShot;
	public UIGrid btnGrid;

	private string m_TwitterShareMent;

	/// <summary>
	/// Holds the pose taken from the spawned boy, so that a girl spawned after him in couple mode
	/// matches it. It stays Undefine until a boy has been spawned.
	/// </summary>
	CommonDefine.eCouplePoseType curCouplePoseType = CommonDefine.eCouplePoseType.Undefine;

	/// <summary>
	/// OnDisable removes the same handler, so the gold reward is hooked up only while the popup is
	/// active.
	/// </summary>
	void OnEnable()
	{
		Singleton<TwitterManager>.Instance.OnTwitterPostSuccess += OnShareSuccess;
	}
	
	void OnDisable()
	{
		Singleton<TwitterManager>.Instance.OnTwitterPostSuccess -= OnShareSuccess;
	}

	public override void OnOpenPopup()
	{
		base.OnOpenPopup();

		// All grids are hidden first, and each SetShow call below turns on only the grid it fills.
		InitObject();

		AudioController.Play( "effect_changelook1" );

		shareValueLabel.text = twitterValue.ToString();
		Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );

		// Each case picks a localized format. Girl, couple and special-girl formats take the item
		// name and attraction text. The boy format takes only the item name, and the special-boy
		// format takes the boy's name and then the item name.
		switch(showType)
		{
			case eShowType.girl:
			{
				m_TwitterShareMent = string.Format( Localization.Get( "Share_GirlLook_Normal" ), itemName.text, attractionLabel.text );

				SetShowGirlLookChange( false );
			}
			break;

			case eShowType.boy:
			{
				m_TwitterShareMent = string.Format( Localization.Get( "Share_BoyLook_Normal" ), itemName.text );

				SetShowBoyLookChange( false );
			}
			break;

			case eShowType.couple:
			{
				m_TwitterShareMent = string.Format( Localization.Get( "Share_CoupleLook" ), itemName.text, attractionLabel.text );

				SetShowCoupleLookChange();
			}
			break;

			case eShowType.specialLookBoy:
			{
				string boyName = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName( changeLookBoyType );

				m_TwitterShareMent = string.Format( Localization.Get( "Share_SpecialLook_Boy" ),
				                                   boyName,
				                                   itemName.text );
				
				SetShowBoyLookChange( false );
			}
			break;

			case eShowType.specialLookGirl:
			{
				m_TwitterShareMent = string.Format( Localization.Get( "Share_SpecialLook_Girl" ), itemName.text, attractionLabel.text );
				
				SetShowGirlLookChange( false );
			}
			break;
		}

		
		// Lays the grid out again after grids have been switched on or off.
		characterGrid.repositionNow = true;
	}

	void InitObject()
	{
		for( int i = 0; i < gridObj.Length; i++ )
		{
			gridObj[i].SetActive(false);
		}
	}

    public override void OnClosePopup()
    {
        base.OnClosePopup();

		// The message is relayed only when both a target and a method name were set.
		if ( sendMsgObject != null
			&& !string.IsNullOrEmpty( sendMsgMethodName ))
		{
			sendMsgObject.SendMessage( sendMsgMethodName );
		}
    }

	/// <summary>
	/// boy 보여주기.
	/// </summary>
	/// <param name="_isCoupleLook">If set to <c>true</c> is couple look.</param>
	private BoyObjectUnit SetShowBoyLookChange(bool _isCoupleLook)
	{
		// Spawns a copy of the boy prefab for changeLookBoyType under boyRoot, with zero offset
		// and unit scale. It uses the CoupleLook pose in couple mode and Maintain otherwise.
		gridObj[ (int)eGridObjType.boyGrid ].SetActive( true );
		BoyObjectUnit boyUnitData = GameObject.Instantiate( Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(changeLookBoyType) ) as BoyObjectUnit;
		boyUnitData.transform.parent = this.boyRoot.transform;
		boyUnitData.transform.localPosition = Vector3.zero;
		boyUnitData.transform.localScale = Vector3.one;
		curCouplePoseType = boyUnitData.couplePoseType;
		boyUnitData.SetPose(_isCoupleLook ? CommonDefine.eBoyPoseType.CoupleLook : CommonDefine.eBoyPoseType.Maintain, _isCoupleLook);
		boyUnitData.SetEmotion( (int)CommonDefine.eBoyEmotionType.Emotion_01);

		return boyUnitData;
	}

	/// <summary>
	/// Girl 보여주기.
	/// </summary>
	/// <param name="_isCoupleLook">If set to <c>true</c> is couple look.</param>
	private GirlObjectUnit SetShowGirlLookChange(bool _isCoupleLook)
	{
		gridObj[ (int)eGridObjType.girlGrid ].SetActive( true );
		// Clones the serialized girlUnitData template; this local variable shadows the field of
		// the same name.
		GirlObjectUnit girlUnitData = GameObject.Instantiate( this.girlUnitData ) as GirlObjectUnit;
		girlUnitData.transform.parent = this.girlRoot.transform;
		girlUnitData.transform.localPosition = Vector3.zero;
		girlUnitData.transform.localScale = Vector3.one;
		girlUnitData.SetEmotion(0);
		// Outside couple mode the girl's pose is Normal, whatever the boy's pose is.
		girlUnitData.SetChangeGirlPose( CommonDefine.eGirlLookType.NowLook, _isCoupleLook ? curCouplePoseType : CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default );

		return girlUnitData;
	}

	private void SetShowCoupleLookChange()
	{
		// The boy must be spawned first, because he sets curCouplePoseType, which the girl's pose
		// reads.
		BoyObjectUnit boyUnitData = SetShowBoyLookChange(true);
		GirlObjectUnit girlUnitData = SetShowGirlLookChange(true);
	}

	#region twitter
	private void OnShareSuccess()
	{
		// Gives gold by passing a positive amount as a string; SpinOffItemUnit passes a negative
		// amount to spend gold.
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue( CommonDefine.eGoodsType.Gold, twitterValue.ToString() );
		
	
		string multi = string.Format(Localization.Get("GET_GOLD"), twitterValue);
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), multi, Localization.Get("COMMON_OK"), string.Empty, false, false);

		// Hiding the share button removes the way to post again, and the button grid repositions
		// to close the gap.
		twitterBtn.SetActive( false );
		btnGrid.repositionNow = true;
	}

	public void OnShareTwitter()
	{

		shareScreenShot.takeScreenShotTexture();
		// Posts m_TwitterShareMent, which OnOpenPopup built, together with a screenshot texture.
		// Success comes back through OnTwitterPostSuccess.
		Singleton<TwitterManager>.Instance.OnTwitterScreenShotPosting( m_TwitterShareMent, shareScreenShot.takeScreenShotTexture() );
	}
	#endregion
}
