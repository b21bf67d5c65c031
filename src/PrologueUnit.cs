/*
 * Empty base for the units PrologueGroupController activates in order.
 */
using UnityEngine;

public class PrologueUnit : MonoBehaviour {

}
