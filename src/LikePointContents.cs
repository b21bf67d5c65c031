using UnityEngine;

public class LikePointContents : MonoBehaviour 
{
	public UITweener[] tweeners;	//필요한 트윈들...
	public UILabel pointLabel;		//따라간 호감도 라벨..
	
	public GameObject tweenGroup;		//트윈 그룹 오브젝트. 트윈 끝날 때, 오브젝트 off 해줌..
	
	void OnEnable()
	{
		// The group starts hidden and is shown only by StartLikePointEffect.
		OnEndEffect();
	}
	
	/// <summary>
	/// 호감도 라벨 이펙트 실행..
	/// </summary>
	/// <param name="_likePoint">Like point.</param>
	public void StartLikePointEffect(int _likePoint)
	{
		// Zero or negative points show no effect and play no sound.
		if(_likePoint <= 0)			return;
		
		AudioController.Play("effect_changeroom2");
		this.pointLabel.text = _likePoint.ToString();	//호감도 수치..
		this.tweenGroup.SetActive(true);
		for(int i = 0; i < this.tweeners.Length; i ++)
		{
			this.tweeners[i].ResetToBeginning();
			this.tweeners[i].PlayForward();
		}
	}
	
	/// <summary>
	/// 이펙트 끝 ..
	/// </summary>
	public void OnEndEffect()
	{
		this.tweenGroup.SetActive(false);
	}
}
