/// <summary>
/// What TimeDestroy does when its time is up: destroy the object, or only switch it off.
/// </summary>
public enum StypeDes
{
    Destroy,
    SetOff
}
