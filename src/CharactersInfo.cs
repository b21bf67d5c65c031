/*
 * On Start, loads the character list for the current language from an XML data file under Datas,
 * replacing the empty list the field starts with.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharactersInfo : MonoBehaviour 
{
    public class CharactersData
    {
        public int Index;

        public string FirstName = string.Empty;
        public string LastName = string.Empty;

        public string FaceName_1 = string.Empty;
    }

    private List<CharactersData> characterInfoList = new List<CharactersData>();

	// Use this for initialization
	void Start () 
    {
        LoadXml();
	}

    private void LoadXml()
    {
        // The language folder is part of the path, so each language needs its own
        // CharactersInfoData file.
        characterInfoList = XmlParser.Read<CharactersData>(string.Format("Datas/{0}/CharactersInfoData", Global_Base.GetLanguageFileString_B()), false, false, false);
    }
}
