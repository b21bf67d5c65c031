/*
 * Album key package using ChargePKUnit behavior unchanged.
 */
using UnityEngine;

public class PK_AlbumKey : ChargePKUnit
{
}
