/*
 * Holds, as an inspector field, the scene type that a scene change should go to.
 */
using UnityEngine;
using static CommonDefine;

public class ChangeSceneUnit : MonoBehaviour {

    public eScene nextSceneType;
}
