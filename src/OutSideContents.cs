/*
 * Outside area controller for the wait room. It subscribes to ACTION_OPEN_CLOTH in DoStart and
 * unsubscribes in DoDisable. Start opens the cabinet when UIdata.isOpenCloth is set.
 * ShowClothCabinet is called by CabinetMyLookUnit.SelectItem to play the cabinet's item change
 * tween.
 */
using UnityEngine;

public class OutSideContents : WaitPlaceController 
{
	public ClothCabinetManager clothCabinetMngr;

	public UILabel episodeBtnTitle;
    
    public InviteBoyManager inviteBoyMngr;

    public DailyMissionPop dailyMissionPop;
    
	public override void DoStart () 
	{
		base.DoStart ();

		EventManager.ACTION_OPEN_CLOTH += OnClothCabinet;

		CheckEpisodeBtn();
	}

	public override void DoDisable()
	{
		base.DoDisable();

        EventManager.ACTION_OPEN_CLOTH -= OnClothCabinet;
    }
    
    void Start()
    {
        CheckOpenWindow();
    }
    
    void CheckOpenWindow()
    {
        if(Singleton<GameBase>.Instance.dataManager.UIdata.isOpenCloth)
        {
            // Clears the flag before opening, so the cabinet opens automatically only once per
            // request.
            Singleton<GameBase>.Instance.dataManager.UIdata.isOpenCloth = false;
            OnClothCabinet();
        }
    }
	
	void CheckEpisodeBtn()
	{
        // The title shows the ending text once the episodes are complete and the start text
        // otherwise.
        episodeBtnTitle.text = WaitRoomSceneManager.Instance.IsCompleteEpisode() ? Localization.Get("WAITROOM_ENDING_TITLE") : Localization.Get("WAITROOM_START_EPISODE");
	}

	public void OnClothCabinet()
	{
		clothCabinetMngr.SetShow(true);
    }

	//옷장 리스트 끝난 후 에니메이션.
	public void ShowClothCabinet()
	{
		clothCabinetMngr.OnSelectItemTween();
	}

    public void OnDailyMissionPopOpen()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(dailyMissionPop, false);
    }
}
