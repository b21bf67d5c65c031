/*
 * Shows exactly one cloud-provider button, the one whose array index matches eCloudType; Start
 * selects googleCloud, index 0.
 */
using UnityEngine;

public class LoginPop : MonoBehaviour {

    //====================== Cloud Type ========================
    public GameObject[] cloudBtns;
    enum eCloudType
    {
        googleCloud,
        iCloud,
        MAXCOUNT,
        Undefine
    }

	// Use this for initialization
	void Start () {
        SetCloudBtns(eCloudType.googleCloud);
	}

    private void SetCloudBtns(eCloudType _curCloudType)
    {
        for (int i = 0; i < cloudBtns.LongLength; i++)
        {
            cloudBtns[i].SetActive(i.Equals((int)_curCloudType));
        }
    }
}
