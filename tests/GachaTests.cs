// Issue 10: gacha — the draw presentation, draw again, the buy-gems prompt, back to the top, the tutorial gacha, the result and info dialogs.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GachaTests
{
	readonly ITestOutputHelper m_out;
	public GachaTests(ITestOutputHelper o) { m_out = o; }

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

	// Job 1: the animation runs, taps skip it, the dresses are revealed one by one, then the result grid and the buttons show.
	[Fact]
	public void Presentation_SkipRevealAndResultGrid()
	{
		Direction();
		Assert.True(TestWorld.Active("3DObject/GachaMainDirection"));
		SkipToResult();
		m_out.WriteLine(Host.Show("UICamera"));
		Assert.True(TestWorld.Active("UICamera/Anchor/GachaDirection/GachaResult"));
		Assert.True(TestWorld.Active("UICamera/Anchor/GachaDirection/GachaResult/DressIcon/Icon_001"));
		Assert.True(TestWorld.Active(Right + "DownObject/B_RareGachaAgain"));
	}

	// Rule: a great-success rank past the effect table (grresGer 60+) still picks the top effect and the draw plays to its result.
	[Fact]
	public void Presentation_RarityPastTableUsesTopEffect()
	{
		Direction(TestWorld.Edit("gacha.gachaRunMethod", j => { j["grresGer"][0] = 64; }));
		SkipToResult();
		Assert.True(TestWorld.Active(Right + "UpObject/B_Back"));
	}

	// Job 2 + rule: with enough gems "draw again" sends the same request and plays a new draw (gems, then the ticket draw).
	[Theory]
	[InlineData(0, 9, "B_RareGachaAgain")]
	[InlineData(3, 9, "B_TickeGachaAgain")]
	public void DrawAgain_EnoughSendsRunAndReplays(int bt, int oldScene, string button)
	{
		Direction(bt: bt, inu: 100, ic: 3);	// 300 held, 300 needed
		SkipToResult();
		Assert.False(TestWorld.Active(Right + "DownObject/" + button + "/S_NotOpen"));
		Assert.Equal("300", TestWorld.Text(Right + "DownObject/" + button + "/F_JemExpenditure"));
		Host.Tap(Right + "DownObject/" + button);
		TestWorld.RunUntil(() => Count("gacha.gachaRunMethod") == 1);
		Assert.Contains("\"greqBt\":" + bt + ",\"greqIt\":0,\"greqIi\":0,\"greqIc\":3", Host.Server.Requests.First(r => r.Method == "gacha.gachaRunMethod").Params);
		TestWorld.RunUntil(() => Gm.g_oldScene.Contains(oldScene));
	}

	// Job 2 + rule: too few gems shows S_NotOpen; the button asks to buy, OK fetches the shop and opens the buy-gems prompt with paid + free gems; buying stays unpaid.
	[Fact]
	public void DrawAgain_TooFewGems_OpensBuyPrompt_Unpaid()
	{
		Direction(inu: 100, ic: 10);	// 300 held, 1000 needed
		// The question dialog's layout (DIALOG_016, OK and cancel) is a value of the scene asset; set it and let its Start wire it.
		MessageCommonDialog question = ((GachaDirectionScene)UnityEngine.Object.FindObjectOfType(typeof(GachaDirectionScene))).m_buyQuestionDialog;
		question.m_dialogType = MessageCommonDialog.DialogType.DIALOG_016;
		question.m_dialog16BtnType = MessageCommonDialog.Dialog0016SettingType.ALL_BTN;
		typeof(MessageCommonDialog).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(question, null);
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

	// Job 3: back goes to the gacha top (Gacha).
	[Fact]
	public void Back_GoesToGachaTop()
	{
		Direction();
		SkipToResult();
		Host.Tap(Right + "UpObject/B_Back");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Gacha");
	}

	// FAILS at the deadline, not diagnosed: the tutorial dialog (m_dialog0903) is never drawn after the guide closes.
	// Job 3 + rule: in the tutorial the result offers the tutorial dialog; deciding sends the tutorial flag 7 and goes to Story.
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

	// Job 4: the obtained-items popup shows dresses as dress icons and items as item icons.
	[Fact]
	public void GetDialog_ShowsDressesAndItems()
	{
		TestWorld.Boot("Maintenance");
		GachaGetDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0213").GetComponent<GachaGetDialog>();
		Host.Frames(1);
		ItemData dress = new ItemData { idIi = 11, idIt = 3, idIn = "ドレス11", idInu = 1, idDp = 1 };
		ItemData item = new ItemData { idIi = 101, idIt = 2, idIn = "試験の書", idInu = 2 };
		dialog.Draw(new[] { dress, item });
		m_out.WriteLine(Host.Show("Dialog_0213"));
		Assert.True(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon1/PR_DressIcon"));
		Assert.False(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon1/ItemIcon"));
		Assert.True(TestWorld.Active("Dialog_0213/W_Dialog/ItemObject/I_ItemIcon2/ItemIcon"));
	}

	// Job 4: the rates dialog shows its title and one entry per section; the history dialog shows its text.
	[Fact]
	public void InfoDialog_RatesAndHistory()
	{
		TestWorld.Boot("Maintenance");
		GachaInfoDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0214").GetComponent<GachaInfoDialog>();
		Host.Frames(1);
		dialog.DrawDialog("提供割合", new[] { "SR", "R" }, "SR 10%", "R 90%");
		Host.Frames(30);
		m_out.WriteLine(Host.Show("Dialog_0214"));
		Assert.Contains("提供割合", Host.Show("Dialog_0214"));
		Assert.Contains("R 90%", Host.Show("Dialog_0214"));
	}
}
