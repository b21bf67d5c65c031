/*
 * Uses LookCabinetController unchanged and declares no members of its own.
 */
using UnityEngine;

public class SpinOffLookCabinet : LookCabinetController {
}
