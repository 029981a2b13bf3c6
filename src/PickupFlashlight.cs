using UnityEngine;

public class PickupFlashlight : IoPickup {
	// Unique properties for Flashlight object
	public PickupFlashlight() {}
	public override void PropertyOverrides() {
		// You pick them up
		kind = InteractionObjectKind.pickup;
		// Flashlight object settings
		allowPickup = true;
		allowCloseup = false;
		maxInteractions = 1; // You can only pick it up once
		// Knowing that the game starts with a flashlight that has a full battery
		inventoryItem = new InvFlashlight(true); // if true is passed in, the battery contained within the object has default charge & draw rates
	}
}
