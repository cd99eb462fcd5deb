using System;
using UnityEngine;

/// <summary>
/// The start of the game: plays the engine's part in a console. Optional argument: the scene to
/// open once the main menu has started, as a button of the menu would.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine(Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			try
			{
				Console.WriteLine(Host.Run(line));
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
