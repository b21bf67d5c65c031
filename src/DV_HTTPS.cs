/// <summary>
/// The Facebook pages DV_FacebookMgr.ShowFacebookLikePage can open.
/// </summary>
public enum DV_HTTPS
{
    HTTP_ALSAVIO,
    HTTP_ALSAVIO_JP,
    HTTP_ALSAVIO_TW,
    HTTP_ALSAVIO_US,
    HTTP_FENRERO,
    HTTP_FENRERO_JP,
    HTTP_FENRERO_TW,
    HTTP_FENRERO_US
}
