/// <summary>
/// A span of time as hours, minutes and seconds; hours are not wrapped at a day.
/// </summary>
public class TimeMobie
{
    public int hour;
    public int minute;
    public int second;

    public TimeMobie(long totalSecond)
    {
        hour = (int)(totalSecond / 3600);
        minute = (int)(totalSecond / 60 % 60);
        second = (int)(totalSecond % 60);
    }

    /// <summary>
    /// For example 3725 seconds read "01:02:05".
    /// </summary>
    public override string ToString()
    {
        return hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
    }
}
