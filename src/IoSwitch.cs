/*
 * Switch whose interaction flips an on/off state, updates the prompt label and sets an animator
 * flag, unless it is locked. Subclasses hook in through two empty virtuals. GetAffectedLights runs
 * from PropertyOverrides only for IoLightswitch, and PerformLightsInteraction runs on each toggle.
 */
using UnityEngine;

public class IoSwitch : InteractableObject {
	public bool isOn = false;
	public bool isLocked = false;
	// Interactable messages
	public string labelString = "Switch";
	public string switchOnString = "Switch on";
	public string switchOffString = "Switch off";
	public string lockedString = "It's locked";
	
	// Inherited Functions
	public override void PropertyOverrides() {
		kind = InteractionObjectKind.switcher;
		
		// A zero count is read as unset and becomes -1.
		if(0 == maxInteractions) maxInteractions = -1;
		if(string.IsNullOrEmpty(labelText)) labelText = labelString;
		if(typeof(IoLightswitch) == GetType()) {
			GetAffectedLights();
		}
	}
	
	public override void PerformInteraction() {
		if(isLocked) {
			labelText = lockedString;
			DisplayLabel(labelText);
		}
		else {
			ToggleState();
		}
		
		doInteraction = false;
	}
	
	public override void ToggleState() {
		isOn = !isOn;
		
		// The label names the next action, so once on it offers to switch off.
		if(isOn) labelText = switchOffString;
		else labelText = switchOnString;
		
		PerformLightsInteraction();	
		DisplayLabel(labelText);

		if(animator != null) animator.SetBool("isOn", isOn);
	}
	public virtual void GetAffectedLights() {}
	public virtual void PerformLightsInteraction() {}
	// End inherited overrides
}
