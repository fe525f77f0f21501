using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does (Menu loaded, one frame run) and drives it with the host's commands.
public abstract class GameTest
{
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(Log);
		Host.Start();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	// Lets the logo intro play out, then presses A on Play.
	protected static void Play() { Run("wait 6.5", "press A"); }

	protected static GameObject Find(string name) { return Engine.Objects.Find(g => g.name == name); }

	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	protected static string[] Children(string name)
	{
		Transform t = Find(name).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
	}
}
