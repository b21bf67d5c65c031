/*
 * Plays fade transitions over the page. StartEffect shows effectRoot and restarts one tweener.
 * OnEndEffect hides the root again and disables the finished tweener. The class also keeps a
 * particle camera registered from elsewhere and can toggle it.
 */
using UnityEngine;

public class RPageEffectManager : MonoBehaviour {
	public enum eEffectType
	{
		FadeIn,
		FadeOut,

		MAXCOUNT
	}

	public UITweener[] effectTweener;
	public GameObject effectRoot;

	private Camera m_CurParticleCam;
	
	void OnEnable()
	{
		for( int i = 0; i < effectTweener.Length; i++)
		{
			effectTweener[i].enabled = false;
		}

		InitObj();
	}
	
	public void InitObj()
	{
		this.effectRoot.SetActive(false);
	}
	
	public void OnEndEffect(UITweener _curTweener)
	{
		InitObj();
		_curTweener.enabled = false;
	}
	
	public void StartEffect(eEffectType _effectType)
	{
		this.effectRoot.SetActive(true);
		// effectTweener must follow eEffectType order: FadeIn at index 0 and FadeOut at index 1.
		effectTweener[(int)_effectType].enabled = true;
		effectTweener[(int)_effectType].ResetToBeginning();
		effectTweener[(int)_effectType].PlayForward();
	}

	// Particle Cam 지정
	public void SetParticleCam(Camera _particleCam)
	{
		m_CurParticleCam = _particleCam;
	}

	// Particle Cam 활성화 여부 지정
	public void SetParticleCamEnable( bool _isEnable )
	{
		if( m_CurParticleCam != null)
		{
			m_CurParticleCam.enabled = _isEnable;
		}
	}
}
