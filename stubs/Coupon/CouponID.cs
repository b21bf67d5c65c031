// Stand-in for the maker's coupon service: CouponID, the coupon user of this device, kept in a file beside the PlayerPrefs.
using System;
using System.IO;
using UnityEngine;

public class CouponID : MonoBehaviour
{
    private const string FILE_NAME = "CouponUserID";

    public string UserID
    {
        get { return DeviceUserID(); }
    }

    /// <summary>
    /// Made once per device and kept, so a cleared PlayerPrefs does not make a new coupon user.
    /// </summary>
    internal static string DeviceUserID()
    {
        string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
        if (File.Exists(path))
        {
            string saved = File.ReadAllText(path).Trim();
            if (saved.Length > 0)
            {
                return saved;
            }
        }
        string id = Guid.NewGuid().ToString("N");
        File.WriteAllText(path, id);
        return id;
    }
}
