using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts one of the example's scenes and types commands into it, as the example does,
/// keeping what the game prints.</summary>
static class Play
{
	public static readonly List<string> Output = new List<string>();

	public static void Start(string scene, string name = null, int seed = 1)
	{
		Output.Clear();
		Host.Output = Output.Add;
		Random.InitState(seed);
		Assert.True(Scenes.Build(scene, name));
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public static List<string> Run(params string[] lines)
	{
		int from = Output.Count;
		foreach (string line in lines) Commands.Run(line);
		Assert.DoesNotContain(Output, l => l.StartsWith("exception:"));
		return Output.GetRange(from, Output.Count - from);
	}

	public static GameObject Find(string name) { return Commands.Find(name); }

	public static T Get<T>(string name) where T : Component { return Commands.Find(name).GetComponent<T>(); }

	public static void Drag(Vector3 from, Vector3 to)
	{
		Run(At("down", from), At("move", (from + to) / 2f), At("move", to), "up");
	}

	public static string At(string command, Vector3 p)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", command, p.x, p.y);
	}

	/// <summary>Waits in steps of a tenth of a second until done, at most the seconds given.</summary>
	public static bool Until(System.Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += 0.1f) Run("wait 0.1");
		return done();
	}

	public static bool WaitFor(string line, float seconds) { return Until(() => Output.Contains(line), seconds); }
}
