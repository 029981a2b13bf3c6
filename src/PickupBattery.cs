using UnityEngine;

public class PickupBattery : IoPickup {
	// Unique properties for Battery object
	public PickupBattery() {}
	public override void PropertyOverrides() {
		// Battery object settings
		kind = InteractionObjectKind.pickup;
		allowPickup = true;
		// One interaction only; the item is picked up once.
		maxInteractions = 1;
		// Instances of InvBattery have internal default chargeMax and charge values initialized inside InvBattery(); i.e. nothing to do here
		inventoryItem = new InvBattery(); // takes optional floats
	}
}
