/// <summary>
/// Static, reassignable three-letter country codes for Korea, the USA, Japan and Taiwan.
/// </summary>
public class ISOCODE {
	
	public static string ISO_KOREA = "KOR";
	public static string IOS_US = "USA";
	public static string IOS_JAPAN = "JPN";
	public static string IOS_TAIWAN = "TWN";
}
