using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the Player does, on a copy of the server stand-in's data with a test's own replies.</summary>
public static class TestWorld
{
	/// <summary>Copy of the shipped server data, with each (method or path, json) of `replies` written over it; fresh PlayerPrefs unless keepPrefs.</summary>
	public static string Data(params string[] replies)
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		string from = Path.Combine(AppContext.BaseDirectory, "ServerData");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		for (int i = 0; i + 1 < replies.Length; i += 2)
		{
			string name = replies[i].Contains("/") ? replies[i] : replies[i] + ".json";
			string to = Path.Combine(dir, name);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.WriteAllText(to, replies[i + 1]);
		}
		return dir;
	}

	/// <summary>Fresh PlayerPrefs file, then Host.Boot on `dataDir` (default: the shipped data) and the scene.</summary>
	public static Server.GameServer Boot(string scene = "Title", string dataDir = null, bool freshPrefs = true)
	{
		if (freshPrefs)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "gametest-prefs-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
			PlayerPrefs.DeleteAll();
		}
		return Host.Boot(dataDir ?? Data(), scene);
	}

	/// <summary>Runs frames until `done` holds (or fails after maxFrames).</summary>
	public static void RunUntil(Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (done()) return;
			Host.Frames(1);
		}
		Assert.True(done(), "condition not reached in " + maxFrames + " frames");
	}

	/// <summary>The methods the server stand-in was asked for, in order.</summary>
	public static List<string> Methods()
	{
		List<string> list = new List<string>();
		foreach (Server.GameServer.Request r in Host.Server.Requests) if (r.Method != null) list.Add(r.Method);
		return list;
	}
}
