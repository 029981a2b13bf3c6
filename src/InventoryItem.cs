using UnityEngine;
using System.Collections.Generic;

public class InventoryItem {
	// Local class variables
	public enum ItemType { flashlight, battery, key, note, misc, empty };
	/// <summary>
	/// Shared by all items; IDs begin at 1 and rise by one per item created during the run.
	/// </summary>
	public static int idStatic = 0; // To implement item ID's at creation

	// Class variables
	public int id;
	public ItemType type;
	public string name;
	public string description;
	public GameObject icon;
	public int subitemsMax = 0;
	public List<InventoryItem> subitems;

	// Class functions
	public virtual bool CreateSubitemList() {
		// A list exists only when subitemsMax is above zero, so items with 0 cannot hold subitems.
		if(0 < subitemsMax) {
			subitems = new List<InventoryItem>();
			return true; // it worked
		}
		else return false;
	}
	public virtual void Boilerplate() {
		AssignId();
		CreateSubitemList();
		// Set defaults
		type = ItemType.empty;
		name = string.Empty;
		description = string.Empty;
	}
	public void AssignId() {
		// Increment the static counter and use it as this item's ID
		id = ++idStatic;
	}
	public string GetIdAsString() {
		return id.ToString();
	}
	public int GetId() {
		return id;
	}
	public string GetDebugName() {
		return name + " (ID: " + GetIdAsString() + ")";
	}
	public virtual bool AddSubitemToList(InventoryItem itemToAdd) {
		// try to add stuff to my sub-list
		if(null == subitems) {
			Debug.Log("Could not add " + itemToAdd.name + " to " + name + ": No subitems list exists."); return false;
		}
		else if(subitems.Count >= subitemsMax) {
			Debug.Log("Could not add " + itemToAdd.name + " to " + name + ": Subitem list count exceeded."); return false;
		}
		else {
			subitems.Add(itemToAdd); return true;
		}
	}
}
