using UnityEngine;

public class MouseRotate : MonoBehaviour {
	public float multi = 10f;
	private GameObject objectToRotate;
	private GameObject associatedCamera;
	private Camera associatedCameraComponent;
	private Transform thisTransform;
	private Vector2 mouseDelta;
	private Quaternion initialRotationLocal;
	
	// Use this for initialization
	void Start() {
		if(null == associatedCamera) {
			// Relies on an object named "Player Camera" in the scene.
			associatedCamera = GameObject.Find("Player Camera");
			associatedCameraComponent = associatedCamera.GetComponent<Camera>();
		}
		if(null == objectToRotate) {
			// Default-- use whatever this script is attached to
			objectToRotate = gameObject;
		}
		thisTransform = objectToRotate.transform;
		initialRotationLocal = objectToRotate.transform.localRotation;

	}
	
	// Update is called once per frame
	void Update() {
		mouseDelta = GetMouseDelta();
		// Uses raw axis movement this frame, not screen position.
		float xDelta = mouseDelta.x * multi;
		float yDelta = mouseDelta.y * multi;

		// Turns about the camera's axes in world space so drags follow the view; the degree-to-radian
		// factor only shrinks the angle, as Rotate takes degrees.
		thisTransform.Rotate(associatedCameraComponent.transform.up,-xDelta*Mathf.Deg2Rad, Space.World);
		thisTransform.Rotate(associatedCameraComponent.transform.right,-yDelta*Mathf.Deg2Rad, Space.World);
	}
	
	/// <summary>
	/// Turning off also restores the starting local rotation.
	/// </summary>
	public void Enabled( bool isOn ) {
		enabled = isOn;
		if(false == isOn) {
			RevertOrientation();
		}
	}
	
	private Vector2 GetMouseDelta() {
		return new Vector2(Input.GetAxisRaw("Mouse X"),Input.GetAxisRaw("Mouse Y"));
	}
	
	public void RevertOrientation() {
		thisTransform.localRotation = initialRotationLocal;
	}
}
