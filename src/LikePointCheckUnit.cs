/*
 * Fills one card with a boy's name, profile picture, like progress and percentage, then styles it
 * as under-max or maxed. The rate is the character's attractiveness plus the girl's attraction
 * value, divided by the boy's maxLikeValue. A rate below 1 picks the NAFF sprites and colors, and
 * 1 or more picks the PERFECT ones.
 */
using System;
using UnityEngine;

public class LikePointCheckUnit : MonoBehaviour {
    private const string PROFILE_SPRITE_NAME_HEADER = "profile_p9_";
    private const string NAFF_VALUE_BG_NAME = "percent_p9_1";
    private const string PERFECT_VALUE_BG_NAME = "percent_p9_2";
    private const string NAFF_TYPE_BG_NAME = "tag_p9_1";
    private const string PERFECT_TYPE_BG_NAME = "tag_p9_2";

    /// <summary>
    /// The members index typeColorArr, so the inspector array needs at least four colors in this
    /// order.
    /// </summary>
    private enum eColorType {
        NaffType,
        PerfectType,
        NaffValue,
        PerfectValue,
        Undefine
    }

    public Color[] typeColorArr;
    public UILabel characterName;
    public UILabel curAttractiveType;
    public UILabel attractiveValue;
    public UIProgressBar progress;
    public UISprite attractiveTypeBG;
    public UISprite attractiveValueBG;
    public UISprite characterPic;

    public void SetBoyUnit(CommonDefine.eCharacterType _boyType) {
        characterName.text = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(_boyType);
        // Sprite numbers are one-based, so type 0 gives "profile_p9_1".
        characterPic.spriteName = string.Format("{0}{1}", PROFILE_SPRITE_NAME_HEADER, (int)_boyType + 1);
        progress.value = this.GetLikeValueRate(_boyType);
        // The percentage comes from the progress value, so 0.456 becomes 46. Convert.ToInt32
        // rounds halves to even.
        attractiveValue.text = Convert.ToInt32(progress.value * 100f).ToString();

        // A rate of exactly 1 counts as maxed.
        if (this.GetLikeValueRate(_boyType) < 1f) {
            SetSpriteAndColor(true);    
        }
        else {
            SetSpriteAndColor(false);
        }
    }

    /// <summary>
    /// Both styles set the same four widgets, so switching style fully overwrites the previous one.
    /// </summary>
    public void SetSpriteAndColor(bool _isNaff) {
        if (_isNaff) {
            attractiveValueBG.spriteName = NAFF_VALUE_BG_NAME;
            attractiveTypeBG.spriteName = NAFF_TYPE_BG_NAME;
            curAttractiveType.color = typeColorArr[(int)eColorType.NaffType];
            attractiveValue.color = typeColorArr[(int)eColorType.NaffValue];
            curAttractiveType.text = Localization.Get("LIKE_POINT_TYPE_2");
        }
        else {
            attractiveValueBG.spriteName = PERFECT_VALUE_BG_NAME;
            attractiveTypeBG.spriteName = PERFECT_TYPE_BG_NAME;
            curAttractiveType.color = typeColorArr[(int)eColorType.PerfectType];
            attractiveValue.color = typeColorArr[(int)eColorType.PerfectValue];
            curAttractiveType.text = Localization.Get("COMMON_END_TYPE_1");
            Debug.Log(Localization.Get("COMMON_END_TYPE_1"));
        }
    }

    private float GetLikeValueRate(CommonDefine.eCharacterType _boyType) {
        CharacterInfoData boyInfo = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterInfo(_boyType);
        float girlAttractive = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterAttractive(_boyType);
        float resultAttractive = girlAttractive + Singleton<GameBase>.Instance.dataManager.characterData.GetGirlAttractionValue();
        // For example, attractiveness 30 plus a girl value of 20 over a max of 100 gives 0.5,
        // shown as 50 in the naff style.
        float result = resultAttractive / Convert.ToSingle(boyInfo.maxLikeValue);

        return result;
    }

    private float CalcCurAttractive(int _maxLikeValue, CommonDefine.eCharacterType _boyType) {
        float boyAttractive = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterAttractive(_boyType);
        float result = boyAttractive / Convert.ToInt32(_maxLikeValue);
        return result;
    }
}
