/*
 * Holds one reward entry, with its item index, amount and display text, as built from coupon
 * results.
 */
using UnityEngine;

public class RewardItemInfo
{
    public int canGetDataIndex;
    public int getValue;
    public string itemDesc = string.Empty;
}
