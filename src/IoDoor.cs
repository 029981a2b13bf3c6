using UnityEngine;

public class IoDoor : InteractableObject {
	// Specific to doors
	public string keyName = string.Empty; // Set in Inspector-- this is what key the component will accept
	public int keySize;
	public AudioSource audioSource;
	public AudioClip closedClip;
	public AudioClip openClip;

	// IoDoor's specific state
	private bool openingAnimation = false;
	private GameObject doorObject = null;
	public bool isOpen = false;
	public bool isLocked = false;
	private bool openAnimation = false;
	public float openingSpeed = 20;
	// Interactable messages
	public string labelString = "Door";
	public string lockedString = "Locked Door";
	public string openString = "Open Door";
	public string closeString = "Close Door";

	// Inherited Functions
	public void open() {
		audioSource.Pause();
		audioSource.clip = openClip;
		audioSource.Play();
	}
	public void tryOpen() {
		audioSource.Pause();
		audioSource.clip = closedClip;
		audioSource.Play();
	}
	public override void PropertyOverrides() {
		kind = InteractionObjectKind.door;
		// -1 is used here for doors that can be used any number of times.
		maxInteractions = -1;
	}
	
	/// <summary>
	/// A locked door keeps its state and only shows the locked message; an unlocked one toggles
	/// first so ToggleState can pick the label shown here.
	/// </summary>
	public override void PerformInteraction() {
		if(false == isLocked) {
			// PerformInteraction can set labelText before sending to ToggleState
			ToggleState();
		}
		else {// is locked
			labelText = lockedString;
		}
		DisplayLabel(labelText);
		
		doInteraction = false;
	}
	
	public override void ToggleState() {
		isOpen = !isOpen;
		
		if(isOpen) labelText = closeString;
		else labelText = openString;
		
		if(animator != null) animator.SetBool("isOpen", isOpen);
	
		hasChanges = true;	
	}
	// End inherited functions
	public string openWithKey(InteractableObject IObject) {
		// Both name and size must match; a matching name with any other size reports "wrongSize"
		// so the caller can tell the two failures apart.
		if(string.Equals(IObject.InventoryItemName, keyName) && IObject.getSizeLevel() == keySize) {
			// This door is the one that turns; LateUpdate only rotates while doorObject is set.
			doorObject = gameObject;
			// Perform opening "animation"
			openingAnimation = true;
			return "opened";
		}
		else if(string.Equals(IObject.InventoryItemName, keyName)) {
			return "wrongSize";
		}
		else {
			return "wrongKey";
		}
	}
	void LateUpdate() {
		if(openingAnimation == true && doorObject != null) {
			// Keeps turning until the y angle falls to 200 degrees or below; starting at exactly 0
			// lets the first step wrap it to about 360, so the door sweeps from 0 down toward 200.
			if(200f < doorObject.transform.eulerAngles.y || doorObject.transform.eulerAngles.y == 0 ) {
				doorObject.transform.Rotate(0,-(openingSpeed * Time.deltaTime),0);
			}
		}
	}
}
