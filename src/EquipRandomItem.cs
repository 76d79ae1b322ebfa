/// <summary>
/// When this script is added to an object with a collider, left clicking on it will equip a random item.
/// The selected character will equip this item, replacing whatever else was there in the same slot.
/// This simple script is purely for demonstration purposes.
/// </summary>

[UnityEngine.AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Inventory equipment component that will be assigned to every game object with a collider.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// On click, equip a randomly generated item.
	/// </summary>

	void OnClick ()
	{
		// With no equipment assigned, a click does nothing.
		if (equipment == null) return;

		// Items come only from the first database in InvDatabase.list; an empty list ends the
		// click.
		System.Collections.Generic.List<InvBaseItem> list = InvDatabase.list[0].items;

		if (list.Count == 0) return;
		int maxQ = 12; // quality is from 0 to 11
		// Index 0..Count-1, since the int overload excludes the max.
		int index = UnityEngine.Random.Range(0, list.Count);
		InvBaseItem bi = list[index];
		InvGameItem item = new InvGameItem(index, bi);
		// 12 yields qualities 0..11, and the new item replaces whatever is in its slot.
		item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, maxQ);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
