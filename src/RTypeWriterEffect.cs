/*
 * Coroutine that types a line into a UILabel one character per wait and plays a random typing
 * sound each step. Characters listed in skipWriter use skipEffectSpeed as their wait. StopEffect
 * shows the whole line at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RTypeWriterEffect : MonoBehaviour {
	public float writeEffectSpeed = 0.1f;
	public float skipEffectSpeed = 0.1f;
	public char[] skipWriter;
	public string[] typeSound;

	private UILabel m_CurLabel;
	private string m_CompleteMent;
	private List<char> m_SkipList = new List<char>(); 

	void OnEnable()
	{
		// Each enable appends skipWriter again; duplicates leave Contains results unchanged.
		for( int index = 0; index < skipWriter.Length; index++)
		{
			m_SkipList.Add(skipWriter[index]);
		}
	}

	public IEnumerator StartWriteEffect(UILabel _label, string _ment, Color _color, bool _isUseChar )
	{
		m_CurLabel = _label;
		m_CompleteMent = _ment;
		
		char[] mentArr = _ment.ToCharArray(); 
		m_CurLabel.color = _color;

		int mentCount = 0;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		float skipTimer = writeEffectSpeed;

		// The loop ends once the label holds the full line, whether it was typed out or set by
		// StopEffect.
		while(!m_CurLabel.text.Equals(_ment))
		{
			if(typeSound.Length > 0)
			{
				int soundValue = UnityEngine.Random.Range(0, typeSound.Length);
				if(!string.IsNullOrEmpty(typeSound[soundValue]))
				{		
					AudioController.Play(typeSound[soundValue]);
				}
			}

			if(_isUseChar && mentCount < mentArr.Length)
			{
				// The wait after each character is chosen by that character, so skipWriter
				// characters can pass faster or slower.
				if( !m_SkipList.Contains(mentArr[mentCount]))
				{
					skipTimer = writeEffectSpeed;
				}
				else
				{
					skipTimer = skipEffectSpeed;
				}

				sb.Append(mentArr[mentCount]);
				m_CurLabel.text = sb.ToString();
			}
			else
			{
				// Without _isUseChar, or once no characters remain, the whole line is shown at once
				// and the loop ends after one wait.
				m_CurLabel.text = _ment;
			}
	
			yield return new WaitForSeconds(skipTimer);

			mentCount++;
		}
	}

	public void StopEffect()
	{
		m_CurLabel.text = m_CompleteMent;
	}
}
