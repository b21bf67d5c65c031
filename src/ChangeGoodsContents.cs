using UnityEngine;

public class ChangeGoodsContents : MonoBehaviour
{
	public UILabel changeValueLabel;		//재화 바뀌는 수치..
	
	public UITweener[] effectTweeners;		//재화 바뀌는 case 에 사용...
	
	void OnEnable()
	{
	}

	/// <summary>
	/// 재화 바뀌는 수치와 이펙트를 보여준다..
	/// </summary>
	/// <param name="_changeValue">Change value.</param>
	public void SetChangeEffect(string _changeValue)
	{
		string _plusValue = string.Empty;
		// The text must be an integer string; otherwise Convert throws. Positive values get a "+"
		// sign, for example "50" becomes "+50", while negative values already carry "-".
		int changeValue = System.Convert.ToInt32(_changeValue);
		if(changeValue > 0)		_plusValue = "+";
		this.changeValueLabel.text = string.Format("{0}{1}",_plusValue,_changeValue);
		
		//재화 증감 이펙트.. 밸류 텍스트랑.. 넣쳐줌..
		for(int i = 0; i < this.effectTweeners.Length; i ++)
		{
			// Each tween is rewound first, so repeated changes replay from the start instead of
			// continuing.
			this.effectTweeners[i].ResetToBeginning();
			this.effectTweeners[i].PlayForward();
		}
	}
}
