/*
 * Parses the UI input string into rateValue and logs it.
 */
using UnityEngine;

public class GotyaSceneTestRate : MonoBehaviour {
    
    [HideInInspector]
    public int rateValue;
    public void OnChangeValue(string _value)
    {
        // int.Parse throws on text that is not an integer.
        rateValue = int.Parse(_value);
        Debug.Log("rateValue" + rateValue);
    }
}
