using System;
using System.IO;
using CodeStage.AntiCheat;
using Leaderboard;

/// <summary>
/// The start: the score server stand-in on 127.0.0.1, the menus' scene, then one command a line from
/// standard input or the file named first on the command line. The saved prefs go to the file that
/// MENU_PREFS names (default: prefs.txt beside the program). MENU_PLATFORM names the RuntimePlatform
/// that Unity would report (default: Android).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		LeaderboardServer server = new LeaderboardServer();
		server.Start();
		string prefs = Environment.GetEnvironmentVariable("MENU_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		UnityEngine.Application.platform = Enum.Parse<UnityEngine.RuntimePlatform>(Environment.GetEnvironmentVariable("MENU_PLATFORM") ?? "Android");
		MenuScene scene = MenuScene.Build(prefs, server.Url);
		Console.WriteLine("The main menu is up. Commands: Component.Method args, set Component.field.member value, wait seconds.");
		TextReader input = (args.Length > 0) ? File.OpenText(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			if (echo)
				Console.WriteLine("> " + line);
			try
			{
				Console.WriteLine(scene.Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
		// Unity writes the prefs when the player quits.
		PlayerPrefsObscured.Save();
		server.Stop();
	}
}
