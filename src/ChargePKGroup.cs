/*
 * Charge group type for packages that adds nothing to ChargeGroupUnit.
 */
using UnityEngine;

public class ChargePKGroup : ChargeGroupUnit
{
}
