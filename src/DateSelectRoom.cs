/*
 * Layer controller for the date select room, adding nothing to its base.
 */
using UnityEngine;

public class DateSelectRoom : RLayerController {
}
