using System;
using System.IO;

namespace EndlessRunner.Host
{
	static class Program
	{
		/// <summary>
		/// Options: --pc (PC mode, scene Home_PC), --prefs FILE (where the records are kept),
		/// --screen WIDTHxHEIGHT. Commands come on standard input, one a line.
		/// </summary>
		static int Main(string[] args)
		{
			bool pc = Array.IndexOf(args, "--pc") >= 0;
			int at = Array.IndexOf(args, "--prefs");
			string prefs = at >= 0 ? args[at + 1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "endless-runner", "prefs.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
			at = Array.IndexOf(args, "--screen");
			string[] screen = (at >= 0 ? args[at + 1] : "1280x720").Split('x');
			Game game = new Game(pc, prefs, Console.Out, int.Parse(screen[0]), int.Parse(screen[1]));
			string line;
			while ((line = Console.ReadLine()) != null && game.Run(line)) { }
			return 0;
		}
	}
}
