/*
 * Plays each player action through the example's scenes: a test loads a scene or starts from the
 * Game helpers Start, StandAt, Shrink, TakeKey and GrowBack, feeds input lines, finds objects by
 * name and asserts on what those lines changed. Positions are reached by step counts. Fifty steps
 * of walking at walkSpeed 10 cover 10 units, so one step is 0.2 units, and on the StandAt lanes
 * each unit of z is five sideways steps. A change to speeds, scene layout or frame timing
 * therefore moves every later assertion. Engine state is static and shared, which is why most
 * tests reload a scene before anything else.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the player does, one test each, played through the example's scenes.
public class PlayTests
{
	[Fact]
	public void Loading_shows_LOADING_and_loads_the_house()
	{
		// Scene 0 is the loader, and one empty line is enough for it to show its text, remove
		// itself and bring in the house.
		Game.Load(0);
		Text loading = Game.Get<Text>("Loading Text");
		Game.Play("");
		Assert.Equal("LOADING...", loading.text);
		Assert.Null(GameObject.Find("Scene Loader"));
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void Intro_first_click_hides_credits_and_next_gives_control()
	{
		// One empty line after loading the house lets the intro's first frame run before the
		// player's yaw is disturbed.
		Game.Load(1);
		Game.Play("");
		Transform player = GameObject.Find("Player").transform;
		Image credits = Game.Get<Image>("Credits");
		Text intro = Game.Get<Text>("Intro");
		// The yaw is set to 10 beforehand, so the 270 read later can only come from the click
		// turning the player to face -x.
		player.eulerAngles = new Vector3(0f, 10f, 0f);
		Game.Play("Mouse0", "");
		Assert.False(credits.enabled);
		Assert.True(intro.enabled);
		Assert.False(Game.Get<PlayerCharacterController>("Player").enabled);
		Assert.Equal(270f, player.eulerAngles.y, 3);
		// The yaw is disturbed again to show the second click also snaps the player back to facing
		// -x while handing over control.
		player.eulerAngles = new Vector3(0f, 10f, 0f);
		Game.Play("Mouse0", "");
		Assert.False(intro.enabled);
		Assert.True(Game.Get<PlayerCharacterController>("Player").enabled);
		Assert.True(Game.Get<CamMouseLook>("Player Camera").enabled);
		Assert.Equal(270f, player.eulerAngles.y, 3);
	}

	[Fact]
	public void Walking_moves_at_walkSpeed_units_a_second()
	{
		Game.Start();
		Transform player = GameObject.Find("Player").transform;
		// Facing -x from the origin, 50 forward steps at walkSpeed 10 end at x = -10, so 50 steps
		// span one second.
		Game.Play("Vertical=1 *50");
		Assert.Equal(-10f, player.position.x, 3);
		// Facing -x, the right-hand side is +z, and 25 steps are half a second, which gives 5
		// units.
		Game.Play("Horizontal=1 *25");
		Assert.Equal(5f, player.position.z, 3);
	}

	[Fact]
	public void Mouse_turns_the_player_pitches_the_camera_and_is_freed_by_Cancel()
	{
		Game.Start();
		Transform player = GameObject.Find("Player").transform;
		Transform cam = GameObject.Find("Player Camera").transform;
		CamMouseLook look = Game.Get<CamMouseLook>("Player Camera");
		// Turning from facing -x to forward.z = 1 is a 90-degree yaw to the right.
		Game.Play("Mouse X=60", "*30");
		Assert.Equal(1f, player.forward.z, 3);
		Game.Play("Mouse Y=1 *120");
		// Unity reports an upward pitch as a negative x angle wrapped below 360, so 280 to 282
		// means about 78 to 80 degrees up.
		Assert.InRange(cam.eulerAngles.x, 280f, 282f);
		// 200 presses each way are enough to reach both ends, which the test expects at 15 and
		// 0.1.
		Game.Play("SensUp *200");
		Assert.Equal(15f, look.sensitivity);
		Game.Play("SensDown *200");
		Assert.Equal(0.1f, look.sensitivity);
		Game.Play("Cancel");
		// Cancel also quits, as Escape_quits shows, so the flag is cleared before more lines are
		// played.
		Engine.quit = false;
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		// With the cursor freed, mouse motion must leave the player's facing at +z.
		Game.Play("Mouse X=20 *30");
		Assert.Equal(1f, player.forward.z, 3);
		Game.Play("Mouse0");
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void Looking_at_the_door_highlights_and_names_it_until_looking_away()
	{
		Game.Start();
		Renderer panel = Game.Get<Renderer>("door Panel");
		// The panel's own material is kept so that, after looking away, the check is for the same
		// instance and not just the same name.
		Material own = panel.sharedMaterial;
		Text item = Game.Get<Text>("ItemTextBox");
		// This is the StandAt(0) spot: x = -8, lane z = 0, looking at the wall at x = -10, where
		// the door is.
		Game.Play("Vertical=1 *40", "*3");
		Assert.Equal("Highlight", panel.sharedMaterial.name);
		Assert.True(item.enabled);
		Assert.Equal("Door", item.text);
		// Eight steps right move 1.6 units along +z, far enough that the view no longer rests on
		// the door.
		Game.Play("Horizontal=1 *8", "*3");
		Assert.Same(own, panel.sharedMaterial);
		Assert.False(item.enabled);
	}

	[Fact]
	public void Interact_toggles_the_door_and_a_locked_door_stays_shut()
	{
		Game.StandAt(0);
		IoDoor door = Game.Get<IoDoor>("door");
		Text item = Game.Get<Text>("ItemTextBox");
		// Each Interact is followed by two empty steps so the door's state, animator parameter and
		// item text are read after the scene has updated.
		Game.Play("Interact", "*2");
		Assert.True(door.isOpen);
		Assert.True(door.animator.parameters["isOpen"]);
		Assert.Equal("Close Door", item.text);
		Game.Play("Interact", "*2");
		Assert.False(door.isOpen);
		Assert.False(door.animator.parameters["isOpen"]);
		Assert.Equal("Open Door", item.text);
		// Fifteen steps left are 3 units, taking the player to lane -3 in front of the cellar
		// door.
		Game.Play("Horizontal=-1 *15", "*3", "Interact", "*2");
		Assert.False(Game.Get<IoDoor>("Cellar Door").isOpen);
		Assert.Equal("Locked Door", item.text);
	}

	[Fact]
	public void Interact_toggles_the_lights_of_a_switch_and_a_locked_switch_says_so()
	{
		// Lane 3 faces the light switch that drives Lamp 1 and Lamp 2.
		Game.StandAt(3);
		IoLightswitch lightSwitch = Game.Get<IoLightswitch>("Light Switch");
		Light lamp1 = Game.Get<Light>("Lamp 1"), lamp2 = Game.Get<Light>("Lamp 2");
		Text item = Game.Get<Text>("ItemTextBox");
		Game.Play("Interact", "*2");
		Assert.True(lightSwitch.isOn && lamp1.enabled && lamp2.enabled);
		Assert.True(lightSwitch.animator.parameters["isOn"]);
		Assert.Equal("Switch off", item.text);
		Game.Play("Interact", "*2");
		Assert.False(lightSwitch.isOn || lamp1.enabled || lamp2.enabled);
		Assert.Equal("Switch on", item.text);
		// Fifteen steps right take the player from lane 3 to lane 6, in front of the attic switch.
		Game.Play("Horizontal=1 *15", "*3", "Interact", "*2");
		Assert.False(Game.Get<IoLightswitch>("Attic Switch").isOn || Game.Get<Light>("Attic Lamp").enabled);
		Assert.Equal("It's locked", item.text);
	}

	[Fact]
	public void Interact_picks_up_the_flashlight_and_batteries_until_the_inventory_is_full()
	{
		// Lane -6 faces the flashlight pickup.
		Game.StandAt(-6);
		Inventory inventory = Game.Get<Inventory>("Player");
		Game.Play("Interact", "*2");
		Assert.NotNull(inventory.flashlightSlot);
		Assert.False(Game.Get<Renderer>("Flashlight Pickup").enabled);
		Assert.False(Game.Get<Collider>("Flashlight Pickup").enabled);
		Assert.Equal(Game.Get<PlayerControl>("Player").GetPlayerMessage(PlayerControl.PlayerMessage.getFlashlight), Game.Get<Text>("MessageTextBox").text);
		// With one generic slot, the first battery fills the inventory. The flashlight is held in
		// its own slot and does not count against this limit.
		inventory.slotsGenericMax = 1;
		// Ten steps left are 2 units, taking the player to lane -8 and Battery 1.
		Game.Play("Horizontal=-1 *10", "*3", "Interact", "*2");
		Assert.Equal(1, inventory.CountItemsOfType<InvBattery>());
		Assert.False(Game.Get<Renderer>("Battery 1").enabled);
		// Lane -10 is Battery 2, which has to stay on the shelf because the single slot is already
		// taken.
		Game.Play("Horizontal=-1 *10", "*3", "Interact", "*2");
		Assert.True(Game.Get<Renderer>("Battery 2").enabled);
		inventory.slotsGenericMax = 10;
		Game.Play("Interact", "*2");
		Assert.True(Game.Get<Renderer>("Battery 2").enabled);
		Assert.Equal(1, inventory.CountItemsOfType<InvBattery>());
	}

	[Fact]
	public void Inventory_holds_items_counts_free_slots_and_draws_a_battery_icon_each()
	{
		Game.Load(1);
		Inventory inventory = Game.Get<Inventory>("Player");
		Transform hud = GameObject.Find("Inventory Canvas").transform;
		// Two generic slots let the test fill the inventory with two batteries while the
		// flashlight goes into its own slot.
		inventory.slotsGenericMax = 2;
		Game.Play("");
		InvBattery first = new InvBattery(), second = new InvBattery();
		// A null item is refused.
		Assert.False(inventory.Add(null));
		Assert.True(inventory.Add(first));
		// Adding the flashlight does not use a generic slot, which is why the second battery still
		// fits and only then is the inventory full.
		Assert.True(inventory.Add(new InvFlashlight(false)));
		Assert.True(inventory.Add(second));
		Assert.True(inventory.IsFull());
		Assert.False(inventory.Add(new InvBattery()));
		Assert.Equal(0, inventory.slotsFree);
		Assert.True(inventory.CheckForItem(first));
		// The lookup is by instance, so a new battery of the same type is not found.
		Assert.False(inventory.CheckForItem(new InvBattery()));
		Assert.Equal(2, inventory.CountItemsOfType<InvBattery>());
		// An empty step lets the HUD redraw after the adds.
		Game.Play("");
		// Two icons are expected, one per battery and none for the flashlight; the -1 removes the
		// canvas's own transform, which GetComponentsInChildren includes.
		Assert.Equal(2, hud.GetComponentsInChildren<Transform>().Length - 1);
		// The first battery added is the one that comes out.
		Assert.Same(first, inventory.TakeOutBattery());
		Assert.Equal(1, inventory.slotsFree);
		Game.Play("");
		Assert.Equal(1, hud.GetComponentsInChildren<Transform>().Length - 1);
	}

	[Fact]
	public void Items_take_rising_ids_hold_one_battery_and_drain_to_zero()
	{
		InvBattery battery = new InvBattery(1f, 1f, 6f);
		InvFlashlight flashlight = new InvFlashlight(true);
		// Item ids rise by one for each item made, so two items built back to back differ by
		// exactly 1.
		Assert.Equal(battery.GetId() + 1, flashlight.GetId());
		// A flashlight built with true comes with a battery and holds only one, so a second is
		// refused. A battery takes no subitems at all.
		Assert.NotNull(flashlight.GetBattery());
		Assert.False(flashlight.AddSubitemToList(new InvBattery()));
		Assert.False(battery.AddSubitemToList(new InvBattery()));
		// A charge above the second argument comes back as 2, and a negative charge comes back as
		// 1.
		Assert.Equal(2f, new InvBattery(3f, 2f).GetCharge());
		Assert.Equal(1f, new InvBattery(-1f).GetCharge());
		// A drain of 5 takes this battery from 1 to 0.5. A drain larger than what is left still
		// reports true and leaves 0, and after that any drain reports false.
		Assert.True(battery.DoDrain(5f));
		Assert.Equal(0.5f, battery.GetCharge(), 5);
		Assert.True(battery.DoDrain(10f));
		Assert.False(battery.DoDrain(1f));
		Assert.Equal(0f, battery.GetCharge());
	}

	[Fact]
	public void Flashlight_lights_drains_warns_swaps_batteries_and_goes_out_empty()
	{
		Game.StandAt(-6);
		// This picks up the flashlight at lane -6, then walks 2 units left and picks up Battery 1
		// at lane -8 as the spare.
		Game.Play("Interact", "*2", "Horizontal=-1 *10", "*3", "Interact", "*2");
		FlashlightControl control = Game.Get<FlashlightControl>("Flashlight");
		Light light = Game.Get<Light>("Flashlight");
		// Random flicker is turned off so intensity and colour depend on the charge alone.
		control.allowRandomFlicker = false;
		Assert.False(light.enabled);
		Game.Play("Flashlight", "");
		InvBattery battery = control.batteryItem;
		Assert.True(light.enabled);
		Assert.Equal(0.55f * battery.GetCharge(), light.intensity, 4);
		float charge = battery.GetCharge();
		Game.Play("*50");
		// Fifty steps are one second, so the expected drain is 1/60 of a charge unit per second of
		// light.
		Assert.Equal(charge - 1f / 60f, battery.GetCharge(), 4);
		// A press of Battery while the charge is still high keeps the current battery.
		Game.Play("Battery", "");
		Assert.Same(battery, control.batteryItem);
		// At 0.9 the next press swaps in the spare from the inventory, which leaves no batteries
		// there.
		battery.charge = 0.9f;
		Game.Play("Battery", "");
		Assert.NotSame(battery, control.batteryItem);
		Assert.Equal(0, Game.Get<Inventory>("Player").CountItemsOfType<InvBattery>());

		// A charge of 1.3 out of 2 is 65%, below the 66% warning but above the 33% one.
		control.batteryItem = new InvBattery(1.3f, 2f);
		control.allowRandomFlicker = true;
		string output = Game.Output("", "");
		Assert.Contains("Charge at 66%", output);
		Assert.DoesNotContain("Charge at 33%", output);
		Assert.True(Game.Get<LightFlickerSoft>("Flashlight").doFlicker);
		// The colour is lerped from empty to full by charge over capacity, here 1.3 / 2 = 0.65.
		Assert.Equal(Color.Lerp(control.colorEmpty, control.colorFull, control.batteryItem.charge / 2f), light.color);
		// A charge of 0.6 out of 2 is 30%, which crosses the 33% warning.
		control.batteryItem.charge = 0.6f;
		Assert.Contains("Charge at 33%", Game.Output(""));

		// With the light switched off, ten steps must leave the charge untouched.
		Game.Play("Flashlight", "");
		Assert.False(light.enabled);
		charge = control.batteryItem.charge;
		Game.Play("*10");
		Assert.Equal(charge, control.batteryItem.charge);
		Game.Play("Flashlight", "");
		// An empty battery should turn the light off by itself within two steps.
		control.batteryItem.charge = 0f;
		Game.Play("*2");
		Assert.False(light.enabled || control.isOn);
	}

	[Fact]
	public void A_left_click_carries_the_key_and_a_right_click_throws_it()
	{
		Game.Shrink();
		Game.TakeKey();
		IoPickup key = Game.Get<IoPickup>("Old Key");
		// While carried, the key sits at the hand, is kinematic and has its collider off.
		// Physics.Step skips kinematic bodies and only gathers enabled colliders, so the key
		// neither falls nor starts any contacts.
		Assert.Same(key, Game.Get<PlayerControl>("Player").carriedItem);
		Assert.Same(GameObject.Find("Hand").transform, key.transform.parent);
		Assert.Equal(key.transform.parent.position, key.transform.position);
		Assert.True(key.GetComponent<Rigidbody>().isKinematic);
		Assert.False(key.GetComponent<Collider>().enabled);
		Assert.Equal("pickUp", key.audioSource.clip.name);
		// After the throw, 100 steps are two seconds for the key to fall. Physics.Step zeroes the
		// velocity of a body resting on a solid collider of an object that has no body, which is
		// why the key reads zero once it lands.
		Game.Play("Mouse1", "*100");
		Assert.Null(Game.Get<PlayerControl>("Player").carriedItem);
		Assert.Null(key.transform.parent);
		Assert.True(key.GetComponent<Collider>().enabled);
		Assert.Equal(Vector3.zero, key.GetComponent<Rigidbody>().velocity);
		Assert.Equal("dropOnFloor", key.audioSource.clip.name);
	}

	[Fact]
	public void Portals_shrink_and_grow_the_player_and_the_carried_key()
	{
		Game.Shrink();
		Transform player = GameObject.Find("Player").transform;
		PlayerControl control = Game.Get<PlayerControl>("Player");
		PlayerCharacterController walker = Game.Get<PlayerCharacterController>("Player");
		// Shrunk, the player is at half scale and half walkSpeed (10 to 5), and sizeLevel is -1.
		Assert.Equal(0.5f, player.localScale.x);
		Assert.Equal(5f, walker.walkSpeed);
		Assert.Equal(-1, control.sizeLevel);
		Assert.Equal(180f, player.eulerAngles.y, 3);
		Assert.Equal(6f, player.position.x, 3);
		// The exit z is checked inside a small window rather than at exactly -15.
		Assert.InRange(player.position.z, -15.01f, -14.5f);
		Game.TakeKey();
		Game.GrowBack();
		Assert.Equal(1f, player.localScale.x);
		Assert.Equal(10f, walker.walkSpeed);
		Assert.Equal(0, control.sizeLevel);
		Assert.Equal(270f, player.eulerAngles.y, 3);
		Assert.InRange(player.position.x, -9.01f, -8f);
		// The key is carried through the bigger portal and comes out at size level 1.
		Assert.Equal(1, Game.Get<IoPickup>("Old Key").sizeLevel);
	}

	[Fact]
	public void The_key_at_its_size_opens_the_door_and_the_ending_runs_to_its_quit()
	{
		Game.Shrink();
		Game.TakeKey();
		Game.GrowBack();
		// After growing back at (-9, 1, 9) facing -x, 45 steps left are 9 units along -z, which
		// brings the player to lane 0 in front of the door.
		Game.Play("Horizontal=-1 *45", "*3");
		Transform player = GameObject.Find("Player").transform;
		// Another object named "door" must not turn in place of the door the key is used on.
		Transform door = GameObject.Find("door").transform;
		// The renames give the cellar door the name "door", so the key's door must be the one that
		// turns, whatever name lookup would find.
		door.name = "Front Door";
		GameObject.Find("Cellar Door").name = "door";
		// 3000 steps are 60 seconds at fifty steps a second, long enough for the ending to reach
		// its quit.
		string output = Game.Output("Mouse0", "*3000");
		Assert.Contains("Audio: Front Door plays doorOpen", output);
		// Splitting on the phrase gives two pieces only when endingAtmo plays exactly once.
		Assert.Equal(2, output.Split("plays endingAtmo").Length);
		Assert.Contains("Application.Quit()", output);
		Assert.InRange(door.eulerAngles.y, 199f, 200f);
		Assert.Equal(0f, GameObject.Find("door").transform.eulerAngles.y);
		// The ending leaves the player at x = -25, with the renamed cellar door still at 0.
		Assert.Equal(-25f, player.position.x, 1);
		Assert.True(Game.Get<Light>("Sun").enabled);
		Assert.True(Game.Get<Light>("Sun").intensity >= 1.53f);
		Assert.True(Game.Get<Image>("Black").enabled && Game.Get<Image>("Credits").enabled && Game.Get<Image>("ThanksForPlaying").enabled);
		Assert.False(Game.Get<Renderer>("Old Key").enabled || Game.Get<Text>("Reticle").enabled);
	}

	[Fact]
	public void Escape_quits()
	{
		Game.Start();
		// Cancel prints the quit call and raises Engine.quit; Game.Load clears that flag for later
		// tests.
		Assert.Contains("Application.Quit()", Game.Output("Cancel"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Lights_flicker_while_doFlicker_is_on()
	{
		Game.Load(1);
		Light lamp = Game.Get<Light>("Lamp 3");
		LightFlickerSoft soft = Game.Get<LightFlickerSoft>("Flashlight");
		bool on = false, off = false;
		// A hundred steps give the random flicker enough chances to show Lamp 3 both on and off.
		for (int i = 0; i < 100; i++)
		{
			Game.Play("");
			on |= lamp.enabled;
			off |= !lamp.enabled;
		}
		Assert.True(on && off);
		// With flicker stopped, the lamp must keep whichever state it last had.
		Game.Get<LightFlicker>("Lamp 3").doFlicker = false;
		bool stays = lamp.enabled;
		Game.Play("*50");
		Assert.Equal(stays, lamp.enabled);

		// Before soft flicker is turned on, the multiplier rests at 1.
		Assert.Equal(1f, soft.multipler);
		soft.doFlicker = true;
		float low = 1f, high = 0f;
		for (int i = 0; i < 200; i++)
		{
			Game.Play("");
			low = Mathf.Min(low, soft.multipler);
			high = Mathf.Max(high, soft.multipler);
		}
		// The multiplier must stay within 0 to 1 and come close to both ends.
		Assert.True(low >= 0f && low < 0.1f && high > 0.9f && high <= 1f);
		// Equal minimum and maximum times make the next state's duration exact: an expired off
		// state turns on for 1, and the next expired on state turns off for 0.1.
		soft.minOnTime = soft.maxOnTime = 1f;
		soft.minOffTime = soft.maxOffTime = 0.1f;
		soft.isOn = false;
		soft.stateDuration = 0f;
		Game.Play("");
		Assert.True(soft.isOn);
		Assert.Equal(1f, soft.stateDuration);
		soft.stateDuration = 0f;
		Game.Play("");
		Assert.Equal(0.1f, soft.stateDuration);
		// Stopping the soft flicker puts the multiplier back to 1.
		soft.doFlicker = false;
		Game.Play("");
		Assert.Equal(1f, soft.multipler);
	}

	[Fact]
	public void A_follower_keeps_its_offset_and_Reset_puts_it_back()
	{
		Game.Load(1);
		GameObject target = new GameObject("Target");
		GameObject follower = new GameObject("Follower");
		follower.transform.localPosition = new Vector3(1f, 2f, 0f);
		follower.transform.Rotate(0f, 30f, 0f);
		FollowGameObject follow = follower.AddComponent<FollowGameObject>();
		follow.objectToFollow = target;
		// The first step records the follower's offset from the target, which is still at the
		// origin.
		Game.Play("");
		target.transform.position = new Vector3(5f, 0f, 0f);
		target.transform.Rotate(0f, 90f, 0f);
		target.transform.localScale = new Vector3(2f, 2f, 2f);
		Game.Play("");
		// The offset (1, 2, 0) is added to the target's new position (5, 0, 0) without being
		// turned or scaled with it. The yaw adds the target's 90 to the follower's 30, giving 120,
		// and scale is left alone.
		Assert.Equal(new Vector3(6f, 2f, 0f), follower.transform.position);
		Assert.Equal(120f, follower.transform.eulerAngles.y, 3);
		Assert.Equal(Vector3.one, follower.transform.localScale);
		follow.followScale = true;
		Game.Play("");
		Assert.Equal(2f, follower.transform.localScale.x);
		// Reset returns the follower to its starting pose of (1, 2, 0), 30 degrees and unit scale.
		follow.Reset();
		Assert.Equal(new Vector3(1f, 2f, 0f), follower.transform.position);
		Assert.Equal(30f, follower.transform.eulerAngles.y, 3);
		Assert.Equal(Vector3.one, follower.transform.localScale);

		// With no offset and following local values, the follower first copies only the yaw of 90.
		// Its own local (3, 0, 0) under the holder at (10, 0, 0) gives 13.
		follow.keepInitialOffset = false;
		follow.followLocal = true;
		follow.followPosition = false;
		follower.transform.SetParent(new GameObject("Holder").transform);
		follower.transform.parent.position = new Vector3(10f, 0f, 0f);
		follower.transform.localPosition = new Vector3(3f, 0f, 0f);
		Game.Play("");
		Assert.Equal(new Vector3(13f, 0f, 0f), follower.transform.position);
		Assert.Equal(90f, follower.transform.eulerAngles.y, 3);
		// Turning position on copies the target's (5, 0, 0) into the local position, giving 10 + 5
		// = 15.
		follow.followPosition = true;
		Game.Play("");
		Assert.Equal(new Vector3(15f, 0f, 0f), follower.transform.position);

		// A follower with no initial offset takes the target's position and yaw outright.
		GameObject plain = new GameObject("Plain Follower");
		FollowGameObject noOffset = plain.AddComponent<FollowGameObject>();
		noOffset.objectToFollow = target;
		noOffset.keepInitialOffset = false;
		Game.Play("", "");
		Assert.Equal(90f, plain.transform.eulerAngles.y, 3);
		Assert.Equal(target.transform.position, plain.transform.position);
	}

	[Fact]
	public void Fog_takes_its_colour_at_start()
	{
		// The fog is made red before the load, so a match afterwards shows the scene set the
		// colour at start.
		RenderSettings.fogColor = Color.red;
		Game.Load(1);
		Game.Play("");
		Assert.Equal(Game.Get<GlobalFogColor>("World").fogColor, RenderSettings.fogColor);
	}

	[Fact]
	public void Closeup_rig_switches_scales_colours_places_and_turns_the_item()
	{
		Game.Load(1);
		CloseupCameraControl rig = Game.Get<CloseupCameraControl>("Closeup Rig");
		Light key = Game.Get<Light>("Closeup Key Light");
		Transform view = GameObject.Find("Item View").transform;
		Game.Play("");
		Assert.False(key.enabled);
		Assert.Equal(0.6f, view.localPosition.z);
		rig.EnableLightrig(true);
		Assert.True(key.enabled);
		// Scaling is applied to the base intensity rather than stacked: 2 × 0.5 gives 1 both
		// times.
		rig.ScaleLightrigIntensities(0.5f);
		rig.ScaleLightrigIntensities(0.5f);
		Assert.Equal(1f, key.intensity);
		rig.SetLightrigColors(Color.red);
		Assert.Equal(Color.red, key.color);
		// Reset restores the base intensity of 2 and white light.
		rig.ResetLightrig();
		Assert.Equal(2f, key.intensity);
		Assert.Equal(Color.white, key.color);
		rig.EnableLightrig(false);
		Assert.False(key.enabled);

		rig.ItemRotate(true);
		// Three steps of Mouse X = 10 turn the item view about 5 degrees negatively about y, with
		// no tilt in x.
		Game.Play("", "Mouse X=10 *3");
		Assert.InRange(view.localRotation.eulerAngles.y, 354f, 356f);
		Assert.Equal(0f, view.localRotation.eulerAngles.x, 3);
		// Turned on its side, the item still turns about the camera's up axis, which stays its right.
		Transform cam = GameObject.Find("Player Camera").transform;
		// Rolled 90 degrees about z, the view's right axis lines up with the camera's up axis. A
		// turn about that axis leaves it unchanged, so the distance stays 0.
		view.rotation = cam.rotation * Quaternion.Euler(0f, 0f, 90f);
		Game.Play("Mouse X=10 *3");
		Assert.Equal(0f, Vector3.Distance(cam.up, view.right), 4);
		// Switching rotation off resets the view to no local rotation.
		rig.ItemRotate(false);
		Assert.Equal(Quaternion.identity, view.localRotation);
	}

	[Fact]
	public void UI_lines_show_for_three_seconds_and_the_flashlight_has_a_message()
	{
		Game.Load(1);
		Game.Play("");
		Game.Get<UITextScript>("UIText").setText("Hello");
		Text line = Game.Get<Text>("UIText");
		// At fifty steps a second, 145 steps are 2.9 seconds, so the line still shows; ten more
		// steps reach 3.1 seconds and clear it.
		Game.Play("*145");
		Assert.Equal("Hello", line.text);
		Game.Play("*10");
		Assert.Equal("", line.text);
		PlayerControl control = Game.Get<PlayerControl>("Player");
		Assert.StartsWith("Picked up flashlight.", control.GetPlayerMessage(PlayerControl.PlayerMessage.getFlashlight));
		// The pickupBattery message has no text and comes back null.
		Assert.Null(control.GetPlayerMessage(PlayerControl.PlayerMessage.pickupBattery));
	}
}
