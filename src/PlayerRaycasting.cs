using UnityEngine;
using NormeTia;

public class PlayerRaycasting : MonoBehaviour
{
	public float rayLength;

	private RaycastHit objectHit;
	
	private GameObject hitObject;
	private GameObject lastHitObject;

	private InteractableObject interactableObject;
	private InteractableObject lastHitInteractableObject;

	private PlayerControl playerControl;

	public InteractableObject getInteractableObject()
	{
		return interactableObject;
	}

	void Start()
	{
		if(playerControl == null)
		{
			playerControl = GetComponentInParent<PlayerControl>();
		}

		if(playerControl == null)
		{
			Debug.LogError("playerControl component not present in " + this.name + "!");
		}
	}

	void Update()
	{
		// looks in the direction that the player camera is facing (THIS IS FOR EDITOR ONLY)
		// This is a virtual line drawn to visualize the raycast,
		// it will not be visible in the game, and it is separate to
		// the actual raycast defined below.
		Debug.DrawRay(transform.position, transform.forward * rayLength, Color.red);
		
		// cast a ray
		hitObject = null;

		// hitObject is reset every frame, so with no hit it stays null and the clearing block
		// below runs.
		if (Physics.Raycast(transform.position, transform.forward, out objectHit, rayLength))
		{
			hitObject = objectHit.collider.gameObject;

			if(hitObject.CompareTag("Interactable"))
			{
				// set the reference to the interactable object
				interactableObject = NormeTia.Helpers.FindComponentInParentHierarchy<InteractableObject>(hitObject);
				if(interactableObject != null)
				{
					interactableObject.playerControl = playerControl;

					interactableObject.hasPlayerAttention = true;
				}
				else
				{
					Debug.LogWarning("hitObject component of " + hitObject.name + " not found!");
				}
			}
		}

		// reset player control to lookAtInteractable when no longer looking at it
		if (lastHitInteractableObject != interactableObject)
		{
			if (lastHitInteractableObject != null)
			{
				lastHitInteractableObject.playerControl = null;
				lastHitInteractableObject.hasPlayerAttention = false;
			}
		}
		// just in case not covered above
		if (hitObject == null || (!hitObject.CompareTag("Interactable") || hitObject != lastHitObject))
		{
			if(interactableObject != null)
			{
				interactableObject.hasPlayerAttention = false;
				interactableObject.playerControl = null;

				interactableObject = null;
			}
		}

		// share information with player controller script
		playerControl.interactableObject = interactableObject;

		lastHitObject = hitObject;
		lastHitInteractableObject = interactableObject;
	}
}
