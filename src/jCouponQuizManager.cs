/*
 * Validates coupon codes against a remote service through a chain of HTTP form posts. couponEnter
 * normalizes the typed code into currentAnswer, which later requests send as couponNum.
 * PurchaseVerification performs one post and passes the unescaped body to a callback. Each
 * callback parses the JSON code and starts the next post, moving from the check URL to the confirm
 * URL, whose success code ends with a reward log. regVerification separately posts the package
 * name to the registration URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using SA.Common.Pattern;
using MelviRia;


public class jCouponQuizManager : Singleton<jCouponQuizManager> {

	public  UIInput input_Coupon;
	public static string ServerURL_Cert		= "http://coupon.example/coupon/couponUs/excuteChkCoupon.ctv";	//쿠폰 인증 체크
	public static string ServerURL_Check	= "http://coupon.example/coupon/couponUs/excuteUseCoupon.ctv";	//사용 응답 체크
	public static string ServerURL_Confirm	= "http://coupon.example/coupon/couponUs/excuteUseCouponConf.ctv";//사용 확인 응답
	public static string ServerURL_Reg		= "http://coupon.example/coupon/init/excuteGenerateUser.ctv";

	/// <summary>
	/// Shared by every step of the chain, so a new couponEnter while a chain is pending changes the
	/// code that later requests send.
	/// </summary>
	string currentAnswer = string.Empty;
	string currentCode = string.Empty;

	public delegate void CouponCallBack(string packet);

	public void couponEnter(string couponCode)
	{
		checkAnswerAndReward(couponCode);
	}

	public IEnumerator regVerification(bool couponId) {
		WWWForm form = new WWWForm();
		form.AddField("packageNm", "com.example.game");
		WWW www = new WWW(ServerURL_Reg, form);

		yield return www;

		Debug.Log("www.error : " + www.error);		// 정상적으로 접속시에는 errot 가 null
		
		if (www.error != null)
			yield break;

		string resultString = Regex.Unescape(www.text); // 응답값 판단
		
		JSONObject json = new JSONObject(resultString,-2,false, false);
		
		if(json == null){
			Debug.LogError("Failed Result:" + resultString);
			yield break;
		}

		string code_ = json.GetField("code").str;
		
		// Only code Y logs the desc field returned by the registration call.
		if(code_.Equals("Y"))
		{
			string id_ = json.GetField("desc").str;
			Debug.Log(id_);
		}
	}

	void checkAnswerAndReward(string answer)
	{
		string answer_ = answer.Replace("-", "");

		// Codes shorter than ten characters once dashes are removed are ignored and leave
		// currentAnswer unchanged.
		if( answer_.Length < 10)
			return;

		string result_couponID = string.Empty;

		// 체크 유무에 따라서 달라짐.
		if(answer_.Length > 8)
		{
			// Example: "ABCD-EFGH-IJ" and "ABCDEFGHIJ" both become "ABCD-EFGH-IJ", as two groups
			// of four followed by the remainder.
			result_couponID = answer_.Substring(0, 4) + "-" + answer_.Substring(4, 4) + "-" + answer_.Substring(8,answer_.Length - 8);
		}
		else if(answer_.Length > 4)
		{
			result_couponID = answer_.Substring(0, 4) + "-" + answer_.Substring(4, answer_.Length - 4);
		}
		else
		{
			result_couponID = answer_;
		}

		currentAnswer = result_couponID;
		Debug.LogError("사코 : " + currentAnswer);
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	public void CouponIDCreate()
	{
	}

	public IEnumerator PurchaseVerification(string url, string answer, CouponCallBack callback, bool isUsed = false) {
		WWWForm form = new WWWForm();

		form.AddField("packageNm", "com.example.game");
		form.AddField("couponNum", answer );

		// certFlag=Y is sent only for the check step; the confirm step omits it.
		if(isUsed)
			form.AddField("certFlag","Y");
		
		WWW www = new WWW(url, form);
		
		yield return www;
		
		Debug.Log("www.error : " + www.error);		// 정상적으로 접속시에는 errot 가 null
		
		// On a network error the chain stops without calling back, so no further step runs.
		if (www.error != null)
			yield break;
		
		string resultString = Regex.Unescape(www.text); // 응답값 판단
		
		callback(resultString);
	}
	private void PurchaseCallback(string packet) {
		
		Debug.LogError("Failed Result:" + packet);

		JSONObject json = new JSONObject(packet,-2,false, false);

		if(json == null){
			Debug.LogError("Failed Result:" + packet);
			return;
		}
		
		string desc_ = json.GetField("desc").str;
		string code_ = json.GetField("code").str;

		// Both codes continue to the check URL with certFlag; any other code ends the chain.
		if(code_.Equals("NUC"))	// 사용불가쿠폰.
		{
			StartCoroutine(PurchaseVerification(ServerURL_Check, currentAnswer,new CouponCallBack(CheckCallback), true));
		}
		else if(code_.Equals("CTBU"))	// 이미 다운로드한쿠폰
		{
			StartCoroutine(PurchaseVerification(ServerURL_Check, currentAnswer,new CouponCallBack(CheckCallback), true));
		}
	}

	private void CheckCallback(string packet) {
		
		Debug.LogError("Failed Result:" + packet);
		
		JSONObject json = new JSONObject(packet,-2,false, false);
		
		if(json == null){
			Debug.LogError("Failed Result:" + packet);
			return;
		}
		
		string desc_ = json.GetField("desc").str;
		string code_ = json.GetField("code").str;
		
		// Only code Y moves on to the confirm URL.
		if(code_.Equals("Y"))	// 쿠폰 정상
		{
			StartCoroutine(PurchaseVerification(ServerURL_Confirm, currentAnswer,new CouponCallBack(ConfirmCallback), false));
		}
	}

	private void ConfirmCallback(string packet) {
		
		Debug.LogError("Failed Result:" + packet);
		
		JSONObject json = new JSONObject(packet,-2,false, false);
		
		if(json == null){
			Debug.LogError("Failed Result:" + packet);
			return;
		}

		string code_ = json.GetField("code").str;

		// Y here marks the last step; other codes end without any action.
		if(code_.Equals("Y"))    // 쿠폰 정상
		{
			Debug.Log("쿠본 지급 보상");
		}
	}
}
