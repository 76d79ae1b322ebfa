/// <summary>
/// Example script showing how to equip randomly generated items to the selected character.
/// </summary>

[UnityEngine.AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : UnityEngine.MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Iterate through all items in the database and's equip them all.
	/// </summary>

	void Start()
	{
		// Runs once; with no IDs nothing is equipped, and the component removes itself either way.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			// Adds the equipment component when the object has none.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// The int Random.Range excludes the max, so 12 yields qualities 0..11.
			int maxQ = 12; // quality is from 0 to 11

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, maxQ);
					// The level is picked within the base item's own min and max.
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					equip.Equip(item);
				}
				else
				{
					// IDs missing from the database are logged and skipped; the rest still get
					// equipped.
					UnityEngine.Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// This script is no longer needed
		UnityEngine.Object.Destroy(this);
	}
}
