using UnityEngine;

public class IoPickup : InteractableObject {
	public bool allowPickup = false;
	public bool allowCloseup = false;
	public AudioSource audioSource;
	public AudioClip pickUpClip;
	public AudioClip dropOnFloorClip;
	public AudioClip dropOnCarpetClip;
	public MainMenuScript mainMenuScript;
	
	public void pickUp() {
		audioSource.Pause();
		audioSource.clip = pickUpClip;
		audioSource.Play();
	}
	public void dropOnFloor() {
		audioSource.Pause();
		audioSource.clip = dropOnFloorClip;
		audioSource.Play();
	}
	public void dropOnCarpet() {
		audioSource.Pause();
		audioSource.clip = dropOnCarpetClip;
		audioSource.Play();
	}
	void OnCollisionEnter(Collision collision) { 
		// if all this isn't true when you hit something, play the drop sound. mainMenuScript.getHasGameStarted() is because the game plays sounds on start because things collide with each other.
		if(mainMenuScript.getHasGameStarted() == true && collision.gameObject.tag != "Player") {
			dropOnFloor(); 
		}
	}
	// Inherited functions
	public override void PerformInteraction() {
		if(allowPickup == true && playerControl != null) {
			// Renderers, colliders and physics are switched off only when the inventory accepted
			// the item; a full inventory leaves it in the world.
			if(playerControl.AddToInventory(inventoryItem)) {
			
				Debug.Log("AddToInventory");		
				// Hide the item and disable its colliders so it can't be interacted with while held.
				Renderer[] renderers = GetComponentsInChildren<Renderer>();
				foreach(Renderer r in renderers) {
					r.enabled = false;
				}
				Collider[] colliders = GetComponentsInChildren<Collider>();
				foreach(Collider c in colliders) {
					c.enabled = false;
				}
				// Disable gravity & kinematics so it doesn't fall or float away.
				Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
				foreach(Rigidbody rb in rbs) {
					rb.useGravity = false;
					rb.isKinematic = true;
				}
			} // if successfully added to inventory
		} // if allowed to be taken
		// Marks changes and ends the interaction even when pickup was refused.
		hasChanges = true;
		doInteraction = false;
	}
}
