/*
 * Trigger that shrinks the player, mirroring PortalBiggerScript. When an object named Player
 * enters, it is sent to the bigger portal's spawn point and turned 270 degrees about its own up
 * axis. Its scale and walk speed are halved, and the carried item's size level and sizeLevel drop
 * by one. After 90 degrees at the other portal, a round trip turns the player a full 360 degrees.
 */
using UnityEngine;

public class PortalSmallerScript : MonoBehaviour
{
	public AudioSource audioSource;
	public PortalBiggerScript portalBigger;

	public Vector3 directionalVector;

	public PlayerRaycasting rayCasting;

	public Camera projectionCam;
	public Camera oppositeProjectionCam;

	public Camera playerCam;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.name == "Player")
		{
			GameObject playerObject = collision.gameObject;

			playerObject.transform.position = portalBigger.getSpawnPosition();

			// 90 is right
			// 270 is left
			playerObject.transform.Rotate(0, 270, 0, Space.Self);
			Vector3 currentScale = playerObject.transform.localScale;

			float decreaseMultiplier = 0.5f;

			playerObject.transform.localScale = new Vector3(currentScale.x * decreaseMultiplier, currentScale.y * decreaseMultiplier, currentScale.z * decreaseMultiplier);

			PlayerCharacterController playerController = playerObject.GetComponent<PlayerCharacterController>();
			playerController.walkSpeed *= decreaseMultiplier;

			PlayerControl playerControl = playerObject.GetComponent<PlayerControl>();

			playerControl.DecreaseCarriedObjectSizeLevel();
			playerControl.sizeLevel --;

			audioSource.Play();
		}
	}

	public Vector3 getSpawnPosition()
	{
		return directionalVector + gameObject.transform.position;
	}
}
