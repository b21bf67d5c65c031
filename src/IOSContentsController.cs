/*
 * Each time this component is enabled, it deactivates every GameObject listed in iosShowObjArr.
 */
using UnityEngine;

public class IOSContentsController : MonoBehaviour
{
    public GameObject[] iosHideObjArr;

    public GameObject[] iosShowObjArr;

    private void OnEnable()
    {
        HideiOSObj();
    }

    private void HideiOSObj()
    {
        for (int i = 0; i < iosShowObjArr.Length; i++)
        {
            iosShowObjArr[i].SetActive(false);
        }
    }
}
