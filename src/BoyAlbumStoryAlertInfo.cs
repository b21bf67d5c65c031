/// <summary>
/// Plain text holder for an album story alert; AlbumType defaults to "Album_Nineteen".
/// </summary>
public class BoyAlbumStoryAlertInfo{
    public string ChapterNum;
	public string StoryBoy;
	public string Ment;

    public string AlbumType = "Album_Nineteen";
}
