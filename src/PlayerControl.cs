/*
 * Runs the player's side of the game: at start it finds the camera, movement and UI text, then
 * turns the look-at target from PlayerRaycasting into interactions such as picking up, throwing
 * and trying keys on doors. Each frame Update passes on the Interact button and the requested item
 * label. Once ending is set, Update walks the player to one point, turns them, brings up the sun
 * and ending audio, walks on to a second point and runs the credit images before quitting. Player
 * input is switched off in Start and again when the ending begins, and sizeLevel, changed by the
 * portals, decides whether a door can be tried.
 */
using UnityEngine;
using UnityEngine.UI;
using NormeTia;

/// <summary>
/// The attribute makes Unity add an AudioSource to this object, but the code never assigns the
/// audioSource field itself.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlayerControl : MonoBehaviour
{
	public Light sun;
	public AudioSource audioSource;
	public AudioClip gameAtmo, endingAtmo;
	public AudioSource outsideAtmo;
	public Text reticle;
	public GameObject bigDoor;

	public GameObject terrainGO;
	private Terrain terrain;

	/// <summary>
	/// Raised by one at the bigger portal and lowered by one at the smaller portal; receiveClick
	/// lets a door be tried only at 0.
	/// </summary>
	public int sizeLevel = 0;

	public Inventory inventory;
    
	public GameObject playerCamObject;
	public PlayerRaycasting playerRaycaster;

	public PlayerCharacterController playerCharacterController;
	public CamMouseLook playerMouselook;

	public GameObject hand;

	/// <summary>
	/// The item parented to the hand; null means the hand is empty. It is set in receiveClick and
	/// cleared in throwAwayItem.
	/// </summary>
	public InteractableObject carriedItem;

	private float creditsTimer = 0f;
	private Image black, credits, thanks;

	// temp:
	public IoPickup closeupItem;
	public IoPickup closeupItemLast;

	/// <summary>
	/// Written every frame by PlayerRaycasting; null while nothing interactable is looked at.
	/// </summary>
	public InteractableObject interactableObject;
	public InteractableObject interactableObjectLast;

	// should be reorganized:
	public Canvas canvas;
	/// <summary>
	/// These must match the GameObject names of Text elements under canvas exactly; if several
	/// share a name, the last one found wins.
	/// </summary>
	private string textBoxNameMessage = "MessageTextBox";
	private string textBoxNameItem = "ItemTextBox";
	private string textBoxNameBattCharge = "BatteryChargeTextBox";

	private string requestedItemText;

	public Text reticuleText;
	private Text itemText;
	private Text messageText;
	private Text batteryChargeText;

	/// <summary>
	/// The two reached flags latch true, so each approach in the ending stops once done and is
	/// never rerun.
	/// </summary>
	bool ending;
	bool reachedStartPosition;
	bool reachedStartRotation;

	void Start()
	{
		// temp: assumptions based on similarity of class names:
		if (playerCamObject == null)
		{
			playerCamObject = GetComponentInChildren<Camera>().gameObject;
		}

		if (playerCamObject == null)
		{
			Debug.LogError("No camera set in " + this.name);
		}

		if (playerCamObject != null)
		{
			playerMouselook = playerCamObject.GetComponent<CamMouseLook>();
			if (playerMouselook == null)
			{
				Debug.LogError("No CamMouseLook component found in " + playerCamObject.name + ".");
			}
			playerMouselook.enabled = true;

			playerRaycaster = playerCamObject.GetComponent<PlayerRaycasting>();
			if (playerRaycaster == null)
			{
				Debug.LogError("No playerRaycaster component found in " + playerCamObject.name + ".");
			}
		}

		// temp: assumptions based on similarity of class names:
		if (playerCharacterController == null)
		{
			playerCharacterController = GetComponentInChildren<PlayerCharacterController>();
		}

		if(playerCharacterController == null)
		{
			Debug.LogError("No playerCharacterController set in " + this.name);
		}

		if(canvas == null)
		{
			Debug.LogWarning("_canvas not set in " + this.name + ", attempting search for \"Canvas\" type in scene root...");
		}

		if(canvas == null)
		{
			Debug.LogError("_canvas not set in " + this.name);
		}
		else
		{
			canvas.enabled = true;

			Text[] createdUITextElements = canvas.GetComponentsInChildren<Text>();

			foreach (var textElement in createdUITextElements)
			{
				if (textElement.gameObject.name == textBoxNameMessage)
				{
					messageText = textElement;
				}
				if (textElement.gameObject.name == textBoxNameItem)
				{
					itemText = textElement;
				}
				if (textElement.gameObject.name == textBoxNameBattCharge)
				{
					batteryChargeText = textElement;
				}
			}
		}

		// The terrain stays disabled during play and is enabled only while the ending walks to its
		// start point, then disabled again at the end point.
		terrain = terrainGO.GetComponent<Terrain>();
		terrain.enabled = false;

		setControlEnabled(false);
	}

	void Update()
	{
		// Only flags the object; the interaction itself is carried out by the object.
		if (Input.GetButtonDown("Interact")
		    && interactableObject != null)
		{
				interactableObject.doInteraction = true;
		}

		// The label requested by the object looked at stands in the item text box; with nothing
		// looked at the box hides.
		if (interactableObject == null)
		{
			requestedItemText = null;
		}
		DisplayItemText(requestedItemText);
			
		closeupItemLast = closeupItem;

		interactableObjectLast = interactableObject;

		if (ending)
		{
			// Position and rotation approach in the same frames; nothing else in the ending starts
			// until both have latched.
			if (!reachedStartPosition)
			{
				terrain.enabled = true;
				reachedStartPosition = ReachStartPosition();
			}

			if (!reachedStartRotation)
			{
				reachedStartRotation = ReachStartRotation();
			}

			if (reachedStartPosition && reachedStartRotation)
			{
				// startEndingAudio replaces the clip, so this test makes the ending audio start
				// only once.
				if (audioSource.clip == gameAtmo)
				{
					startEndingAudio();
				}
				sun.enabled = true;
				// The intensity rises by 0.8 per second until it is no longer below 1.53; from 0
				// that takes about 1.9 s, and the last step can overshoot a little.
				if (sun.intensity < 1.53f)
				{
					sun.intensity += Time.deltaTime * .8f;
				}

				// Once within 1.3 units, updateCredits runs every frame while MoveTowards keeps
				// moving the player on toward the end point.
				if (ReachEndPosition())
				{
					updateCredits();
					terrain.enabled = false;
				}

				ReachEndRotation();
			}
		}
	

		if (Input.GetButtonDown("Cancel")) // Escape
		{
			Application.Quit();
		}
	}

	void startEndingAudio()
	{
		audioSource.clip = endingAtmo;
		audioSource.Play();
		// The ending clip plays once rather than looping, and the outside atmosphere starts with
		// it.
		audioSource.loop = false;
		outsideAtmo.Play();

	}

	/// <summary>
	/// Runs once per frame after the end point is near. The first call shows Black and sets 5 s; at
	/// 0 the credits show for 5 s, then the thanks image for 5 s, then the game quits, about 15 s
	/// in all. If Black is already enabled on the first call, the credits show at once.
	/// </summary>
	void updateCredits()
	{
		if (black == null) black = GameObject.Find("Black").GetComponent<Image>();
		if (credits == null) credits = GameObject.Find("Credits").GetComponent<Image>();
		if (thanks == null) thanks = GameObject.Find("ThanksForPlaying").GetComponent<Image>();

		if (!black.enabled)
		{
			creditsTimer = 5f;
			black.enabled = true;
		}

		if (creditsTimer > 0f) creditsTimer -= Time.deltaTime;

		if (thanks.enabled && creditsTimer <= 0f)
		{
			Application.Quit();
		}

		if (black.enabled && !credits.enabled && creditsTimer <= 0f)
		{
			creditsTimer = 5f;
			credits.enabled = true;
		}

		if (credits.enabled && creditsTimer <= 0f)
		{
			creditsTimer = 5f;
			thanks.enabled = true;
		}
	}

	/// <summary>
	/// Rotates toward a yaw of 270 at 20 deg/s. When the increment takes it past 270 in the same
	/// frame, it snaps to 270, and the test allows for the float error of reading it back.
	/// </summary>
	bool ReachStartRotation()
	{
		float speed = 20f;
		bool passedTarget = false;
		float targetRotation = 270f;

		// eulerAngles.y reads in the range 0 to 360. Example: at yaw 269.9 with a delta time of
		// 0.02, the turn adds 0.4 and reaches 270.3, so it snaps to 270.
		if (transform.eulerAngles.y < targetRotation)
		{
			transform.Rotate(0f, Time.deltaTime * speed, 0f);
			passedTarget = true;
		}

		if (transform.eulerAngles.y > targetRotation)
		{
			if (passedTarget)
			{
				transform.eulerAngles = new Vector3(0f, targetRotation, 0f);
			}
			else
			{
				transform.Rotate(0f, Time.deltaTime * -speed, 0f);
			}
		}

		return Mathf.Approximately(transform.eulerAngles.y, targetRotation);
	}

	/// <summary>
	/// The target keeps the current height, so the player moves only horizontally, at 0.8 units per
	/// second. MoveTowards does not overshoot, so a start 4 units away arrives in about 5 s.
	/// </summary>
	bool ReachStartPosition()
	{
		float speed = Time.deltaTime * .8f;
		Vector3 targetPosition = new Vector3(-11f, transform.position.y, 0.0103f);
		
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed);

		float distanceToTarget = Vector3.Distance(transform.position, targetPosition);

		return distanceToTarget < 0.05f;
	}

	/// <summary>
	/// The player pitches by −2 degrees per second while x reads above 340 or exactly 0. Pitching
	/// down from 0 reads back near 360 and then falls, so reaching 340 takes 20 degrees, or about
	/// 10 s.
	/// </summary>
	bool ReachEndRotation()
	{
		float speed = 2f;
		float targetRotation = 340f;

		Debug.Log(transform.eulerAngles.x);

		if (transform.eulerAngles.x > targetRotation || transform.eulerAngles.x == 0f)
		{
			transform.Rotate(Time.deltaTime * -speed, 0f, 0f);
		}

		return transform.eulerAngles.x < targetRotation;
	}

	/// <summary>
	/// Same motion as ReachStartPosition toward a further point, but the wider 1.3 tolerance
	/// reports arrival before the player stops.
	/// </summary>
	bool ReachEndPosition()
	{
		float speed = Time.deltaTime * .8f;
		Vector3 targetPosition = new Vector3(-25f, transform.position.y, 0.0103f);
		
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed);

		float distanceToTarget = Vector3.Distance(transform.position, targetPosition);

		return distanceToTarget < 1.3f;
	}

	public GameObject GetPlayerCameraObject()
	{
		return playerCamObject;
	}

	/// <summary>
	/// Called by the bigger portal; it does nothing while the hand is empty.
	/// </summary>
	public void IncreaseCarriedObjectSizeLevel()
	{
		if (carriedItem != null)
		{
			carriedItem.IncreaseSizeLevel();
		}
	}

	public void DecreaseCarriedObjectSizeLevel()
	{
		if (carriedItem != null)
		{
			carriedItem.DecreaseSizeLevel();
		}
	}

	public void receiveClick (int buttonIndex)
	{
		// left click
		if (buttonIndex == 0)
		{
			// if there is an interactable
			if (playerRaycaster.getInteractableObject())
			{
				// if the hand is empty and there is an interactable object
				if(playerRaycaster.getInteractableObject() is IoPickup)
				{
					// A pickup works only with an empty hand, so clicking a second item while
					// carrying one does nothing.
					if(carriedItem == null)
					{
						// get the interactable object
						InteractableObject hitObject = playerRaycaster.getInteractableObject();
						// set the parent object
						hitObject.transform.SetParent(hand.transform);
						// The item is held at the hand, turned as the hand is.
						hitObject.transform.localPosition = Vector3.zero;
						hitObject.transform.localRotation = Quaternion.identity;

						// Physics and colliders are switched off so the item follows the hand
						// rigidly until thrown.
						hitObject.TurnOnRigidbodies(false);
						hitObject.TurnOnColliders(false);

						// grab it
						carriedItem = hitObject;

						IoPickup iopc = (IoPickup)hitObject;
						// call the pickup function on the interactable object
						iopc.pickUp();
					}
				}
				// or perhaps you are trying to open a door
				else if (playerRaycaster.getInteractableObject() is IoDoor)
				{
						// try to use the carried object to open the door
						UITextScript uiScript = GameObject.Find("UIText").GetComponent<UITextScript>();
				// A door can be tried only at the normal size; at any other sizeLevel the message
				// is all that happens.
				if(sizeLevel == 0)
				{
						if (carriedItem != null)
						{
					
							
							IoDoor ioDoor = (IoDoor)playerRaycaster.getInteractableObject();
							// openWithKey answers with a string. On "opened" the carried item is
							// hidden, the reticle is removed and the ending begins; any string
							// other than "opened" or "wrongSize" counts as the wrong key.
							switch (ioDoor.openWithKey(carriedItem))
							{
							case "opened":
								ioDoor.open();
								carriedItem.gameObject.GetComponent<Renderer>().enabled = false;
								reticle.enabled = false;
								InitiateEnding();
								break;
							case "wrongSize":
								Debug.Log("correct key, wrong size");
								uiScript.setText("It won’t fit. But it’s the right key, just the wrong size.");
								break;
							default:
								Debug.Log("wrong key");
											uiScript.setText("That object can't open the door. Believe me, I've tried.");
											ioDoor.tryOpen();
								break;
							}
						}
						else
						{
							IoDoor ioDoor = (IoDoor)playerRaycaster.getInteractableObject();
							
								uiScript.setText("This door is different. I once had the key, just when did I drop it?");
							
							ioDoor.tryOpen();
						}
				}
				else
				{
						uiScript.setText("It’s out of reach.");
				}
						
				}
			}
		}
		// right click
		else if (buttonIndex == 1)
		{
			throwAwayItem();
			
		}
	}

	void InitiateEnding()
	{
		// Input is switched off so the scripted movement in Update is not countered by the player.
		setControlEnabled(false);
		ending = true;
	}

	public void assumeInitialPosition()
	{
		transform.eulerAngles = new Vector3(0f, 270f, 0f);
	}

	public enum PlayerMessage
	{
		getFlashlight,
		pickupBattery
	}

	/// <summary>
	/// Mouse look and movement are always toggled together.
	/// </summary>
	public void setControlEnabled(bool enable)
	{
		playerMouselook.enabled = enable;
		playerCharacterController.enabled = enable;
	}

	void throwAwayItem()
	{
		// if the hand has an object
		if (carriedItem != null)
		{
			// throw it in the lookAtDirection
			carriedItem.transform.parent = null;
			carriedItem.TurnOnRigidbodies(true);
			carriedItem.TurnOnColliders(true);
			// The item is pushed forward with force 150 and to the player's left with force 50.
			// The carried object needs a Rigidbody on the same GameObject.
			carriedItem.GetComponent<Rigidbody>().AddForce(transform.forward * 150f + transform.right * -50f);
			// empty the hand
			carriedItem = null;
		}
	}

	public bool AddToInventory(InventoryItem item)
	{
		// When the inventory refuses the item, the method returns false and shows no message.
		bool hasBeenAdded = inventory.Add(item);
		if (!hasBeenAdded)
		{
			return false;
		}
		if (item is InvFlashlight)
		{
			DisplayMessageText(GetPlayerMessage(PlayerMessage.getFlashlight));
		}
		return true;
	}

	bool CheckInventory(InventoryItem item)
	{
		return inventory.CheckForItem(item);
	}

	/// <summary>
	/// Only getFlashlight has text; pickupBattery and any other value give null.
	/// </summary>
	public string GetPlayerMessage(PlayerMessage pm)
	{
		switch (pm)
		{
		case PlayerMessage.getFlashlight:
			return "Picked up flashlight. Hit [F] or [right mouse button] to toggle.";
		case PlayerMessage.pickupBattery:
			break;
		default:
			return null;
		}
		return null;
	}

	public void RequestItemText(string text)
	{
		// request item text display
		requestedItemText = text;
	}

	void ShowReticule(bool show)
	{
		reticuleText.enabled = show;
	}

	void DisplayItemText(string text)
	{
		if (canvas == null)
		{
			Debug.LogWarning("No Canvas in " + this.name + " to display Item Text on.");
		}
		else
		{
			// Null or empty text hides the box; any other text shows it.
			if (!string.IsNullOrEmpty(text))
			{
				itemText.enabled = true;
			}
			else
			{
				itemText.enabled = false;
			}

			itemText.text = text;
		}
	}

	void DisplayMessageText(string text)
	{
		if (canvas != null)
		{
			// Unlike DisplayItemText, empty text never hides the box; it only blanks the text.
			if (!string.IsNullOrEmpty(text))
			{
				// make it visible
				messageText.enabled = true;
			}
			messageText.text = text;
		}
		else
		{
			Debug.LogWarning("No Canvas in " + this.name + " to display Message Text on.");
		}
	}
}
