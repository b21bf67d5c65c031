/*
 * A LookCabinetController with nothing overridden, so it builds the same six-character list.
 */
using UnityEngine;

public class CoupleLookCabinet : LookCabinetController 
{
}
