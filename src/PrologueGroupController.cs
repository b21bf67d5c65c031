/*
 * Plays prologue units one at a time. Start hides them all and shows the first, and each unit
 * calls SetEndPrologueUnit to hide or keep itself and show the next. Past the last unit, or with
 * an empty array, it moves to the next story page.
 */
using UnityEngine;

public class PrologueGroupController : StoryObjectUnit {

	enum ePrologueType{
		Start,
		Title,
		HeartScreenEffect,
		MAXCOUNT,
		Undefine
	}

	public PrologueUnit[] prologueUnitArr;
	int m_CurPrologueIndex = 0;

	// Use this for initialization
	void Start () {

		SetBGM ();

		InitPrologueUnit ();
		SetPrologueIndex ();
	}

	void SetBGM()
	{

	}

	void InitPrologueUnit()
	{
		m_CurPrologueIndex = 0;

		for (int i = 0; i < prologueUnitArr.Length; i++) {
			prologueUnitArr [i].gameObject.SetActive (false);
		}
	}

	void SetPrologueIndex(){
		if (m_CurPrologueIndex >= prologueUnitArr.Length) {
			StorySceneManager.Instance.OnNextEpisodePageBtn (false, -1);
			return;
		}

		prologueUnitArr [m_CurPrologueIndex].gameObject.SetActive (true);
	}

	public void SetEndPrologueUnit(bool _isActiveCurObj = false)
	{
		prologueUnitArr [m_CurPrologueIndex].gameObject.SetActive (_isActiveCurObj);

		m_CurPrologueIndex++;
		SetPrologueIndex ();
	}
}
