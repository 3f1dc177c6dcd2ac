// Starts Jelly Jam in the host: dotnet run --project Host -- [--lang N] [--debug] [--warp N] [--prefs FILE] [SCENE]
// then plays the commands typed on standard input (see Game.Execute).
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = "playerprefs.txt", scene = "page_logo";
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--lang": Game.Lang = int.Parse(args[++i]); break;
				case "--debug": Game.DebugMode = true; break;
				case "--warp": Game.Warp = int.Parse(args[++i]); break;
				case "--prefs": prefs = args[++i]; break;
				default: scene = args[i]; break;
			}
		}
		Game.Setup(prefs);
		Game.Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null) Game.Execute(line, Console.Out);
	}
}
