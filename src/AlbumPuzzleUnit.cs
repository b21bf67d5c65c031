using UnityEngine;

/// <summary>
/// 앨범 내에서 퍼즐조각 - 스토리해금을 조정
/// </summary>
public class AlbumPuzzleUnit : MonoBehaviour {

	public CommonDefine.eCharacterType _puzzleCharacterType;

	public UITweener diableTweener;

	private void OnEnable()
	{
		diableTweener.enabled = false;

		// Subscribed only while enabled, so only visible pieces react to a purchase.
		EventManager.EVENT_OPEN_PUZZLE += OnBuyStoryEvent;
	}

	private void OnDisable()
	{
		EventManager.EVENT_OPEN_PUZZLE -= OnBuyStoryEvent;
	}

	// 이벤트로 캐릭터를 받아서 만약 해당 캐릭이라면, 퍼즐을 끄고 하기 일
	// 챕터, 캐릭터와 함께 스토리 페이지로 이동시킨다.
	// 해당 스토리 페이지에 있는 스토리 버튼까지 Lock을 풀어준다.
	private void OnBuyStoryEvent(CommonDefine.eCharacterType _characterType)
	{
		// Every piece hears each purchase, and only the matching character reacts.
		if (_characterType.Equals (this._puzzleCharacterType)) 
		{
			ShowDisablePuzzleEffect ();

			AlbumSceneManager.Instance.OpenStory (_characterType);
		}
	}

	/// <summary>
	/// 구매 직후 - 퍼즐구매 이벤트 발동시 퍼즐 디스에이블 하는 함수 - 함수 적용 할 퍼즐에 대입
	/// </summary>
	private void ShowDisablePuzzleEffect()
	{
		diableTweener.enabled = true;
		// The tween is reset first so that it replays from the start each time.
		diableTweener.ResetToBeginning ();
		diableTweener.PlayForward ();
	}

	public void SetPuzzle (int _chapterNum)
	{
		AlbumChapterInfo curInfo = AlbumSceneManager.Instance.curSelectAlbumInfo;

		// 현재 캐릭터가 특정 챕터의 기본 포함 스토리라면
		if(IsContainShowCharacter(curInfo.DefaultShowCharacter))
		{
			this.gameObject.SetActive (false);
			return;
		}

		// This key format must stay identical to the one used in AlbumStoryUnits and
		// AlbumStoryController, or purchases will not match.
		string _playerString = string.Format("ISBuyAlbumStory_{0}_{1}_{2}", Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType, _chapterNum, this._puzzleCharacterType);
		string _getData = Singleton<GameBase>.Instance.dataManager.GetData(_playerString, "false");
		this.gameObject.SetActive(!System.Convert.ToBoolean(_getData));
	}

	public bool IsContainShowCharacter(string _showCharInfo)
	{
		// Entries are compared exactly, so a space after a comma stops them from matching.
		string[] devided = _showCharInfo.Split(new char[]{','});

		foreach(string str in devided)
		{
			if(str.Equals(this._puzzleCharacterType.ToString()))
			{
				return true;
			}
		}

		return false;
	}


}
