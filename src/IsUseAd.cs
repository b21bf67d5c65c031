/*
 * MonoBehaviour whose OnEnable handler has an empty body.
 */
using UnityEngine;

public class IsUseAd : MonoBehaviour
{
	private void OnEnable()
	{
	}
}
