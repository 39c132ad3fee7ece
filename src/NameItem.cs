/// <summary>
/// What one item-tray button is: one of the eight stock items, the shop button, or the toggle that
/// slides the tray in and out.
/// </summary>
public enum NameItem
{
    item1,
    item2,
    item3,
    item4,
    item5,
    item6,
    item7,
    item8,
    itemShop,
    enableItem
}
