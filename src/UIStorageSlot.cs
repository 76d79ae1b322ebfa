/*
 * Binds a UI item slot to index slot of storage; without storage it shows nothing and Replace
 * returns the given item.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
    public UIItemStorage storage;
    public int slot;

    protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

    protected override InvGameItem Replace(InvGameItem item) { return storage != null ? storage.Replace(slot, item) : item; }
}
