using System;
using UnityEngine;

/// <summary>
/// The start of the game: plays the engine's part in a console, always from the main menu.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Console.WriteLine(Host.Start());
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
