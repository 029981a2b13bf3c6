using UnityEngine;

public class InvFlashlight : InventoryItem {
	/*
		InvFlashlight:
		
		A flashlight item that can be placed in an inventory.
		
		The flashlight can contain zero or one battery InventoryItems
	*/
	public InvFlashlight(bool SpawnWithFullBattery) {
		Boilerplate();
		if(SpawnWithFullBattery) AddSubitemToList(new InvBattery());
	}
	public override void Boilerplate() {
		AssignId();
		// Set before CreateSubitemList, otherwise the list would not be made.
		subitemsMax = 1; // only 1 battery at a time
		CreateSubitemList();
		type = ItemType.flashlight;
		name = "Flashlight";
		description = "A battery-powered flashlight";
	}
	public InvBattery GetBattery() {
		if(null == subitems) {
			Debug.Log("GetBattery: No subitems present");
			return null;
		}
		// loop thru the flashlight's subitems, return the 1st battery found
		for(int order = 0; order < subitems.Count; order++) {
			InventoryItem item = subitems[order];
			if(item is InvBattery) {
				return item as InvBattery;
			}
		}
		return null;
	}
}
