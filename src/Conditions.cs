/*
 * Serializable data holder pairing a condition type and a count with a scene type.
 */
using UnityEngine;

[System.Serializable]
public class Conditions
{
    public CommonDefine.eCondition conditionType;
    public int count;
    public CommonDefine.eScene showSceneType;
}
