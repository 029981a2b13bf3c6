/*
 * Trigger that enlarges the player. When an object named Player enters, it is moved to the paired
 * smaller portal's spawn point and turned 90 degrees about its own up axis. Its scale and walk
 * speed are doubled, the carried item's size level and the player's sizeLevel go up by one, and a
 * sound plays. The smaller portal does the inverse, so a scale of 1 becomes 2 here and 1 again
 * there.
 */
using UnityEngine;

public class PortalBiggerScript : MonoBehaviour
{
	public AudioSource audioSource;
	public PortalSmallerScript portalSmaller;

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

			playerObject.transform.position = portalSmaller.getSpawnPosition();

			// 90 is right
			// 270 is left
			playerObject.transform.Rotate(0, 90, 0, Space.Self);
			Vector3 currentScale = playerObject.transform.localScale;

			float increaseMultiplier = 2f;

			playerObject.transform.localScale = new Vector3(currentScale.x * increaseMultiplier, currentScale.y * increaseMultiplier, currentScale.z * increaseMultiplier);

			PlayerCharacterController playerController = playerObject.GetComponent<PlayerCharacterController>();
			playerController.walkSpeed *= increaseMultiplier;

			PlayerControl playerControl = playerObject.GetComponent<PlayerControl>();

			playerControl.IncreaseCarriedObjectSizeLevel();
			playerControl.sizeLevel ++;
			audioSource.Play();
		}
	}

	/// <summary>
	/// This is where the smaller portal places the player. For example, a position of (10,0,5) plus
	/// an offset of (0,0,2) gives (10,0,7).
	/// </summary>
	public Vector3 getSpawnPosition()
	{
		return directionalVector + gameObject.transform.position;
	}
}
