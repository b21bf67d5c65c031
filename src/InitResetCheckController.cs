/*
 * When conditionMng reports that at least one day has passed, sets the daily bonus gotya value in
 * UIdata to 3.
 */
using UnityEngine;

public class InitResetCheckController : MonoBehaviour
{
    public RConditionManager conditionMng;


#region Check Daily Login
    private void CheckDaily()
    {
        //설정한 획득한 날짜 이상 지났을 경우 (1일)
        if (conditionMng.isPastOneDayMore(1))
        {
            Singleton<GameBase>.Instance.dataManager.UIdata.dailyBonusGotya = int.Parse("3");
        }
    }
#endregion
}
