/*
 * Base fields shared by character controllers: a resource bundle name and the character type,
 * which starts as Undefine.
 */
using UnityEngine;

public class CharacterObjectController : MonoBehaviour
{
    public const string DECO_PREFAB_PATH_HEAD = "Prefab/CharacterPrefabs/CharacterDeco/{0}";

	public string resourceBundleName;
    public CommonDefine.eCharacterType thisCharacterType = CommonDefine.eCharacterType.Undefine;
}
