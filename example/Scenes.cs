using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: builds the game's two scenes in code, with the values the Inspector would
// set. Scene 0 is the loader, scene 1 the house. The README lists where each thing stands.
public static class Scenes
{
	/// <summary>
	/// The order of these calls fixes the scene numbers: the loader is scene 0 and the house is
	/// scene 1. The loader's "scene" field and the tests' Game.Load(0) and Game.Load(1) depend on
	/// that order.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene(Loader);
		Engine.AddScene(Game);
	}

	static void Loader()
	{
		GameObject canvas = Make("Loader Canvas", null, 0f, 0f, 0f);
		canvas.AddComponent<Canvas>();
		Text loadingText = Make("Loading Text", canvas.transform, 0f, 0f, 0f).AddComponent<Text>();
		SceneLoader loader = Make("Scene Loader", null, 0f, 0f, 0f).AddComponent<SceneLoader>();
		// Private [SerializeField] fields, set as the engine's loader sets them.
		Serialize(loader, "scene", 1);
		Serialize(loader, "loadingText", loadingText);
	}

	static void Game()
	{
		// The player's centre is at y 1 and its collider is 2 high, so its feet rest on the
		// floor's top at y 0.
		GameObject player = Make("Player", null, 0f, 1f, 0f);
		player.tag = "Player";
		PlayerControl control = player.AddComponent<PlayerControl>();
		PlayerCharacterController walker = player.AddComponent<PlayerCharacterController>();
		Inventory inventory = player.AddComponent<Inventory>();
		Box(player, 1f, 2f, 1f);
		player.AddComponent<Rigidbody>().isKinematic = true;
		walker.PlayerRigidBody = player;
		walker.walkableTag = "Floor";
		inventory.slotsGenericMax = 10;
		inventory.batteryIconSpacing = 5f;
		control.inventory = inventory;
		// No AudioSource is added before this line, so one of the components added above must
		// bring it. If none does, the next line throws on the null source.
		control.audioSource = player.GetComponent<AudioSource>();
		// The atmosphere field and the source's clip are one clip object, so the scene starts with
		// that clip ready to play.
		control.gameAtmo = control.audioSource.clip = Clip("gameAtmo");
		control.audioSource.loop = true;
		control.endingAtmo = Clip("endingAtmo");

		// The camera sits 0.6 above the player's centre, at a height of 1.6 in the scene.
		GameObject cam = Make("Player Camera", player.transform, 0f, 0.6f, 0f);
		cam.AddComponent<Camera>();
		cam.AddComponent<CamMouseLook>().playerControl = control;
		cam.AddComponent<PlayerRaycasting>().rayLength = 3f;
		control.hand = Make("Hand", cam.transform, 0.3f, -0.3f, 0.5f);
		GameObject torch = Make("Flashlight", cam.transform, 0.2f, -0.2f, 0.3f);
		torch.AddComponent<Light>();
		torch.AddComponent<LightFlickerSoft>();
		FlashlightControl flashlight = torch.AddComponent<FlashlightControl>();
		flashlight.playercontrol = control;
		flashlight.colorFull = new Color(1f, 0.95f, 0.8f);
		flashlight.colorEmpty = new Color(0.6f, 0.3f, 0.1f);

		GameObject rig = Make("Closeup Rig", cam.transform, 0f, 0f, 0f);
		GameObject view = Make("Item View", rig.transform, 0f, 0f, 0.4f);
		view.AddComponent<MouseRotate>().enabled = false;
		GameObject rigLights = Make("Closeup Lights", rig.transform, 0f, 0f, 0f);
		Make("Closeup Key Light", rigLights.transform, 0.5f, 0.5f, 0f).AddComponent<Light>().intensity = 2f;
		Make("Closeup Fill Light", rigLights.transform, -0.5f, 0f, 0f).AddComponent<Light>().intensity = 0.5f;
		CloseupCameraControl closeup = rig.AddComponent<CloseupCameraControl>();
		closeup.itemViewNode = view;
		closeup.viewNodeDistance = 0.6f;
		closeup.lightRigGroup = rigLights;

		GameObject canvas = Make("Canvas", null, 0f, 0f, 0f);
		control.canvas = canvas.AddComponent<Canvas>();
		Label("MessageTextBox", canvas, "").enabled = false;
		Label("ItemTextBox", canvas, "").enabled = false;
		Label("BatteryChargeTextBox", canvas, "");
		control.reticle = Label("Reticle", canvas, "+");
		Text intro = Label("Intro", canvas, "You wake in an old house. Click to begin.");
		intro.gameObject.AddComponent<IntroMenuScript>();
		// Of the three pictures, only the credits start shown; the tests find that the first click
		// hides them.
		Picture("Black", canvas, false);
		Image credits = Picture("Credits", canvas, true);
		Picture("ThanksForPlaying", canvas, false);
		Label("UIText", canvas, "").gameObject.AddComponent<UITextScript>();
		inventory.inventoryCanvas = Make("Inventory Canvas", null, 0f, 0f, 0f).AddComponent<Canvas>();

		MainMenuScript menu = Make("Main Menu", null, 0f, 0f, 0f).AddComponent<MainMenuScript>();
		menu.intro = intro;
		menu.reticle = control.reticle;
		menu.playerControl = control;
		menu.credits = credits;

		Transform world = Make("World", null, 0f, 0f, 0f).transform;
		// The tests recognise a highlighted object by this material name.
		world.gameObject.AddComponent<InteractableGlobals>().highlightMaterial = new Material { name = "Highlight" };
		world.gameObject.AddComponent<GlobalFogColor>().fogColor = new Color(0.1f, 0.1f, 0.15f);
		// Centred at y -0.5 and 1 high, the floor's top lies at y 0.
		Thing("Floor", world, 0f, -0.5f, 0f, 60f, 1f, 60f, "Floor");

		IoDoor door = Door("door", world, -1f, false);
		door.gameObject.AddComponent<Animator>();
		// The key below carries the same name, "Old Key". keySize 1 is above the key's starting
		// sizeLevel of 0, and the tests find the key reaches 1 only after it is carried back
		// through the growing portal.
		door.keyName = "Old Key";
		door.keySize = 1;
		Door("Cellar Door", world, -4f, true);

		GameObject lamps = Make("Lamps", world, 0f, 3f, 0f);
		Lamp("Lamp 1", lamps, -4f);
		Lamp("Lamp 2", lamps, 0f);
		LightFlicker flicker = Lamp("Lamp 3", lamps, 4f).gameObject.AddComponent<LightFlicker>();
		flicker.doFlicker = true;
		flicker.minOnTime = 0.1f;
		flicker.maxOnTime = 0.5f;
		flicker.minOffTime = 0.05f;
		flicker.maxOffTime = 0.2f;
		IoLightswitch lightSwitch = Thing("Light Switch", world, -10f, 1.5f, 3f, 0.2f, 1f, 0.5f, "Interactable").AddComponent<IoLightswitch>();
		lightSwitch.gameObject.AddComponent<Animator>();
		lightSwitch.affectedLightGroups = new[] { lamps };
		GameObject attic = Make("Attic Lamps", world, 0f, 6f, 0f);
		Lamp("Attic Lamp", attic, 0f);
		IoLightswitch atticSwitch = Thing("Attic Switch", world, -10f, 1.5f, 6f, 0.2f, 1f, 0.5f, "Interactable").AddComponent<IoLightswitch>();
		atticSwitch.affectedLightGroups = new[] { attic };
		atticSwitch.isLocked = true;

		// The table's top is at 0.75 + 1.5 / 2 = 1.5, so a pickup 0.2 high centred at 1.59 reaches
		// down to 1.49.
		Thing("Table", world, -10f, 0.75f, -8f, 1f, 1.5f, 5f, "Untagged");
		Pickup<PickupFlashlight>("Flashlight Pickup", world, -10f, 1.59f, -6f, menu);
		Pickup<PickupBattery>("Battery 1", world, -10f, 1.59f, -8f, menu);
		Pickup<PickupBattery>("Battery 2", world, -10f, 1.59f, -10f, menu);
		// The shelf's top is at 0.6 + 0.6 = 1.2, and the key centred at 1.29 reaches down to 1.19.
		Thing("Shelf", world, 6f, 0.6f, -18f, 1f, 1.2f, 1f, "Untagged");
		IoPickup key = Pickup<IoPickup>("Old Key", world, 6f, 1.29f, -18f, menu);
		key.kind = InteractableObject.InteractionObjectKind.pickup;
		key.InventoryItemName = "Old Key";
		key.labelText = "Key";
		key.sizeLevel = 0;

		PortalSmallerScript smaller = Thing("PortalSmaller", null, -6f, 1f, 9f, 1f, 2f, 1f, "Untagged").AddComponent<PortalSmallerScript>();
		PortalBiggerScript bigger = Thing("PortalBigger", null, 6f, 1f, -12f, 1f, 2f, 1f, "Untagged").AddComponent<PortalBiggerScript>();
		// Both colliders are triggers, so the player passes into a portal instead of being stopped
		// by it.
		smaller.GetComponent<Collider>().isTrigger = bigger.GetComponent<Collider>().isTrigger = true;
		smaller.audioSource = smaller.gameObject.AddComponent<AudioSource>();
		bigger.audioSource = bigger.gameObject.AddComponent<AudioSource>();
		smaller.audioSource.clip = bigger.audioSource.clip = Clip("portal");
		smaller.portalBigger = bigger;
		bigger.portalSmaller = smaller;
		// The tests find the player lands near the far portal plus that portal's vector. Shrinking
		// lands at (6, -12 - 3 = -15) and growing back lands at x = -6 - 3 = -9.
		smaller.directionalVector = new Vector3(-3f, 0f, 0f);
		bigger.directionalVector = new Vector3(0f, 0f, -3f);

		// The sun starts off and dark; the tests find the ending switches it on.
		control.sun = Make("Sun", null, 0f, 50f, 0f).AddComponent<Light>();
		control.sun.enabled = false;
		control.sun.intensity = 0f;
		control.terrainGO = Make("Terrain", null, -30f, 0f, 0f);
		control.terrainGO.AddComponent<Terrain>();
		control.outsideAtmo = Make("Outside Atmo", null, -20f, 1f, 0f).AddComponent<AudioSource>();
		control.outsideAtmo.clip = Clip("outsideAtmo");
		GameObject playerLight = Make("Player Light", null, 0f, 3f, 0f);
		playerLight.AddComponent<Light>();
		playerLight.AddComponent<FollowGameObject>().objectToFollow = player;

		// The engine plays the player's atmosphere as the scene starts.
		control.audioSource.Play();
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		// The parent is set first because SetParent keeps the world position. Only the
		// localPosition written after it makes x, y and z relative to the parent.
		o.transform.SetParent(parent);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static void Box(GameObject o, float x, float y, float z)
	{
		o.AddComponent<Collider>().size = new Vector3(x, y, z);
	}

	// A visible, solid thing with a tag.
	static GameObject Thing(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, string tag)
	{
		GameObject o = Make(name, parent, x, y, z);
		o.tag = tag;
		// Each thing gets its own material, so swapping one object's material for the highlight
		// and back leaves the others alone.
		o.AddComponent<Renderer>().sharedMaterial = new Material { name = name + " Material" };
		Box(o, sx, sy, sz);
		return o;
	}

	// A door turns about its hinge at x = -10; its panel, one unit along z, is what is looked at.
	static IoDoor Door(string name, Transform world, float hingeZ, bool locked)
	{
		// With the panel one unit along z, the hinge at z -1 puts the "door" panel at z 0, and the
		// hinge at -4 puts the cellar panel at z -3.
		GameObject hinge = Make(name, world, -10f, 0f, hingeZ);
		IoDoor door = hinge.AddComponent<IoDoor>();
		door.audioSource = hinge.AddComponent<AudioSource>();
		door.closedClip = Clip("doorLocked");
		door.openClip = Clip("doorOpen");
		door.labelText = "Door";
		door.isLocked = locked;
		Thing(name + " Panel", hinge.transform, 0f, 1.25f, 1f, 0.2f, 2.5f, 2f, "Interactable");
		return door;
	}

	static Light Lamp(string name, GameObject group, float z)
	{
		// Lamps sit 6 units toward -x from their group's origin and start switched off.
		Light lamp = Make(name, group.transform, -6f, 0f, z).AddComponent<Light>();
		lamp.enabled = false;
		return lamp;
	}

	static T Pickup<T>(string name, Transform world, float x, float y, float z, MainMenuScript menu) where T : IoPickup
	{
		// Thing already adds the collider; the Rigidbody added next is not kinematic, unlike the
		// player's.
		GameObject o = Thing(name, world, x, y, z, 0.3f, 0.2f, 0.3f, "Interactable");
		o.AddComponent<Rigidbody>();
		T pickup = o.AddComponent<T>();
		pickup.audioSource = o.AddComponent<AudioSource>();
		pickup.pickUpClip = Clip("pickUp");
		pickup.dropOnFloorClip = Clip("dropOnFloor");
		pickup.dropOnCarpetClip = Clip("dropOnCarpet");
		pickup.mainMenuScript = menu;
		return pickup;
	}

	static Text Label(string name, GameObject canvas, string text)
	{
		Text label = Make(name, canvas.transform, 0f, 0f, 0f).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject canvas, bool shown)
	{
		Image picture = Make(name, canvas.transform, 0f, 0f, 0f).AddComponent<Image>();
		picture.enabled = shown;
		return picture;
	}

	static AudioClip Clip(string name)
	{
		// Each call makes a new clip, so clips are told apart only by name, as the tests do.
		return new AudioClip { name = name };
	}

	static void Serialize(object target, string field, object value)
	{
		// GetField gives null for a name that is no non-public instance field of that type, and
		// the SetValue call then throws NullReferenceException. A value of the wrong type throws
		// ArgumentException. Either way, a renamed field fails when the scene is built, not at
		// compile time.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
