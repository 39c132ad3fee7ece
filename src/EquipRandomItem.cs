using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple example script showing how to equip a random item on a specific equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is drawn from.
		InvDatabase db = InvDatabase.list[0];
		List<InvBaseItem> list = db.items;

		if (list.Count == 0) return;

		const int maxQuality = 12;
		int baseItemIndex = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[baseItemIndex];

		// The item's position in that list is passed as its ID.
		InvGameItem item = new InvGameItem(baseItemIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
