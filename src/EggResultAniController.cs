using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one egg-open animation for a prize draw and, on the last of a multi draw, starts the
/// closing effect.
/// </summary>
public class EggResultAniController : MonoBehaviour {
    public Animator eggResultAni;
    public UISprite[] eggSprite;

	private GotyaResultController endActionCallObj;
	public string resultSound;

    public float eggOpenSpeed = 0.3f;
    public float lastAniDelayTime = 3.0f;

    enum eEggSprite
    {
        /// <summary>
        /// Starts at 1 to match the 1-based sprite suffix in SetEggUI.
        /// </summary>
        Botton = 1,
        Top,
        Icon,
        MAXCount
    }

    void OnEnable()
    {
        // Every egg enabled at the time reacts to the shared end event, not only the one that
        // raised it.
        EventManager.EVENT_GOTYA_EFFECT_END += EventEndEffect;
    }

    void OnDisable()
    {
        EventManager.EVENT_GOTYA_EFFECT_END -= EventEndEffect;
    }

	/// <summary>
	/// Events the end effect.
	/// </summary>
    void EventEndEffect()
	{
		// Anim 재생
		eggResultAni.PlayInFixedTime("EndEggEffect");

		// 사운드 재생
		PlayResultSound();
    }

	/// <summary>
	/// Plays the result sound.
	/// </summary>
	public void PlayResultSound()
	{
		AudioController.Play( resultSound );
	}

    /// <summary>
    /// 알 하나만 까면
    /// </summary>
    /// <param name="_endActionCallObj">End action call object.</param>
    /// <param name="_eggIndex">Egg index.</param>
    /// 
    public void SetEggResult(GotyaResultController _endActionCallObj, int _eggIndex)
    {
        endActionCallObj = _endActionCallObj;
        SetEggUI(_eggIndex);
        eggResultAni.PlayInFixedTime("EggResult");
    }

    /// <summary>
    /// 알 여러개 까면
    /// </summary>
    /// <param name="_endActionCallObj">End action call object.</param>
    /// <param name="_eggType">Egg type.</param>
    /// <param name="_index">Index.</param>
    /// <param name="_isLast">If set to <c>true</c> is last.</param>
    /// 
    public IEnumerator SetMultiResult(GotyaResultController _endActionCallObj, int _eggType, int _index, bool _isLast)
    {


        endActionCallObj = _endActionCallObj;
        SetEggUI(_eggType);
        // Staggers eggs by index, e.g. index 3 at 0.3 s opens after 0.9 s.
        yield return new WaitForSeconds(_index * eggOpenSpeed);
        eggResultAni.PlayInFixedTime("EggMultipleResult");

        if (_isLast)
        {
            StartCoroutine(LastEffect(_endActionCallObj));
        }
    }

    IEnumerator LastEffect(GotyaResultController _endActionCallObj)
    {
        yield return new WaitForSeconds(lastAniDelayTime);
        _endActionCallObj.OnMultipleNextAni();
        // Raised after the controller's next animation; an empty event delegate throws here.
        EventManager.EVENT_GOTYA_EFFECT_END();
    }

    /// <summary>
    /// Sets the egg UI.
    /// </summary>
    /// <param name="_eggType">Egg type.</param>
    void SetEggUI(int _eggType)
    {
        System.Text.StringBuilder spriteName = new System.Text.StringBuilder();
        for (int i = 0; i < eggSprite.Length; i++)
        {
            // Names follow "egg_{type}_{n}" with n starting at 1 per sprite slot.
            spriteName.Append("egg_");
            spriteName.Append(_eggType);
            spriteName.Append("_");
            spriteName.Append(i + 1);
            eggSprite[i].spriteName = spriteName.ToString();
            // Cleared each pass so names do not build on the previous one.
            spriteName.Remove(0, spriteName.Length);
        }
    }

    public void OnEndEggAction()
    {
        endActionCallObj.OnNextAni();
    }
}
