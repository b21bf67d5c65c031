/*
 * Wraps a response's raw data and error text. Success is decided once in the constructor, and
 * IsFailed is simply its negation.
 */
using UnityEngine;

public class DV_FB_Result
{
	
	protected bool m_IsSucceeded;          
	
	private string m_RawData = string.Empty;
	private string m_Error   = string.Empty;
	
	//생성자.
	public DV_FB_Result(string RawData, string Error)
	{
		// Success requires both an empty error and non-empty data; empty data with no error still
		// leaves the flag false.
		if( string.IsNullOrEmpty(Error) == true && string.IsNullOrEmpty(RawData) != true )
		{
			m_IsSucceeded = true;
			Debug.Log("DV_Facebook: 데이터 받아 오기 성공");
		
		}
	
		m_RawData     = RawData;
		m_Error       = Error;
		
		Debug.Log("DV_Facebook m_RawData: "+RawData);
		Debug.Log("DV_Facebook m_Error: "+Error);
		
	}
	
	
	public bool IsSucceeded
	{
		get { return m_IsSucceeded; }
	}
	
	public bool IsFailed
	{
		get { return IsSucceeded == false; }
	}
	
	public string RawData
	{
		get { return m_RawData; }                
	}
	
	public string Error
	{
		get { return m_Error; }                
	}
	
	
}
