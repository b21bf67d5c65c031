/*
 * Unity component exposing a parameterless PlayEffect method for other scripts to call.
 */
using UnityEngine;

public class ChangeLookEffect : MonoBehaviour
{
    public void PlayEffect()
    {
    }
}
