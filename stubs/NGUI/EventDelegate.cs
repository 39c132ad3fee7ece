// Stand-in for NGUI: EventDelegate (a callback kept in a widget's event list).
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public bool Execute()
    {
        if (callback == null)
        {
            return false;
        }
        callback();
        return true;
    }
}
