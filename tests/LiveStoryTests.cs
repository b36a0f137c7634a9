// Issue 12: the debug launcher and the live story rows (probe).
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LiveStoryTests
{
	readonly ITestOutputHelper m_out;
	public LiveStoryTests(ITestOutputHelper o) { m_out = o; }

	static T Place<T>(string path) where T : Component
	{
		return (T)Placeholders.Place(GameObject.Find(path), typeof(T));
	}

	static JsonData Shipped(string method)
	{
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", method + ".json")));
	}

	[Fact]
	public void ProbeUnlockRival()
	{
		TestWorld.Boot("LiveStory");
		MusicUnlockDialog unlock = Place<MusicUnlockDialog>("UICamera/Anchor/Dialog/Dialog_0411");
		Host.Frames(1);
		MusicNameData m = new MusicNameData { mndMi = 2, mndMd = 3, mndMn = "はじまりの歌" };
		unlock.Draw(0, m, null);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("Dialog_0411"));
		Host.Tap("Dialog_0411/W_Dialog/B_DialogOK");

		RivalDialog rival = Place<RivalDialog>("UICamera/Anchor/Dialog/Dialog_0305");
		Host.Frames(1);
		RivalData rd = new RivalData();
		rd.setData(Shipped("game.gameResultMethod")["grresRd"]);
		rival.DrawDialog(rd, "あと1時間", "はじまりの歌", 1);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("Dialog_0305"));
		Host.Tap("Dialog_0305/W_Dialog/B_DialogClose");
		SpliveData sd = new SpliveData();
		sd.setData(JsonMapper.ToObject("{\"sdSf\":1,\"sdStt\":\"フルコンボ\",\"sdSr\":[{\"idIi\":9,\"idIt\":3,\"idIn\":\"SP\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":1,\"idImnu\":0,\"idIu\":1,\"idDp\":0}],\"sdRii\":0,\"sdSet\":\"2026/12/13 20:00:00\"}"));
		rival.DrawDialog(sd, "あと2時間", "はじまりの歌", null, 2);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("Dialog_0305"));
	}
}
