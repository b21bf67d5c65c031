/*
 * Fills one unlock-condition row with the required deco value in the localized value text, and
 * with an opening title built from the localized "<AlbumType>_HEAD" name and the chapter label for
 * the given index.
 */
using UnityEngine;

public class DecoInfoConditionUnit : MonoBehaviour {

	const string TITLE_KEY = "{0}_HEAD";
	public UILabel conditionValueLabel;
	public UILabel openTitleLabel;

	public void SetConditionUnit(AlbumChapterInfo _chapterInfo, int _chapterIndex)
	{
		conditionValueLabel.text = string.Format (Localization.Get ("DECO_INFO_DESC_DECO_VALUE"), _chapterInfo.DecoRequire );

		string title = Localization.Get(string.Format (TITLE_KEY, _chapterInfo.AlbumType));
		string chapter = string.Format( Localization.Get("COMMON_CHAPTER"), _chapterIndex );
		openTitleLabel.text = string.Format( Localization.Get("ALBUM_OPEN_TITLE"), title, chapter );
	}
}
