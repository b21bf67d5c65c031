/// <summary>
/// One special-attendance reward row: SD character type, prize type and prize value, all as
/// strings.
/// </summary>
public class AttendanceUnit
{
	public string SDCharacterType;

	public string PrizeType;

	public string PrizeValue;
}
