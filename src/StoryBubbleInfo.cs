/// <summary>
/// One row of a bubble story file (XmlParser). The values are text; StoryBubbleScript parses them.
/// </summary>
public class StoryBubbleInfo
{
    public string isClearBubbles = "false";
    public string SFX = string.Empty;
    public string isUseCamEffect = "false";
    public string BubbleType = string.Empty;
    public string BubblePosType = string.Empty;
    public string BubbleScale = string.Empty;
    public string FontSize = string.Empty;
    public string Script = string.Empty;
    public string ObjectType = string.Empty;
}
