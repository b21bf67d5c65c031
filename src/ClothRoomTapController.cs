/*
 * Tab bar for the clothing room. Selecting a tab localizes its tip, tells every tab unit which tab
 * is selected, and activates only the cabinet object whose index equals the tab's enum value. The
 * default tab is reapplied on each enable.
 */
using UnityEngine;


public class ClothRoomTapController : MonoBehaviour
{
    private const string TIP_STRING_HEADER = "{0}_TIP";

    public enum eTapType
    {
        myLook = 0,
        coupleLook = 1,
        hisLook = 2,
        specialLook = 3,
        Undefine = 4
    }

    public ClothRoomTapUnit[] tapUnitArr;
    public GameObject[] cabinetObjArr;

    public ClothRoomTapController.eTapType defaultTapType;

    public UILabel tipLabel;
    
    void OnEnable()
    {
        OnTapBtn(defaultTapType);
    }

    public void OnTapBtn(ClothRoomTapController.eTapType _tapType)
    {
        // The key is the tab's enum name plus "_TIP"; for example, myLook becomes "myLook_TIP".
        tipLabel.text = Localization.Get(string.Format(TIP_STRING_HEADER, _tapType.ToString()));

        for(int i = 0; i < tapUnitArr.Length; i++)
        {
            tapUnitArr[i].OnSelectTap(_tapType);
        }

        SetShowCurCabinet(_tapType);
    }

    void SetShowCurCabinet(ClothRoomTapController.eTapType _tapType)
    {
        for(int i = 0; i < cabinetObjArr.Length; i++)
        {
            // cabinetObjArr must follow the order of eTapType for the right cabinet to appear.
            cabinetObjArr[i].SetActive(i.Equals((int)_tapType));
        }
    }
}
