using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with lines of input, as a player types them.
static class Game
{
	static Game()
	{
		Scenes.Register();
	}

	public static void Load(int scene)
	{
		Engine.quit = false;
		Engine.Load(scene);
	}

	// The house with the intro clicked through: the player has control at (0, 1, 0), facing -x.
	public static void Start()
	{
		Load(1);
		Play("", "Mouse0", "", "Mouse0", "*2");
	}

	// From the start, stands at x = -8 on the lane z, looking at the wall at x = -10.
	public static void StandAt(int z)
	{
		Start();
		Play("Vertical=1 *40", (z < 0 ? "Horizontal=-1 *" : "Horizontal=1 *") + Math.Abs(z) * 5, "*3");
	}

	// From the start, shrinks through the smaller portal, coming out at (6, 1, -15) facing -z.
	public static void Shrink()
	{
		StandAt(9);
		Play("Vertical=-1 *6");
	}

	// While small, walks up to the shelf and takes the key off it with a left click.
	public static void TakeKey()
	{
		Play("*3", "Vertical=1 *10", "*3", "Mouse0", "*2");
	}

	// Grows back through the bigger portal, coming out at (-9, 1, 9) facing -x.
	public static void GrowBack()
	{
		Play("Vertical=-1 *35");
	}

	public static void Play(params string[] lines)
	{
		foreach (string line in lines) Program.Play(line);
	}

	// What the lines print.
	public static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Play(lines); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
