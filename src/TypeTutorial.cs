/// <summary>
/// Steps of the map-1 tutorial passed to Tutorial.ClickIndex; a name ending in "ed" reports that
/// the step shown before it was done.
/// </summary>
public enum TypeTutorial
{
    ChoseFirecracker,
    Update,
    Updated,
    Hellfire,
    Hellfired,
    Chosetarget,
    Chosetargeted,
    ChoseOnItem,
    ChoseOnItemed,
    ChoseItem1ed,
    ChoseItem2ed
}
