/*
 * Registers its camera with the shared page effect manager each time it is enabled.
 */
using UnityEngine;

public class RParticleCam : MonoBehaviour {
	public Camera particleCam;
	void OnEnable()
	{
		Singleton<GameBase>.Instance.pageEffectManager.SetParticleCam(particleCam);
	}
}
