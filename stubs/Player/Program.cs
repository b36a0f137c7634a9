// The start: boots the game on the server stand-in and runs typed commands, one a line, until end of input or "quit".
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string dataDir = null, scene = "Title";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") dataDir = args[++i];
			else if (args[i] == "--scene") scene = args[++i];
		}
		if (dataDir == null)
		{
			dataDir = Path.Combine("stubs", "Server", "data");
			if (!Directory.Exists(dataDir)) dataDir = Path.Combine(AppContext.BaseDirectory, "ServerData");
		}
		Host.Boot(dataDir, scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = parts.Length > 1 ? parts[1].Trim() : null;
			try
			{
				switch (parts[0])
				{
					case "quit": Host.Shutdown(); return 0;
					case "frames": Host.Frames(int.Parse(arg)); break;
					case "tap": Console.WriteLine(Host.Tap(arg)); break;
					case "press": Console.WriteLine(Host.Press(arg)); break;
					case "slide":
						string[] d = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						Console.WriteLine(Host.Slide(float.Parse(d[0]), float.Parse(d[1])));
						break;
					case "release": Console.WriteLine(Host.Release()); break;
					case "key": Host.Key(arg); break;
					case "type":
						string[] pt = arg.Split(new[] { ' ' }, 2);
						Console.WriteLine(Host.TypeText(pt[0], pt.Length > 1 ? pt[1] : string.Empty));
						break;
					case "scene": Host.Scene(arg); break;
					case "show": Console.Write(Host.Show(arg)); break;
					default: Console.WriteLine("unknown command: " + parts[0]); break;
				}
			}
			catch (Exception e) { Console.WriteLine("error: " + e); }
		}
		Host.Shutdown();
		return 0;
	}
}
