using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: PutBackGameStatics]

/// <summary>Each test starts with the game's static fields at their first values and leaves them so, whatever it changed.</summary>
public class PutBackGameStaticsAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
	public override void Before(System.Reflection.MethodInfo test) { TestWorld.ResetGameStatics(); }
	public override void After(System.Reflection.MethodInfo test) { TestWorld.ResetGameStatics(); }
}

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
		ResetGameStatics();
		return Host.Boot(dataDir ?? Data(), scene);
	}

	// The game keeps its state across scenes in static fields (GlobalManager and others); a process starts with their
	// initial values, so each boot of a test, and the start and end of each test, puts back the values they had before the first test.
	static List<KeyValuePair<System.Reflection.FieldInfo, object>> s_statics;
	public static void ResetGameStatics()
	{
		if (s_statics == null)
		{
			s_statics = new List<KeyValuePair<System.Reflection.FieldInfo, object>>();
			foreach (Type t in typeof(GlobalManager).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) s_statics.Add(new KeyValuePair<System.Reflection.FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		foreach (KeyValuePair<System.Reflection.FieldInfo, object> kv in s_statics) kv.Key.SetValue(null, kv.Value);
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

	/// <summary>The shipped reply of `method` with `edit` applied (for Data's replies).</summary>
	public static string Edit(string method, Action<JsonObject> edit)
	{
		JsonObject json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", method + ".json"))).AsObject();
		edit(json);
		return json.ToJsonString();
	}

	/// <summary>The text shown at PATH (TextMesh, tk2dTextMesh or UI Text), null when there is none. Makes nothing.</summary>
	public static string Text(string path)
	{
		GameObject go = Host.Find(path);
		if (go == null) return null;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is TextMesh) return ((TextMesh)c).text;
			if (c is tk2dTextMesh) return ((tk2dTextMesh)c).text;
			if (c is UnityEngine.UI.Text) return ((UnityEngine.UI.Text)c).text;
		}
		return null;
	}

	/// <summary>Whether the object at PATH exists and is active in the hierarchy.</summary>
	public static bool Active(string path)
	{
		GameObject go = Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>The value of `key` in the last request of `method` sent to the server stand-in (null when absent).</summary>
	public static string Sent(string method, string key)
	{
		Server.GameServer.Request last = null;
		foreach (Server.GameServer.Request r in Host.Server.Requests) if (r.Method == method) last = r;
		Assert.True(last != null, method + " was not sent");
		JsonNode value = JsonNode.Parse(last.Params)[key];
		return value == null ? null : value.ToString();
	}
}
