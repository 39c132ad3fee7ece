/// <summary>
/// A moment (day counted from year 1, then the time of day) or, in TimeInGame.GetTimePlus, a span
/// to add; TimeInGame carries values that overflow into the next unit.
/// </summary>
public class IntityTime
{
    public int day;
    public int hour;
    public int minute;
    public int second;

    public IntityTime(int day, int hour, int minute, int second)
    {
        this.day = day;
        this.hour = hour;
        this.minute = minute;
        this.second = second;
    }
}
