// Stand-in for NGUI's inventory classes: items, item databases, equipment, storage and the item slot.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem {
	public enum Slot { None, Weapon, Shield, Head, Body }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>
	/// What an attachment point of this slot shows while the item is equipped.
	/// </summary>
	public GameObject attachment;
}

[System.Serializable]
public class InvGameItem {
	public enum Quality { Junk, Poor, Plain, Common, Decent, Good, Fine, Great, Rare, Exotic, Heroic, Mythic }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.id = id;
		this.baseItem = baseItem;
	}

	public string name { get { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; } }
}

public class InvDatabase : MonoBehaviour {
	/// <summary>
	/// Every enabled database.
	/// </summary>
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	public static InvBaseItem FindByID(int id) {
		foreach(InvDatabase db in list)
			foreach(InvBaseItem item in db.items)
				if(item.id == id) return item;
		return null;
	}
}

/// <summary>
/// One item a slot; the attachment points of a slot among the children show its item.
/// </summary>
public class InvEquipment : MonoBehaviour {
	InvGameItem[] items = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip(InvGameItem item) {
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		return items[(int)slot];
	}

	/// <summary>
	/// Puts item in the slot and gives back what was there; an item of another slot is given back unequipped.
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if(item != null && item.baseItem.slot != slot) return item;
		InvGameItem previous = items[(int)slot];
		items[(int)slot] = item;
		foreach(InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if(point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		return previous;
	}
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) {
		return slot < items.Count ? items[slot] : null;
	}

	public InvGameItem Replace(int slot, InvGameItem item) {
		if(slot < 0 || slot >= maxItemCount) return item;
		while(items.Count <= slot) items.Add(null);
		InvGameItem previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

/// <summary>
/// A click swaps the item held on the cursor with the slot's; the label shows the slot's item.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour {
	public UILabel label;
	static InvGameItem mHeld;

	public static InvGameItem held { get { return mHeld; } }

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		mHeld = Replace(mHeld);
	}

	void Update() {
		InvGameItem item = observedItem;
		if(label != null) label.text = item != null ? item.name : "";
	}
}
