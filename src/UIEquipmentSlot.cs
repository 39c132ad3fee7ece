using UnityEngine;

/// <summary>
/// Slot designed to be used with the InvEquipment script.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Item currently held by this slot
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	// Retrieve the item from the slot
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the incoming item is handed back so nothing is lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
