// Stand-in for the maker's coupon service: CouponManager sends a code to the coupon server (stubs/Server) and reports its rewards or failure code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class CouponManager : MonoBehaviour
{
    /// <summary>
    /// The failure code for an answer that did not arrive or could not be read.
    /// </summary>
    private const string NETWORK_FAIL = "N";

    public event Action<CouponServerData.Reward[]> OnReward;
    public event Action<string, string> OnFailed;

    public void CouponCheck(string code)
    {
        StartCoroutine(Check(code));
    }

    private IEnumerator Check(string code)
    {
        string url = string.Format("{0}coupon?code={1}&user={2}", GameServer.Url,
            Uri.EscapeDataString(code ?? string.Empty), Uri.EscapeDataString(CouponID.DeviceUserID()));
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Fail(NETWORK_FAIL, www.error);
            yield break;
        }

        string result;
        string message;
        List<CouponServerData.Reward> rewards = new List<CouponServerData.Reward>();
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(www.text))
            {
                JsonElement root = doc.RootElement;
                result = root.GetProperty("result").GetString();
                message = root.TryGetProperty("message", out JsonElement m) ? m.GetString() : string.Empty;
                if (root.TryGetProperty("rewards", out JsonElement list))
                {
                    foreach (JsonElement item in list.EnumerateArray())
                    {
                        CouponServerData.Reward reward = new CouponServerData.Reward();
                        reward.compIdx = item.GetProperty("compIdx").GetInt32();
                        reward.compCnt = item.GetProperty("compCnt").GetInt32();
                        rewards.Add(reward);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Fail(NETWORK_FAIL, e.Message);
            yield break;
        }

        if (result == GameServer.COUPON_OK)
        {
            Debug.Log("CouponManager: " + code + " gives " + rewards.Count + " reward(s)");
            if (OnReward != null)
            {
                OnReward(rewards.ToArray());
            }
        }
        else
        {
            Fail(result, message);
        }
    }

    private void Fail(string code, string message)
    {
        Debug.Log("CouponManager: failed " + code + " " + message);
        if (OnFailed != null)
        {
            OnFailed(code, message);
        }
    }
}
