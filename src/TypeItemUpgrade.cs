/// <summary>
/// The item the map-1 tutorial asks for; Tutorial.itemClick holds the value and ChoseItem compares
/// it with 1 (item1) and 2 (item2).
/// </summary>
public enum TypeItemUpgrade
{
    SheldFCMelee = 1,
    SheldFCRangeDamage = 2
}
