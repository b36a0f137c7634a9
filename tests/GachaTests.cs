// Gacha — the draw presentation, draw again, the buy-gems prompt, back to the top, the tutorial gacha, the result and info dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class GachaTests
{
	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }
	const string Right = "UICamera/RightAnchor/GachaResult_Right/";

	static string Name(int idol) { return IdolNameTextData.IdolName[idol]; }

	static int Count(string method) { return TestWorld.Methods().Count(m => m == method); }

	// As the gacha top would: the run reply in g_jsonData, the request kept in g_gachaRunData, then GachaDirection.
	static void Direction(string runReply = null, int bt = 0, int ic = 1, int inu = 100, int tutorial = 0)
	{
		string data = runReply == null ? TestWorld.Data() : TestWorld.Data("gacha.gachaRunMethod", runReply);
		TestWorld.Boot("Maintenance", data);
		Gm.g_jsonData = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "gacha.gachaRunMethod.json")));
		Gm.g_gachaRunData = new GlobalManager.GachaRunData { greqGi = 1, greqBt = bt, greqIc = ic, greqInu = inu };
		Gm.g_tutorialState = tutorial;
		Host.Scene("GachaDirection");
	}

	// Taps (finger down) until the result shows: the draw-again buttons, or the tutorial dialog.
	static bool Result() { return TestWorld.Active(Right + "DownObject/Havejem") || TestWorld.Active(Right + "DownObject/HaveFriendPoint") || TestWorld.Active(Right + "DownObject/HaveGachaTicket") || Host.Show("m_dialog0903").Contains("DialogIn_AN"); }

	static void SkipToResult()
	{
		for (int i = 0; i < 100 && !Result(); i++)
		{
			if (Lean.LeanTouch.OnFingerDown != null) Lean.LeanTouch.OnFingerDown(new Lean.LeanFinger());
			Host.Frames(30);
		}
		Assert.True(Result(), "no result shown");
	}

	// Rule: taps skip the animation; the dresses are revealed one by one from the lowest rarity, each with its new/sewing/improved status;
	// then the result grid shows each dress with its sewing or improved points.
	[Fact]
	public void Presentation_RevealOneByOne_ThenResultGrid()
	{
		Direction();
		const string One = "UICamera/Anchor/GachaDirection/GachaOneByOne";
		List<string> revealed = new List<string>();
		List<int> status = new List<int>();
		for (int i = 0; i < 200 && !Result(); i++)
		{
			string name = TestWorld.Active(One) ? TestWorld.Text(One + "/S_CharaNameFrame/Text_DressName") : null;
			if (!string.IsNullOrEmpty(name) && (revealed.Count == 0 || revealed[revealed.Count - 1] != name))
			{
				revealed.Add(name);
				status.Add(Host.Find(One).GetComponent<Animator>().GetInteger("ResultStatus"));
			}
			if (Lean.LeanTouch.OnFingerDown != null) Lean.LeanTouch.OnFingerDown(new Lean.LeanFinger());
			Host.Frames(10);
		}
		Assert.True(Result(), "no result shown");
		// Reply: 41 (ddRe 10, dgdGf 0 new), 42 (20, 1 sewing), 43 (30, 2 improved), 44 (40, 0 new); GachaResultView reads 0/1/2 the same way.
		Assert.Equal(new[] { "ドレス41", "ドレス42", "ドレス43", "ドレス44" }, revealed);
		Assert.Equal(new[] { 1, 2, 3, 1 }, status);	// ResultStatus 1 new, 2 sewing, 3 improved
		const string Icons = "3DObject/GachaMainDirection/Icon/";
		Assert.True(Host.Find(Icons + "Icon_001/View/S_New").activeSelf);
		Assert.True(Host.Find(Icons + "Icon_002/View/S_Sewing").activeSelf);
		Assert.True(Host.Find(Icons + "Icon_003/View/S_Improved").activeSelf);
		Assert.False(Host.Find(Icons + "Icon_003/View/S_New").activeSelf);
		Assert.False(TestWorld.Active(Icons + "Icon_001"));	// the taps stopped the opening; the 3D icons are hidden for the reveal all the same
		const string Grid = "UICamera/Anchor/GachaDirection/GachaResult/DressIcon/";
		Assert.False(TestWorld.Active(Grid + "Icon_001/F_SewingPt") || TestWorld.Active(Grid + "Icon_001/F_ImprovedPt"));
		Assert.Equal("+10", TestWorld.Text(Grid + "Icon_002/F_SewingPt"));
		Assert.Equal("+100pt", TestWorld.Text(Grid + "Icon_003/F_ImprovedPt"));
		Assert.False(TestWorld.Active(Grid + "Icon_005"));
		Assert.Equal("100", TestWorld.Text(Right + "DownObject/B_RareGachaAgain/F_JemExpenditure"));
	}

	// Rule: the order effect follows the highest great-success rank by tens (41 -> SSR); a rank past the table (64) plays the top effect.
	[Theory]
	[InlineData(41, "GachaOrder_SSR_AN")]
	[InlineData(64, "GachaOrder_005_AN")]
	public void Presentation_OrderEffectByRank(int rank, string effect)
	{
		Direction(TestWorld.Edit("gacha.gachaRunMethod", j => { j["grresGer"][3] = rank; }));
		Animator order = Host.Find("3DObject/GachaSubDirection/Order").GetComponent<Animator>();
		TestWorld.RunUntil(() => order.CurrentStateName != "GachaOrder_000_AN" && order.CurrentStateName != null, 600);
		Assert.Equal(effect, order.CurrentStateName);
		SkipToResult();
	}

	// Rule: with enough gems (or tickets) "draw again" sends the same request and plays the new rare draw.
	[Theory]
	[InlineData(0, "B_RareGachaAgain")]
	[InlineData(3, "B_TickeGachaAgain")]
	public void DrawAgain_EnoughSendsRunAndReplays(int bt, string button)
	{
		Direction(bt: bt, inu: 100, ic: 3);	// 300 held, 300 needed
		SkipToResult();
		Assert.False(TestWorld.Active(Right + "DownObject/" + button + "/S_NotOpen"));
		Assert.Equal("300", TestWorld.Text(Right + "DownObject/" + button + "/F_JemExpenditure"));
		Host.Tap(Right + "DownObject/" + button);
		TestWorld.RunUntil(() => Count("gacha.gachaRunMethod") == 1);
		Assert.Contains("\"greqBt\":" + bt + ",\"greqIt\":0,\"greqIi\":0,\"greqIc\":3", Host.Server.Requests.First(r => r.Method == "gacha.gachaRunMethod").Params);
		TestWorld.RunUntil(() => Gm.g_oldScene.Contains(9) && Application.loadedLevelName == "GachaDirection" && Gm.g_jsonData != null);
	}

	// Rule: too few gems shows S_NotOpen; the button asks to buy, OK fetches the shop and opens the buy-gems prompt with paid + free gems; buying stays unpaid.
	[Fact]
	public void DrawAgain_TooFewGems_OpensBuyPrompt_Unpaid()
	{
		Direction(inu: 100, ic: 10);	// 300 held, 1000 needed
		SkipToResult();
		Assert.True(TestWorld.Active(Right + "DownObject/B_RareGachaAgain/S_NotOpen"));
		Host.Tap(Right + "DownObject/B_RareGachaAgain");
		Assert.Equal(0, Count("gacha.gachaRunMethod"));
		Assert.Contains("DialogIn_AN", Host.Show("m_buyQuestionDialog"));
		Host.Tap("m_buyQuestionDialog/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => Count("shop.shopMethod") == 1 && Host.Show("m_buySakuraGemDialog").Contains("DialogIn_AN"));
		Assert.EndsWith(" 150", TestWorld.Text("m_buySakuraGemDialog/W_Dialog/F_MySakura"));	// 120 paid + 30 free
		Assert.Equal("¥120", TestWorld.Text("m_buySakuraGemDialog/W_Dialog/Item1/F_Price"));
		Host.Tap("m_buySakuraGemDialog/W_Dialog/Item1/B_Buy");
		Host.Tap("m_buySakuraGemDialog/W_Dialog/B_Close");
		Assert.DoesNotContain("shop.shopBuyMethod", TestWorld.Methods());
		Assert.True(TestWorld.Active(Right + "DownObject/B_RareGachaAgain/S_NotOpen"));
		Assert.Equal("150", TestWorld.Text(Right + "DownObject/Havejem/F_HavePonit"));
	}

	// Rule: a point (normal) multi-draw again is cut to what the points pay for (2500 at 1000 each: 2, shown as 2000) and sent so;
	// below one draw the button is closed and says so.
	[Fact]
	public void DrawAgain_Points_CountCutToBalance_OrClosed()
	{
		Func<int, string> reply = held => TestWorld.Edit("gacha.gachaRunMethod", j => { j["grresGt"] = 1; j["grresId"]["idInu"] = held; });
		Direction(reply(2500), inu: 1000, ic: 10);
		SkipToResult();
		Assert.False(TestWorld.Active(Right + "DownObject/B_NormalGachaAgain/S_NotOpen"));
		Assert.Equal("2", TestWorld.Text(Right + "DownObject/B_NormalGachaAgain/Number"));
		Assert.Equal("2000", TestWorld.Text(Right + "DownObject/B_NormalGachaAgain/TextMesh"));
		Host.Tap(Right + "DownObject/B_NormalGachaAgain");
		TestWorld.RunUntil(() => Count("gacha.gachaRunMethod") == 1);
		Assert.Equal("2", TestWorld.Sent("gacha.gachaRunMethod", "greqIc"));

		Direction(reply(999), inu: 1000, ic: 1);
		SkipToResult();
		Assert.True(TestWorld.Active(Right + "DownObject/B_NormalGachaAgain/S_NotOpen"));
		Host.Tap(Right + "DownObject/B_NormalGachaAgain");
		Assert.Equal(0, Count("gacha.gachaRunMethod"));
		Assert.Equal(DialogTextData.TextData[154], TestWorld.Text("m_messageDialog/W_Dialog/F_DialogText"));
	}

	// Gacha top: Home's menu opens the gacha top with the listed gachas; a buy button sends that gacha's values and GachaDirection plays the reply.
	[Fact]
	public void Top_ListsGachas_BuyDrawsAndPlays()
	{
		TestWorld.Boot("Home");
		Host.Frames(10);
		Host.Tap("B_MenuGatya");
		TestWorld.RunUntil(() => !FadeInOut.Fading && TestWorld.Text("GachaList/Gacha2/F_Title") == "フレンドポイントガチャ");
		Assert.Equal("桜ジェム 300", TestWorld.Text("GachaList/Gacha1/B_Buy2/F_Price"));
		Host.Tap("GachaList/Gacha1/B_Buy2");
		Assert.Contains("\"greqGi\":1,\"greqBt\":0,\"greqIt\":1,\"greqIi\":1,\"greqIc\":3,\"greqInu\":100", Host.Server.Requests.First(r => r.Method == "gacha.gachaRunMethod").Params);
		TestWorld.RunUntil(() => Application.loadedLevelName == "GachaDirection");
		SkipToResult();
		Assert.Equal("300", TestWorld.Text(Right + "DownObject/B_RareGachaAgain/F_JemExpenditure"));
		Host.Tap(Right + "UpObject/B_Back");	// back on the top, the draw's items (grresIgd) show
		TestWorld.RunUntil(() => Application.loadedLevelName == "Gacha" && Host.Show("m_gachaGetDialog").Contains("ItemIcon_002_201"));
	}

	// Rule: a top with no gacha on offer still lets the screen in.
	[Fact]
	public void Top_NoGachaOffered_StillReleasesTheScreen()
	{
		TestWorld.Boot("Home", TestWorld.Data("gacha.gachaMethod", TestWorld.Edit("gacha.gachaMethod", j => {
			foreach (string key in new[] { "gresGi", "gresGt", "gresGrf", "gresGn", "gresGbd", "gresGdt", "gresGlt" }) j[key] = new System.Text.Json.Nodes.JsonArray();
		})));
		Host.Frames(10);
		Host.Tap("B_MenuGatya");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Gacha" && !FadeInOut.Fading);
		Assert.Null(Host.Find("GachaList/Gacha1"));
	}

	// Back goes to the gacha top (Gacha).
	[Fact]
	public void Back_GoesToGachaTop()
	{
		Direction();
		SkipToResult();
		Host.Tap(Right + "UpObject/B_Back");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Gacha");
	}

	// Rule: in the tutorial the result offers the tutorial dialog; deciding sends the tutorial flag 7 and goes to Story.
	[Fact]
	public void Tutorial_DecideSendsFlag7_AndGoesToStory()
	{
		Direction(tutorial: 1);
		Host.Tap("m_dialog0902/W_Dialog/B_DialogClose");	// the tutorial's guide first
		SkipToResult();
		Assert.False(TestWorld.Active(Right + "DownObject/Havejem"));
		Assert.Contains(Name(1), TestWorld.Text("m_dialog0903/W_Dialog/F_DialogText"));
		Host.Tap("m_dialog0903/W_Dialog/B_Decide");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Story");
		Assert.Contains("\"mtreqTf\":7", Host.Server.Requests.First(r => r.Method == "make.makeTutorialGachaMethod").Params);
	}

	// The obtained-items popup shows dresses as dress icons and items as item icons.
	[Fact]
	public void GetDialog_ShowsDressesAndItems()
	{
		TestWorld.Boot("Maintenance");
		GachaGetDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0213").GetComponent<GachaGetDialog>();
		Host.Frames(1);
		ItemData dress = new ItemData { idIi = 11, idIt = 3, idIn = "ドレス11", idInu = 1, idDp = 1 };
		ItemData item = new ItemData { idIi = 101, idIt = 2, idIn = "試験の書", idInu = 2 };
		dialog.Draw(new[] { dress, item });
		Assert.True(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon1/PR_DressIcon"));
		Assert.False(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon1/ItemIcon"));
		Assert.True(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon2/ItemIcon"));
	}

	// The rates dialog shows its title and one row per section; the history dialog shows its text.
	[Fact]
	public void InfoDialog_RatesAndHistory()
	{
		TestWorld.Boot("Maintenance");
		GachaInfoDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0214").GetComponent<GachaInfoDialog>();
		Host.Frames(1);
		dialog.DrawDialog("提供割合", new[] { "SR", "R" }, "SR 10%", "R 90%");
		Host.Frames(30);
		Assert.Equal("提供割合", TestWorld.Text("Dialog_0214/W_Dialog/F_TitleText"));
		string rows = Host.Show("Dialog_0214/W_Dialog/ScrollArea/Content");
		Assert.Contains("\"SR 10%\"", rows);
		Assert.Contains("\"R 90%\"", rows);
		Host.Tap("Dialog_0214/W_Dialog/B_DialogClose");

		dialog.DrawHistoryDialog("ガチャ履歴", "2026/12/13 ドレス41", null);
		Host.Frames(30);
		Assert.Equal("ガチャ履歴", TestWorld.Text("Dialog_0214/W_Dialog/F_TitleText"));
		Assert.Equal("2026/12/13 ドレス41", TestWorld.Text("Dialog_0214/W_Dialog/ScrollArea/Content/F_Text1"));
	}
}
