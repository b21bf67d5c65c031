/*
 * Serializable condition entry pairing a key, conditions and message, plus an empty manager
 * subclass.
 */
using UnityEngine;
[System.Serializable]
public class ConditionInfo
{
    public string prefKey;
    public Conditions[] conditions;
    public string sendMessage;
}
public class AttendanceRewardManager : RConditionManager
{
}
