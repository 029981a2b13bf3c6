using UnityEngine;

public class PlayerCharacterController : MonoBehaviour {
	/*
		This is the controller for the player object when controlling it through the keyboard.
	*/

	// Our tags
	public string walkableTag;
	
	// State
	bool isRunning = false;
	bool isCrouching = false;
	bool isJumping = false;

	// Character Controller
	public GameObject PlayerRigidBody;
	Rigidbody rb;

	// Speeds		
	float currentSpeed;
	public float walkSpeed = 10;
	public float runSpeed = 15;
	public float strafeSpeedMulti = 1;

	// Jump
	public float jumpForce = 1;

	// Use this for initialization
	void Start() {
		// Lock Cursor
		Cursor.lockState = CursorLockMode.Locked;
		
		// Only logs; rb stays unset and nothing searches this object.
		if(null == PlayerRigidBody) {
			Debug.Log("No gameobject for PlayerRigidBody specified in " + name + ". Looking for in self...");
		} else {
			rb = PlayerRigidBody.GetComponent<Rigidbody>();
			if(null == rb) {
				Debug.LogWarning("No RigidBody Component in " + PlayerRigidBody.name + " found, for use in " + name + ".");
			}
		}
		currentSpeed = walkSpeed;
	}
	
	// Update is called once per frame
	void Update() {
		float forwardSpeed = Input.GetAxis("Vertical") * currentSpeed;
		float sideSpeed = Input.GetAxis("Horizontal") * currentSpeed;
		
		// Scaled by frame time so speed is per second, e.g. walkSpeed 10 at 0.02 s moves 0.2
		// units.
		forwardSpeed *= Time.deltaTime;
		sideSpeed *= Time.deltaTime;
		
		// Translations
		transform.Translate(sideSpeed, 0, forwardSpeed);	
		
		// Reset to walking speed every frame, so runSpeed is never used.
		currentSpeed = walkSpeed;
			
		// Cancel escape
		if(Input.GetButton("Cancel")) {
			// Only unlocks the cursor; nothing here locks it again.
			Cursor.lockState = CursorLockMode.None;
		}
	}

	void OnCollisionEnter(Collision collision) {
		foreach(ContactPoint contact in collision.contacts) {
			// Contact with a walkable-tagged collider ends the jump state.
			if(contact.otherCollider.tag == walkableTag) {
				isJumping = false;
			}
		}
	}
}
