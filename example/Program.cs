// Plays Unity's part: builds the scenes, loads SCENE (default the first) and runs the commands
// read from standard input, one a line, printing every log line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Echo = true;
		Commands commands = new Commands(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!commands.Done && (line = Console.ReadLine()) != null) Console.Write(commands.Run(line));
	}
}
