using System;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- SCENE [NAME], then one command a line on standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Scenes.Build(args[0], args.Length > 1 ? args[1] : null))
		{
			Console.Error.WriteLine("usage: example game | dots LineTesting|linesdrawing|MakingLineMouse | sketch | draw | parts");
			return 2;
		}
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
		}
		return 0;
	}
}
