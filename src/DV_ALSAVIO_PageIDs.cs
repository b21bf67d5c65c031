/*
 * Holds page identifiers as static, non-readonly strings: a main page and a game page for the
 * default region and for JP, US and TW. Any code can reassign them at run time.
 */
using UnityEngine;

public class DV_ALSAVIO_PageIDs  {

	public static string ALSAVIO_PAGE_ID    = "<FACEBOOK_PAGE_ID_MAIN>";
    public static string ALSAVIO_JP_PAGE_ID = "<FACEBOOK_PAGE_ID_MAIN_JP>";
    public static string ALSAVIO_US_PAGE_ID = "<FACEBOOK_PAGE_ID_MAIN_US>";
    public static string ALSAVIO_TW_PAGE_ID = "<FACEBOOK_PAGE_ID_MAIN_TW>";
	public static string _FENRERO_PAGE_ID    = "<FACEBOOK_PAGE_ID_GAME>";
	public static string _FENRERO_US_PAGE_ID = "<FACEBOOK_PAGE_ID_GAME_US>";
    public static string _FENRERO_JP_PAGE_ID = "<FACEBOOK_PAGE_ID_GAME_JP>";
    public static string _FENRERO_TW_PAGE_ID = "<FACEBOOK_PAGE_ID_GAME_TW>";

}
