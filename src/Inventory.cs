using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {
	public int slotsGenericMax = 10; // how many slots
	public float batteryIconSpacing = 0; // how for apart to space icons in HUD
	// internal variables
	public List<InventoryItem> slotsGeneric;
	public int slotsFree;
	private bool inventoryHasChanged = false;
	public InvFlashlight flashlightSlot;
	public Canvas inventoryCanvas;
	private List<GameObject> guiElements;

	public virtual void Start() {
		
		// Create the requested number of slots
		slotsGeneric = new List<InventoryItem>(slotsGenericMax);
		
		// all slots start free
		slotsFree = slotsGenericMax;
		
		// Prepare list of HUD elements
		guiElements = new List<GameObject>();
	}
	
	public virtual void Update() {
		if(inventoryHasChanged) {
			UpdateHud();
			inventoryHasChanged = false;
		}
	}
	
	public bool Add(InventoryItem item) {
		if(null == item) return false; // sanity checking
		
		// A flashlight goes to its own slot, replaces any held one, never uses a generic slot and
		// never triggers a HUD refresh.
		if(item is InvFlashlight) {
			flashlightSlot = (InvFlashlight)item;
			return true;
		}
		else if(false == IsFull()) {
			slotsGeneric.Add(item);
			slotsFree--;
			inventoryHasChanged = true;
			return true;
		}
		else {
			Debug.Log(item.GetDebugName() + " could not be added to inventory");
			return false;
		}
	}
	
	public bool CheckForItem(InventoryItem item) {
		// Check least crowded inventory first
		if(item is InvFlashlight && null != flashlightSlot) {
			return true;
		}
		
		// Then check larger...
		foreach(InventoryItem i in slotsGeneric) {
			if(i == item) {
				return true;
			}
		}
		
		// Return no items found, if we got here
		return false;
	}
	
	public int CountItemsOfType<T>() {
		int count = 0;
		foreach(InventoryItem item in slotsGeneric) {
			if(item is T) count++;
		}
		return count;
	}
	
	public InvBattery TakeOutBattery() {
		// Checks generic items for a battery, pulls it out, and returns it.
		foreach(InventoryItem item in slotsGeneric) {
			if(item is InvBattery) {
				// Returns right after removing, so changing the list inside the foreach does not
				// break the loop.
				slotsGeneric.Remove(item);
				slotsFree++;
				inventoryHasChanged = true;
				return item as InvBattery;
			}
		}		
		return null;
	}
	
	public bool IsFull() {
		// Check generic inventory slots
		if(slotsGeneric.Count >= slotsGenericMax) return true;
		
		// if none of the conditions above were met, return false...
		return false;
	}

	public void UpdateHud() {
		// The HUD is fully rebuilt on each change rather than updated in place.
		DestroyHud();
		InstantiateHud();
	}
	
	public void DestroyHud() {
		if(null == guiElements) return;
		foreach(GameObject g in guiElements) {
			Destroy(g);
		}
		guiElements.Clear();
	}
	
	public void InstantiateHud() {
		if(null == inventoryCanvas) {
			return;
		}
		// Makes a new list if the old one is empty, covering a HUD built before Start set it up.
		if(0 >= guiElements.Count) {
			guiElements = new List<GameObject>();
		}
		
		// Go through list of item, instantiate prefabs where they belong
		// For now, only doing batteries
		int batteryOrder = 0;
		float x = 0;
		float y = 0;
		float z = 0;
		Transform orientation = null;
		
		foreach(InventoryItem i in slotsGeneric) {
			// Only exact InvBattery instances with an icon are drawn; other items get no HUD
			// element.
			if(i.GetType() == typeof(InvBattery) && null != i.icon) { // For now, need to make sure the battery has an icon, assigned within the Inventory class.
				batteryOrder++;
				orientation = i.icon.transform;
				// Each battery is shifted by twice the spacing per position, e.g. spacing 5 puts
				// the 1st at +10 and the 2nd at +20 from the icon prefab's position.
				x = orientation.position.x + (batteryOrder*2 * batteryIconSpacing);
				y = orientation.position.y;
				z = orientation.position.z;
				Vector3 pos = new Vector3(x, y, z);
				
				GameObject currentGUIelement = (GameObject)GameObject.Instantiate(i.icon);
				currentGUIelement.transform.SetParent(inventoryCanvas.transform);
				currentGUIelement.transform.position = pos;
				
				guiElements.Add(currentGUIelement);
			}
		}
	}
}
