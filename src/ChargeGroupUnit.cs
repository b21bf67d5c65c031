/*
 * Empty MonoBehaviour base that ChargeGoldTap extends.
 */
using UnityEngine;

public class ChargeGroupUnit : MonoBehaviour 
{
}
