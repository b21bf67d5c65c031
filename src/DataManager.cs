/*
 * Keeps game save data as key/value strings in PlayerPrefs in two forms: each key under its own
 * entry, and all keys joined into one string under SAVE_DATE that mirrors the in-memory
 * dictionary. SaveCurData updates both forms and rewrites the joined string. GetData reads only
 * the per-key entry, and SaveCloud hands the joined string to CloudSaveManager.
 * SaveLocalDataByCloud runs the reverse path, wiping PlayerPrefs and rebuilding both forms from a
 * cloud string.
 */
using UnityEngine;
using static CommonDefine;
using System.Collections.Generic;
using System.Text;
using MelviRia;
using SA.Common.Pattern;

public class DataManager : MonoBehaviour
{  //게임 저장용 데이터 관리 class

    public CharacterData characterData;
    public StoryData storyData;
    public UIData UIdata;
    public GoodsData goodsData;
    public RConditionManager conditionData;

    public const string LOGIN_TYPE = "LoginType";
    public const string SAVE_DATE = "SAVE_DATA";
    [HideInInspector]
    public string saveStringSource; //데이터 불러오기용
    /// <summary>
    /// The joined format is '#key@value' per entry, so keys A=1 and B=2 give '#A@1#B@2'. Neither
    /// separator is escaped, so keys and values must not contain '#' or '@'.
    /// </summary>
    private char keySeparator = '#'; //키와 키 사이에 넣는 공백문자
    private char valueSeparator = '@';
    private Dictionary<string, string> SaveDataArr = new Dictionary<string, string>();

    private enum eDic
    {
        Key = 0,
        Val = 1
    };

    void Start()
    {
        ReadSaveDatas();
    }

    private void OnDisable()
    {
    }

    public MelviRia.JSONObject GetJsonData(string _filePath)
    {
        var jsonText = Resources.Load<TextAsset>(_filePath);
        Debug.Log(_filePath);

        string data = jsonText.text;
        MelviRia.JSONObject json = new MelviRia.JSONObject(data, -2, false, false);

        return json;
    }

    /// <summary>
    /// Key parts are concatenated without a separator, so ('Girl', '3') reads the key 'Girl3'. The
    /// default is returned when that key has never been stored.
    /// </summary>
    public string GetStringByKey(string _default, params string[] _key)
    {
        StringBuilder StrBuff = new StringBuilder();

        for (int i = 0; i < _key.Length; i++)
        {
            StrBuff.Append(_key[i]);
        }

        return GetData(StrBuff.ToString(), _default);
    }

    /// <summary>
    /// Convert.ToBoolean accepts only 'True' or 'False', ignoring case, so both the stored value
    /// and _default must be one of those. Anything else throws FormatException.
    /// </summary>
    public bool GetBooleanByKey(string _default, params string[] _key)
    {
        return System.Convert.ToBoolean(GetStringByKey(_default, _key));
    }

    //슬롯 관련 DataSet
    public void ReadSaveDatas()
    {
        // Rebuilds the dictionary from the joined string, and with nothing stored it stays empty.
        // Splitting '#A@1#B@2' on '#' gives an empty first element, which the loop skips.
        SaveDataArr.Clear();

        saveStringSource = PlayerPrefs.GetString(SAVE_DATE, string.Empty);

        if (string.IsNullOrEmpty(saveStringSource))
        {
            return;
        }
        string[] strArr = saveStringSource.Split(keySeparator);

        for (int i = 0; i < strArr.Length; i++)
        {
            if (string.IsNullOrEmpty(strArr[i]))
            {
                continue;
            }
            MakeSaveDataDic(strArr[i].Split(valueSeparator));
        }
    }

    /// <summary>
    /// Each entry must split into at least a key and a value, and keys must be unique. Index 1 is
    /// read directly, and Dictionary.Add throws on a repeated key.
    /// </summary>
    private void MakeSaveDataDic(string[] _DicEntity)
    {
        if (_DicEntity[(int)eDic.Key] == null || _DicEntity[(int)eDic.Val] == null)
        {
            return;
        }

        SaveDataArr.Add(_DicEntity[(int)eDic.Key], _DicEntity[(int)eDic.Val]);
    }

    public void SaveLocalData(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    public string GetLocalData(string _key, string _defaultValue)
    {
        return PlayerPrefs.GetString(_key, _defaultValue);
    }

    /// <summary>
    /// Writes the per-key entry, updates or inserts the dictionary entry, then rewrites the whole
    /// joined string, so each call costs a full serialisation.
    /// </summary>
    public void SaveCurData(string _key, string _value)
    {
        SaveLocalData(_key, _value);
        if (SaveDataArr.ContainsKey(_key))
        {
            SaveDataArr[_key] = _value;
        }
        else
        {
            SaveDataArr.Add(_key, _value);
        }

        SaveAllDatas();
    }

    /// <summary>
    /// Reads the per-key PlayerPrefs entry rather than the dictionary.
    /// </summary>
    public string GetData(string _key, string _defaultValue = "")//세이브 데이터 가져옴
    {
        return GetLocalData(_key, _defaultValue);
    }

    /// <summary>
    /// Stores conditionData.curServerTime under the FinalDate key; GameBase calls this from its
    /// OnDisable.
    /// </summary>
    public void WriteSaveDatas()//게임 종류시 현재 시간 저장(쿠폰 이벤트 등 재 접속 계산 용)
    {
        SaveCurData(eFinalSaveData.FinalDate.ToString(), conditionData.curServerTime.ToString());
    }

    /// <summary>
    /// Returns the same string it stores under SAVE_DATE, so SaveCloud uploads exactly what was
    /// saved locally.
    /// </summary>
    private string SaveAllDatas()
    {
        StringBuilder sb = new StringBuilder();

        int saveLength = 0;

        foreach (string key in SaveDataArr.Keys)
        {
            sb.Append(keySeparator);
            sb.Append(key);
            sb.Append(valueSeparator);
            sb.Append(SaveDataArr[key]);

            saveLength++;
        }
        
        PlayerPrefs.SetString(SAVE_DATE, sb.ToString());
        return sb.ToString();
    }

    public void SaveCloud()
    {
        string Data = SaveAllDatas();
        SA.Common.Pattern.Singleton<CloudSaveManager>.Instance.Save(Data);
    }
    
    /// <summary>
    /// Reads through GameBase's dataManager rather than this instance. With no stored value, the
    /// default 'Undefine' parses back to eLoginType.Undefine, while a stored name that is not in
    /// the enum makes Enum.Parse throw.
    /// </summary>
    public CommonDefine.eLoginType GetCurLoginType()
    {
        string LoginType = Singleton<GameBase>.Instance.dataManager.GetLocalData(DataManager.LOGIN_TYPE, CommonDefine.eLoginType.Undefine.ToString());

        CommonDefine.eLoginType type = (CommonDefine.eLoginType)System.Enum.Parse(typeof(CommonDefine.eLoginType), LoginType);

        return type;
    }
    /// <summary>
    /// Used while restoring from the cloud. The pair is added to the dictionary, then SaveCurData
    /// finds it present, writes the per-key entry and rewrites SAVE_DATE, and the character look is
    /// refreshed. All of this happens once per entry.
    /// </summary>
    private void MakeCloudDataToLocal(string[] _DicEntity)
    {
        if (_DicEntity[(int)eDic.Key] == null || _DicEntity[(int)eDic.Val] == null)
        {
            return;
        }

        SaveDataArr.Add(_DicEntity[(int)eDic.Key], _DicEntity[(int)eDic.Val]);
        SaveCurData(_DicEntity[(int)eDic.Key], _DicEntity[(int)eDic.Val]);
        Singleton<GameBase>.Instance.dataManager.characterData.RefreshGirlNormalLookItem();
    }

    public void SaveLocalDataByCloud(string _data)
    {
        // DeleteAll clears every PlayerPrefs key, LOGIN_TYPE included, so the login type is
        // written only after the loop has rebuilt the data.
        PlayerPrefs.DeleteAll();
        SaveDataArr.Clear();

        PlayerPrefs.SetString(SAVE_DATE, _data);

        string[] strArr = _data.Split(keySeparator);

        for (int i = 0; i < strArr.Length; i++)
        {
            if (string.IsNullOrEmpty(strArr[i]))
            {
                continue;
            }
            MakeCloudDataToLocal(strArr[i].Split(valueSeparator));
        }

        Singleton<GameBase>.Instance.dataManager.SaveLocalData(LOGIN_TYPE, CommonDefine.eLoginType.CloudLogin.ToString());
        StartCoroutine(BecomeInappManager.Instance.GetPurchasesList());
    }
}
