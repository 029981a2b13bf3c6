/*
 * Checks the refusals of the key door and when a dropped pickup makes its sound. Positions come
 * from the Game helpers, while the carried item and the size level are set directly on
 * PlayerControl instead of being played.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and refusals that play rests on.
public class RuleTests
{
	[Fact]
	public void The_door_refuses_no_object_a_wrong_object_a_wrong_size_and_another_player_size()
	{
		// At lane 0 facing the door, each left click tries the door with whatever is carried:
		// nothing, then the wrong item, then the key at the wrong size, then the player at a
		// different size.
		Game.StandAt(0);
		PlayerControl control = Game.Get<PlayerControl>("Player");
		IoDoor door = Game.Get<IoDoor>("door");
		Text line = Game.Get<Text>("UIText");
		Game.Play("Mouse0", "");
		Assert.StartsWith("This door is different.", line.text);
		Assert.Equal("doorLocked", door.audioSource.clip.name);
		control.carriedItem = Game.Get<IoPickup>("Battery 1");
		Game.Play("Mouse0", "");
		Assert.StartsWith("That object can't open the door.", line.text);
		control.carriedItem = Game.Get<IoPickup>("Old Key");
		Game.Play("Mouse0", "");
		Assert.StartsWith("It won’t fit.", line.text);
		// Setting the player's size by hand triggers the out-of-reach refusal, and the door must
		// stay shut without the ending's quit.
		control.sizeLevel = 1;
		Game.Play("Mouse0", "");
		Assert.Equal("It’s out of reach.", line.text);
		Assert.Equal(0f, door.transform.eulerAngles.y);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void A_drop_sounds_only_after_the_game_started_and_not_on_the_player()
	{
		Game.Load(1);
		AudioSource sound = Game.Get<AudioSource>("Battery 1");
		// Before the intro is clicked through, pickups settling in the scene stay silent.
		Game.Play("*10");
		Assert.False(sound.isPlaying);
		Game.Play("Mouse0", "", "Mouse0", "*2");
		// Placed at 2.3, the battery falls under Physics.Step's gravity. The sound is expected
		// only after it lands, not during the first twenty steps.
		GameObject.Find("Battery 1").transform.position = new Vector3(0f, 2.3f, 0f);
		Game.Play("*20");
		Assert.True(GameObject.Find("Battery 1").transform.position.y < 2f);
		Assert.False(sound.isPlaying);
		Game.Play("*30");
		Assert.True(sound.isPlaying);
		Assert.Equal("dropOnFloor", sound.clip.name);
	}
}
