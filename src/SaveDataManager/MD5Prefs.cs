using UnityEngine;
using System.Text;
using System.Security.Cryptography;

namespace SaveDataManager {
	/// <summary>
	/// PlayerPrefs wrapper. Keys are stored as MD5 hashes and values as AES-encrypted strings, so
	/// both need to go through these helpers.
	/// </summary>
	public class MD5Prefs : MonoBehaviour {
		
		/// <summary>
		/// mValue를 AES 암호화합니다. 
		/// </summary>
		/// <returns>The string value.</returns>
		/// <param name="_value">Value.</param>
		public static string SecureStringValue(string _value)
		{
			string encValue = AES256Cipher.AES_encrypt(_value);
			return encValue;
		}

		/// <summary>
		/// DB에 저장할 키를 MD5로 암호화 한다.  
		/// </summary>
		/// <returns>The string key.</returns>
		/// <param name="_key">Key.</param>
		 public static string SecureStringKey(string _key)
		{
			string encValue = MD5HashFunc(_key);
			return encValue;
		}


		/// <summary>
		/// MD5로 암호화  
		/// </summary>
		/// <returns>The hash func.</returns>
		/// <param name="str">String.</param>
		public static string MD5HashFunc(string str)
		{
			StringBuilder sb = new StringBuilder();
			// ASCII encoding maps non-ASCII characters to '?', so keys that differ only in those
			// characters share one hash.
			byte[] data = Encoding.ASCII.GetBytes(str);
			byte[] result = new MD5CryptoServiceProvider().ComputeHash(data);
			for(var i=0;i<result.Length;i++)
			{
				// X2 gives 32 uppercase hex characters; the same key always hashes to the same
				// stored name.
				sb.Append(result[i].ToString("X2"));
			}
			
			return sb.ToString();
		}

		//*********** String ***********/
		public static void mSetString(string key, string value)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//키의 값을 AES 암호화 한다.
			string encValue = AES256Cipher.AES_encrypt(value);
			PlayerPrefs.SetString(enc_key, encValue);
		}

		// defaultValue = null
		public static string mGetString(string key, string defaultValue = null)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//MD5로 암호화된 키로 저장된 값을 가져온다.
			string encValue = PlayerPrefs.GetString(enc_key);
			// A missing or empty entry returns defaultValue without decrypting.
			if(string.IsNullOrEmpty(encValue)){
				return defaultValue;
			}
			//암호화된 값을 AES로 복호화 한다.
			string value = AES256Cipher.AES_decrypt(encValue);
			return value;
		}

		public static string GetDecValue(string _value)
		{
			// 암호화된 값을 AES로 복호화 한다.
			string value = AES256Cipher.AES_decrypt(_value);
			return value;
		}

		//*************Int***********//

		public static void mSetInt(string key, int value)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//키의 값을 AES 암호화 한다.
			string encValue = AES256Cipher.AES_encrypt(value.ToString());
			PlayerPrefs.SetString(enc_key, encValue);
		}

		public static int mGetInt(string key)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//MD5로 암호화된 키로 저장된 값을 가져온다.
			string encValue = PlayerPrefs.GetString(enc_key);
			if(string.IsNullOrEmpty(encValue)){
				return 0;
			}
			//암호화된 값을 AES로 복호화 한다.
			int value = int.Parse(AES256Cipher.AES_decrypt(encValue));
			return value;
		}
		//*************float***********//

		public static void mSetFloat(string key, float value)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//키의 값을 AES 암호화 한다.
			string encValue = AES256Cipher.AES_encrypt(value.ToString());
			PlayerPrefs.SetString(enc_key, encValue);
		}

		public static float mGetFloat(string key)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			//MD5로 암호화된 키로 저장된 값을 가져온다.
			string encValue = PlayerPrefs.GetString(enc_key);
			if(string.IsNullOrEmpty(encValue)){
				return 0f;
			}
			//암호화된 값을 AES로 복호화 한다.
			float value = float.Parse(AES256Cipher.AES_decrypt(encValue));
			return value;
		}

		/// <summary>
		/// The key is hashed here as well, so mHasKey agrees with the setters.
		/// </summary>
		public static bool mHasKey(string key)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			bool value = PlayerPrefs.HasKey(enc_key);
			return value;
		}

		public static void mDeleteKey(string key)
		{
			//DB에 저장할 키를 MD5로 암호화한다.
			string enc_key = MD5Prefs.MD5HashFunc(key);
			PlayerPrefs.DeleteKey(enc_key);
		}

	}
}
