/// <summary>
/// Holds one album chapter's data as strings; readers parse DecoRequire and ChapterNum into
/// numbers.
/// </summary>
public class AlbumChapterInfo {
	
	public string AlbumType = string.Empty;
	public string ChapterTitle = string.Empty;
	public string DecoRequire = string.Empty;
	public string DefaultShowCharacter = string.Empty;
	public string ChapterNum = string.Empty;
	
    public AlbumChapterInfo() {
    }
}
