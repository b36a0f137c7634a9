// The start — Title, login, server calls and their error states, scene change, dialogs, the loading banner.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;
using Server;
using UnityEngine;
using Xunit;

public class StartTests
{
	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	static string DialogText()
	{
		return Host.Find("Dialog_0011/F_DialogText").GetComponent<UnityEngine.UI.Text>().text;
	}

	static bool Active(string path)
	{
		GameObject go = Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	// True once every HTTP request sent so far has been answered and `cond` holds (no frame runs in between).
	static bool Settled(Func<bool> cond)
	{
		while (EngineHost.InFlight > 0) Thread.Sleep(1);
		return cond();
	}

	static int Count(string method) { return TestWorld.Methods().Count(m => m == method); }

	// First run makes a player (uuid kept), later runs log in with it; the overlay covers the change to Home.
	[Fact]
	public void Start_MakesPlayerThenLogsIn_AndLoadsHome()
	{
		string data = TestWorld.Data();
		TestWorld.Boot("Title", data);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Home");
		Assert.True(Active("S_BackGround"));
		Assert.Equal("make.makeMethod", TestWorld.Methods()[0]);
		Assert.Equal("00000000-0000-0000-0000-000000001001", PlayerPrefs.GetString("uuid"));
		Assert.Equal(1001, Gm.UserId);
		Assert.Equal("session-0001", Gm.SessionId);
		TestWorld.RunUntil(() => !FadeInOut.Fading);
		Assert.False(Active("S_BackGround"));
		Assert.Contains("ただいまイベント開催中！", Host.Show("m_idolNews"));

		TestWorld.Boot("Title", data, freshPrefs: false);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Home");
		Assert.Equal("login.loginMethod", TestWorld.Methods()[0]);
		Assert.Contains("\"lreqSui\":\"00000000-0000-0000-0000-000000001001\"", Host.Server.Requests.First(r => r.Method != null).Params);
	}

	// A player still at the start of the tutorial goes to the opening instead of Home.
	[Fact]
	public void Start_TutorialAtOpening_LoadsOpening()
	{
		string reply = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "ServerData", "make.makeMethod.json"));
		reply = System.Text.RegularExpressions.Regex.Replace(reply, "\"lresTs\":\\s*0", "\"lresTs\": " + (int)GlobalManager.TUTORIAL_STATE.OP);
		TestWorld.Boot("Title", TestWorld.Data("make.makeMethod", reply));
		TestWorld.RunUntil(() => Application.loadedLevelName == "Opening");
		Assert.Equal((int)GlobalManager.TUTORIAL_STATE.OP, Gm.g_tutorialState);
	}

	// Error states 1 and 4 and an unreachable server give their dialog; OK goes to Title or Maintenance.
	[Theory]
	[InlineData("1", 1, "Title")]
	[InlineData("4", 4, "Maintenance")]
	[InlineData(null, 4, "Maintenance")]	// no server: the request fails
	public void ErrorState_ShowsItsDialog_OkMovesOn(string state, int textId, string scene)
	{
		TestWorld.Boot("Title", TestWorld.Data("make.makeMethod", "{\"state\":\"" + state + "\"}"));
		if (state == null) Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		TestWorld.RunUntil(() => DialogText() == ServerErrorText.GetErrorText(textId));
		Assert.True(Active("Dialog_0011/B_DialogOK"));
		Assert.False(Active("Dialog_0011/B_DialogRetry"));
		Assert.Equal((int)BaseConnect.LOAD_STATE.LOAD_ERROR, ((makeMethodConnect)UnityEngine.Object.FindObjectOfType(typeof(makeMethodConnect))).GetLoadState());
		UnityEngine.Object title = UnityEngine.Object.FindObjectOfType(typeof(TitleScene));

		Host.Tap("Dialog_0011/B_DialogOK");
		TestWorld.RunUntil(() => Application.loadedLevelName == scene && !ReferenceEquals(UnityEngine.Object.FindObjectOfType(typeof(TitleScene)), title));
		Assert.Equal(0, Gm.g_dialogOpenCount);
	}

	// State 5 gives the contact dialog; its button keeps the dialog open.
	[Fact]
	public void State5_ShowsContactDialog()
	{
		TestWorld.Boot("Title", TestWorld.Data("make.makeMethod", "{\"state\":\"5\"}"));
		TestWorld.RunUntil(() => DialogText() == ServerErrorText.GetErrorText(5));
		Assert.True(Active("Dialog_0011/B_DialogContact"));
		Assert.False(Active("Dialog_0011/B_DialogOK"));

		Host.Tap("Dialog_0011/B_DialogContact");
		Assert.Equal(1, Gm.g_dialogOpenCount);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	// States 11-13 show their text and clear the stored purchase.
	[Fact]
	public void PurchaseErrorState_ClearsStoredPurchase()
	{
		TestWorld.Boot("Title", TestWorld.Data("make.makeMethod", "{\"state\":\"12\"}"));
		PlayerPrefs.SetString("buyId", "gem_100");
		PlayerPrefs.SetInt("sakuraId", 3);
		TestWorld.RunUntil(() => DialogText() == ServerErrorText.GetErrorText(12));
		Assert.Equal("", PlayerPrefs.GetString("buyId"));
		Assert.Equal(0, PlayerPrefs.GetInt("sakuraId"));
	}

	// State 2 logs in again with the stored uuid and old session, then sends the call again with the new session; its callback runs.
	[Fact]
	public void SessionExpiry_LogsInAgain_AndResendsTheCall()
	{
		string data = TestWorld.Data("home.homeMethod", "{\"state\":\"2\"}");
		string home = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "ServerData", "home.homeMethod.json"));
		TestWorld.Boot("Title", data);
		TestWorld.RunUntil(() => Settled(() => Count("login.loginSessionMethod") == 1));
		System.IO.File.WriteAllText(System.IO.Path.Combine(data, "home.homeMethod.json"), home);
		TestWorld.RunUntil(() => Host.Show("m_idolNews").Contains("ただいまイベント開催中！"));

		List<GameServer.Request> calls = Host.Server.Requests.Where(r => r.Method == "home.homeMethod" || r.Method == "login.loginSessionMethod").ToList();
		Assert.Equal(new[] { "home.homeMethod", "login.loginSessionMethod", "home.homeMethod" }, calls.Select(r => r.Method));
		Assert.Contains("\"lsreqSi\":\"session-0001\"", calls[1].Params);
		Assert.Contains("\"lreqSui\":\"00000000-0000-0000-0000-000000001001\"", calls[1].Params);
		Assert.Contains("\"session-0001\"", calls[0].Params);
		Assert.Contains("\"session-0002\"", calls[2].Params);
		Assert.Equal("session-0002", Gm.SessionId);
	}

	// LoadSceneFade covers the screen while the wait flag is set, then fades out and gives input back.
	[Fact]
	public void LoadSceneFade_HoldsOverlayWhileWaitFlagIsSet()
	{
		TestWorld.Boot("Maintenance");
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Report", 0.5f, Color.white);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Report");
		Host.Frames(60);
		Assert.True(FadeInOut.Fading);
		Assert.True(Active("S_BackGround"));
		Assert.Equal("Maintenance", Gm.g_prevSceneName);

		FadeInOut.SceneChangeWaitFlagSetting(false);
		TestWorld.RunUntil(() => !FadeInOut.Fading);
		Assert.False(Active("S_BackGround"));
		Assert.True(tk2dUIManager.Instance == null || tk2dUIManager.Instance.gameObject.activeSelf);
	}

	// Rule: a scene change still waiting after 120 s gives the load-failed dialog; OK goes to Title.
	[Fact]
	public void LoadSceneFade_TimesOutAfter120s()
	{
		TestWorld.Boot("Maintenance");
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Report", 0.0f, Color.white);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Report");
		Host.Frames(30 * 110);
		Assert.False(Active("Dialog_0011/B_DialogOK"));
		TestWorld.RunUntil(() => Active("Dialog_0011/B_DialogOK"), 30 * 15);
		Assert.Equal(ClientErrorText.GetErrorText((int)ClientErrorText.DefineNum.CANT_CONNECT_SERVER), DialogText());

		Host.Tap("Dialog_0011/B_DialogOK");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Title");
	}

	// The cut-in change: the cut-in plays, the scene loads, and the cut-out ends it.
	[Fact]
	public void CutInStart_PlaysInLoadsAndPlaysOut()
	{
		TestWorld.Boot("Maintenance");
		FadeInOut.SceneChangeWaitFlagSetting(false);
		FadeInOut.CutInStart("Report");
		Assert.Contains("RaidLoadCutIn_AN", Host.Show("CutInObject"));
		FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);	// dropped while the cut-in runs
		bool home = false;
		TestWorld.RunUntil(() => (home |= Application.loadedLevelName == "Home") || Application.loadedLevelName == "Report" && Host.Show("CutInObject").Contains("RaidLoadCutOut_AN"));
		Assert.False(home);
		Assert.Contains("RaidStarSetOut_AN", Host.Show("CutInObject"));
		TestWorld.RunUntil(() => !FadeInOut.Fading);
	}

	// LoadFade covers the screen, holds while its wait flag is set, then clears.
	[Fact]
	public void LoadFade_HoldsWhileWaitFlagIsSet()
	{
		TestWorld.Boot("Maintenance");
		FadeInOut.WaitFlagSetting(true);
		FadeInOut.LoadFade(0.5f, 0.5f, Color.black);
		Host.Frames(60);
		Assert.True(FadeInOut.Fading);
		Assert.True(Active("S_BackGround"));
		Assert.Equal(1f, Host.Find("S_BackGround").GetComponent<UnityEngine.UI.Image>().color.a);

		FadeInOut.WaitFlagSetting(false);
		TestWorld.RunUntil(() => !FadeInOut.Fading);
		Assert.False(Active("S_BackGround"));
	}

	// Rule: only game.gameResultMethod offers a retry; Retry sends it again, Cancel goes to Title.
	[Fact]
	public void GameResultError_OffersRetry()
	{
		TestWorld.Boot("Maintenance", TestWorld.Data("game.gameResultMethod", "{\"state\":\"1\"}"));
		gameResultMethodConnect connect = new GameObject("Connect").AddComponent<gameResultMethodConnect>();
		connect.connect(null, true);
		TestWorld.RunUntil(() => Active("Dialog_0011/B_DialogRetry"));
		Assert.Equal(ClientErrorText.GetErrorText(2), DialogText());
		Assert.True(Active("Dialog_0011/B_DialogCancel"));
		Assert.False(Active("Dialog_0011/B_DialogOK"));

		Host.Tap("Dialog_0011/B_DialogRetry");
		TestWorld.RunUntil(() => Count("game.gameResultMethod") == 2 && Active("Dialog_0011/B_DialogRetry"));
		Host.Tap("Dialog_0011/B_DialogCancel");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Title");
	}

	// Rule: the request id is the byte sum of the UTF-8 params.
	[Fact]
	public void RequestId_IsByteSumOfParams()
	{
		TestWorld.Boot("Maintenance");
		loginMethodConnect connect = new GameObject("Connect").AddComponent<loginMethodConnect>();
		connect.m_data.lreqSui = "uuid-1";
		connect.m_data.lreqSi = "and";
		connect.m_data.lreqSun = "テスト";
		connect.connect(null, false);
		TestWorld.RunUntil(() => Settled(() => Count("login.loginMethod") == 1));
		GameServer.Request r = Host.Server.Requests.First(q => q.Method == "login.loginMethod");
		int sum = Encoding.UTF8.GetBytes(JsonMapper.ToJson(connect.m_data)).Sum(b => (int)b);
		Assert.Equal(sum.ToString(), r.Id);
	}

	// The banner list from mainUrl keeps the ids in their date window, and a scene change loads one of them.
	[Fact]
	public void LoadingBanner_ListFromMainUrl_LoadsABannerInItsWindow()
	{
		TestWorld.Boot("Maintenance");
		FadeInOut.SceneChangeWaitFlagSetting(false);
		FadeInOut.LoadSceneFade("Report", 0.5f, Color.white);
		TestWorld.RunUntil(() => !FadeInOut.Fading);
		List<string> paths = Host.Server.Requests.Select(r => r.Path).ToList();
		Assert.Contains("/IdolIncident/LoadingBanner/LoadingBanner2.txt", paths);
		// Ids 1-3 are in their window, 4 ended in 2020.
		List<string> loaded = paths.Where(p => p.Contains("Banner/Loading/loading_")).ToList();
		Assert.Single(loaded);
		Assert.Contains(loaded[0].Substring(loaded[0].Length - 3), new[] { "001", "002", "003" });
	}

	// Rule: an entry whose id is not a number is skipped; the others still give the banner and the scene change ends.
	[Fact]
	public void LoadingBanner_EntryWithBadId_IsSkipped()
	{
		TestWorld.Boot("Maintenance", TestWorld.Data("IdolIncident/LoadingBanner/LoadingBanner2.txt",
			"x1@2020/01/01 00:00:00@2099/12/31 23:59:59,2@2020/01/01 00:00:00@2099/12/31 23:59:59"));
		FadeInOut.SceneChangeWaitFlagSetting(false);
		FadeInOut.LoadSceneFade("Report", 0.5f, Color.white);
		TestWorld.RunUntil(() => !FadeInOut.Fading);
		Assert.Equal("Report", Application.loadedLevelName);
		Assert.Contains(Host.Server.Requests, r => r.Path.Contains("Banner/Loading/loading_002"));
	}

	// Rule: loading "Game", the gauge shows the share of assets loaded (1 - loading / max), never moves back, and fills at the end.
	[Fact]
	public void Gauge_ShowsShareOfAssetsLoaded()
	{
		TestWorld.Boot("Maintenance", TestWorld.Data("game.gameMethod", "{\"state\":\"1\"}"));	// the Game scene loads no stage
		FadeInOut.setAssetLoadMax(8);
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Game", 0.1f, Color.white);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Game");
		AssetBundleManager abm = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		UnityEngine.UI.Image gauge = Host.Find("Gauge").GetComponent<UnityEngine.UI.Image>();
		// A server that never answers keeps two loads going.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/AssetBundles/";
			abm.BeginLoad(url + "a", "a", 1);
			abm.BeginLoad(url + "b", "b", 1);
			for (int i = 0; i < 5; i++) EngineHost.Frame();
			Assert.True(Active("Gauge"));
			Assert.Equal(0.75f, gauge.fillAmount);
		}
		finally { silent.Stop(); }
		TestWorld.RunUntil(() => abm.GetLoadingNum() == 0);
		Host.Frames(2);
		Assert.Equal(0.75f, gauge.fillAmount);

		FadeInOut.SceneChangeWaitFlagSetting(false);
		TestWorld.RunUntil(() => gauge.fillAmount == 1f);
	}

	// Rule: SetAdId copies and shuffles; RandSelectAdId steps through the list, wraps, and restarts on a shorter list.
	[Fact]
	public void RandSelectAdId_WrapsAndRestartsOnShorterList()
	{
		TestWorld.Boot("Maintenance");
		MethodInfo select = typeof(FadeInOut).GetMethod("RandSelectAdId", BindingFlags.NonPublic | BindingFlags.Instance);
		Func<int> next = () => (int)select.Invoke(FadeInOut.Instance, null);
		int[] ids = { 7, 8, 9 };
		FadeInOut.SetAdId(ids);
		Assert.Equal(new[] { 7, 8, 9 }, ids);
		int[] got = { next(), next(), next(), next() };
		Assert.Equal(new[] { 7, 8, 9 }, got.Take(3).OrderBy(i => i));
		Assert.Equal(got[0], got[3]);

		FadeInOut.SetAdId(new[] { 1, 2, 3, 4, 5 });
		for (int i = 0; i < 3; i++) next();	// the index was 1 after the wrap above: now 4
		FadeInOut.SetAdId(new[] { 11, 12, 13 });
		int[] shorter = (int[])typeof(FadeInOut).GetField("m_adIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(shorter[0], next());

		FadeInOut.SetAdId(new int[0]);
		Assert.Equal(-1, next());
	}

	// Rule: replies carry state, key and cresSt; a missing key throws and leaves the check false.
	[Fact]
	public void CommonResponse_MissingKeyThrows_CheckFalse()
	{
		CommonResponse r = new CommonResponse();
		r.setData(JsonMapper.ToObject("{\"state\":\"0\",\"key\":\"k\",\"cresSt\":\"2026/01/01 00:00:00\"}"));
		Assert.True(r.GetDataCheck());
		Assert.Equal("k", r.key);

		Assert.Throws<KeyNotFoundException>(() => r.setData(JsonMapper.ToObject("{\"state\":\"0\",\"cresSt\":\"x\"}")));
		Assert.False(r.GetDataCheck());
		r.setData(null);
		Assert.False(r.GetDataCheck());
	}

	// Rule: JsonDataConverter: null elements become 0 or "", short rows pad, longs parse from int or long, null gives null/""/0.
	[Fact]
	public void JsonDataConverter_Conversions()
	{
		JsonData d = JsonMapper.ToObject("{\"i\":[1,null,3],\"ii\":[[1,2],[3]],\"s\":[\"a\",null],\"l\":[5,12345678901],\"ll\":[[1],[12345678901]],\"n\":null}");
		Assert.Equal(new[] { 1, 0, 3 }, JsonDataConverter.ComvertIntArr(d["i"]));
		Assert.Equal(new[,] { { 1, 2 }, { 3, 0 } }, JsonDataConverter.ComvertIntArrDouble(d["ii"]));
		Assert.Equal(new[] { "a", "" }, JsonDataConverter.ComvertStringArr(d["s"]));
		Assert.Equal(new[] { 5L, 12345678901L }, JsonDataConverter.ComvertLongArr(d["l"]));
		Assert.Equal(new long[,] { { 1 }, { 12345678901 } }, JsonDataConverter.ComvertLongArrDouble(d["ll"]));
		Assert.Equal(5L, JsonDataConverter.ComvertLong(d["l"][0]));
		Assert.Equal(12345678901L, JsonDataConverter.ComvertLong(d["l"][1]));
		Assert.Equal("", JsonDataConverter.ComvertString(d["n"]));
		Assert.Equal(0L, JsonDataConverter.ComvertLong(d["n"]));
		Assert.Null(JsonDataConverter.ComvertIntArr(d["n"]));
	}
}
