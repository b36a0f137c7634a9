// Idols and dresses — the Idol scene's profile, skins, album, unit pick, rank-up test, dress hub, exchange office, items, sort dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class IdolTests
{
	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	static string Name(int idol) { return IdolNameTextData.IdolName[idol]; }

	static List<Server.GameServer.Request> Calls(string method) { return Host.Server.Requests.Where(r => r.Method == method).ToList(); }

	// Boots the Idol scene (through Title and Home when `title`, as the Player does) and waits for the profile of the first idol.
	static void BootIdol(string data = null, bool title = false)
	{
		TestWorld.Boot(title ? "Title" : "Idol", data);
		if (title) { TestWorld.RunUntil(() => Application.loadedLevelName == "Home"); Host.Scene("Idol"); }
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(1) && !FadeInOut.Fading);
		Host.Tap("Dialog_0902/W_Dialog/B_DialogClose");
		Host.Frames(30);
	}

	// From the profile back to the Idol top.
	static void ToTop()
	{
		Host.Tap("m_idolCommonObj[5]");
		TestWorld.RunUntil(() => TestWorld.Active("UICamera/Anchor/IdolTop"));
	}

	// The profile shows the idol's name and status; the tabs fill their panel, paging and swipes wrap, 2D/3D toggles, the two voices differ.
	[Fact]
	public void Profile_TabsPagingSwipeToggleAndVoices()
	{
		BootIdol(title: true);	// Title reads the line table (the shipped one: line n plays voice n)
		Assert.Equal("6", TestWorld.Text("m_idolCommonObj[2]"));
		Assert.Equal("115(+5)", TestWorld.Text("m_statusAttBaner[0]/Point"));
		Assert.Equal("331", TestWorld.Text("m_idolStatusObj[5]"));

		Host.Tap("m_idolProfTabObj[2]/Button");
		Assert.True(TestWorld.Active("m_profBase[2]"));
		Assert.False(TestWorld.Active("m_profBase[0]"));
		Assert.Equal(IdolProfTextData.IdolProfText[1, 0], TestWorld.Text("m_idolProfObj[0]"));
		Assert.Equal(IdolProfTextData.IdolProfText[1, 5], TestWorld.Text("m_idolProfObj[1]"));
		Assert.Equal(IdolProfTextData.IdolProfText[1, 12], TestWorld.Text("m_idolProfObj[12]"));

		Host.Tap("m_idolCommonObj[0]");	// left from the first wraps to the last
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(3));
		Host.Frames(30);
		Lean.LeanTouch.SimulateSwipe(Vector2.zero, new Vector2(-200, 0));	// swipe left: next, wraps to the first
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(1));
		Host.Frames(30);

		bool twoD = TestWorld.Active("m_idolCommonObj[10]");
		Host.Tap("m_idolCommonObj[6]");
		Assert.NotEqual(twoD, TestWorld.Active("m_idolCommonObj[10]"));

		int before = Host.Server.Requests.Count;
		Host.Tap("m_idolProfVoiceObj[0]");
		Host.Tap("m_idolProfVoiceObj[1]");
		List<string> voices = Host.Server.Requests.Skip(before).Select(r => r.Path).ToList();
		Assert.Equal(2, voices.Count);
		Assert.Contains(Gm.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.VOICE, 1, 63), voices[0]);
		Assert.Contains(Gm.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.VOICE, 1, 64), voices[1]);
	}

	// Rule: an attribute's text is base + bonus + bond "(+bond)"; its gauge fills four bands (50000, 20000, 20000, 10000) a quarter each.
	[Fact]
	public void Profile_StatusSumsAndGaugeBands()
	{
		BootIdol(TestWorld.Data("idol.idolMethod", TestWorld.Edit("idol.idolMethod", j =>
		{
			j["iresId"][0]["idIap"][0] = 59985;	// + 10 bonus + 5 bond = 60000
			j["iresId"][0]["idIap"][1] = 100000;
		})));
		Assert.Equal("60000(+5)", TestWorld.Text("m_statusAttBaner[0]/Point"));
		Assert.Equal(0.375f, Host.Find("m_statusAttBaner[0]").GetComponent<tk2dUIProgressBar>().Value, 3);
		Assert.Equal(1f, Host.Find("m_statusAttBaner[1]").GetComponent<tk2dUIProgressBar>().Value, 3);
	}

	// Rule: the profile tab reads the idol's own text row (Kuruha, 36, is of わかば党); the last named idol (0 here) has none
	// and shows the empty row 0, not another idol's.
	[Theory]
	[InlineData(36, "わかば党")]
	[InlineData(0, "")]
	public void ProfileText_IdolsOwnRowOrEmptyRow(int idol, string party)
	{
		int last = IdolNameTextData.IdolName.Length - 1;
		if (idol == 0) idol = last;
		BootIdol(TestWorld.Data("idol.idolMethod", TestWorld.Edit("idol.idolMethod", j => { j["iresId"][1]["idIi"] = idol; })));
		Host.Tap("m_idolCommonObj[9]");
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(idol));
		Host.Frames(30);
		Host.Tap("m_idolProfTabObj[2]/Button");
		Assert.Equal(last, IdolProfTextData.IdolProfText.GetLength(0));
		Assert.Equal(party, TestWorld.Text("m_idolProfObj[0]"));
	}

	// The skin button fetches this idol's skins into the list; picking another sends the update and the idol takes the skin.
	[Fact]
	public void Skin_FetchListThenChange()
	{
		BootIdol();
		Host.Tap("m_idolCommonObj[13]");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0701/W_Dialog/ScrollArea/Content/PR_SkinList2"));
		Assert.Contains("\"ireqIi\":1", Calls("idol.idolSkinMethod")[0].Params);
		Host.Tap("Dialog_0701/W_Dialog/ScrollArea/Content/PR_SkinList2");
		Host.Frames(30);
		TestWorld.RunUntil(() => Calls("idol.idolSkinUpdateMethod").Count == 1);
		Assert.Contains("\"idsreqSt\":2", Calls("idol.idolSkinUpdateMethod")[0].Params);
		Assert.Equal(2, Gm.g_idolAllData[0].idIs);
	}

	// The album lists only this idol's dresses; the coordinate screen opens and its back returns to the profile.
	[Fact]
	public void AlbumAndCoordinate_OpenFromProfile()
	{
		BootIdol();
		Host.Tap("m_idolCommonObj[8]");
		TestWorld.RunUntil(() => Calls("idol.idolDressMethod").Count == 1 && TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1"));
		Assert.Contains("\"idreqDgt\":1", Calls("idol.idolDressMethod")[0].Params);
		Assert.True(TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon2"));	// dresses 11 and 12; 21 and 31 are other idols'
		Assert.Null(Host.Find("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon3"));
		Assert.Equal(MenuTitleTextData.TitleText[(int)MenuTitleTextData.TextIndex.IDOL_DRESSLIST], TestWorld.Text("PR_DressList_Left/UpObject/SubtTitle/F_Title"));
		Host.Tap("PR_DressList_Right/UpObject/B_Back");
		Host.Frames(30);

		Host.Tap("m_idolCommonObj[7]");
		TestWorld.RunUntil(() => TestWorld.Active("CoordinateScript/m_baseObj") && tk2dUIManager.Instance.InputEnabled);
		Host.Tap("CoordinateScript/m_backButton");
		Assert.False(TestWorld.Active("CoordinateScript/m_baseObj"));
		Host.Frames(30);
		Host.Tap("m_idolCommonObj[9]");	// the profile takes input again
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(2));
	}

	// Rule: an album request that the server refuses ends its move; the next screen's move (the rank-up list) still runs.
	[Fact]
	public void Album_RefusedRequest_LaterMovesStillRun()
	{
		BootIdol(TestWorld.Data("idol.idolDressMethod", "{\"state\":\"20\"}"));
		Host.Tap("m_idolCommonObj[8]");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0011/B_DialogOK"));
		Host.Tap("Dialog_0011/B_DialogOK");
		Host.Frames(30);	// lets the move's 300 ms wait end and see the error before the scene, which runs it, goes
		Host.Scene("Idol");
		TestWorld.RunUntil(() => TestWorld.Text("m_idolCommonObj[1]") == Name(1) && !FadeInOut.Fading);
		Host.Tap("Dialog_0902/W_Dialog/B_DialogClose");
		Host.Frames(30);
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_IdolTest");
		TestWorld.RunUntil(() => TestWorld.Active("PR_IdolTestList1"));
	}

	// FAILS (engine stand-in): Draw first hides DressObj, then asks the dress icons under it for their DressIconManager; on those placeholders the
	// component is added only then, while inactive, so its Awake (which finds the AssetBundleManager) has not run and LoadStart throws.
	// The detail dialog shows the idol's name and status numbers; its tabs switch between status and dresses.
	[Fact]
	public void StatusDialog_DrawAndTabs()
	{
		BootIdol();
		IdolStatusDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0205").GetComponent<IdolStatusDialog>();
		Host.Frames(1);
		dialog.Draw(Gm.g_idolAllData[0]);
		Host.Frames(30);
		Assert.Equal(Name(1), TestWorld.Text("Dialog_0205/W_Dialog/F_TitleText"));
		Assert.Equal("331", TestWorld.Text("Dialog_0205/W_Dialog/StatusObj/ScrollArea/Content/AppealPoint/F_AppealPoint"));
		Host.Tap("Dialog_0205/W_Dialog/B_Dress");
		Assert.True(TestWorld.Active("Dialog_0205/W_Dialog/DressObj"));
		Assert.False(TestWorld.Active("Dialog_0205/W_Dialog/StatusObj"));
	}

	// The unit slot list shows the idols; tapping one sends idolUnitUpdate with its id and the slot, then back to the top.
	[Fact]
	public void Unit_PickIdolSendsUpdate()
	{
		BootIdol();
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Unit");
		Assert.Equal(Name(2), TestWorld.Text("idolList_2/F_IdolName"));
		Host.Tap("idolList_2");
		TestWorld.RunUntil(() => Calls("idol.idolUnitUpdateMethod").Count == 1);
		Assert.Contains("\"iureqUp\":0,\"iureqIi\":2", Calls("idol.idolUnitUpdateMethod")[0].Params);
		TestWorld.RunUntil(() => TestWorld.Active("UICamera/Anchor/IdolTop"));
	}

	// The unit preview's back returns to Idol.
	[Fact]
	public void UnitPreview_BackToIdol()
	{
		TestWorld.Boot("UnitPrevew");
		Host.Tap("m_back");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Idol");
	}

	// Rule: the sort dialog shows only the idol-list panel (also after another list's panel); bond level sorts descending, the order button flips it.
	[Fact]
	public void Sort_IdolListByBondLevel_AndFlipOrder()
	{
		BootIdol();
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Unit");
		SortDialog sort = Host.Find("m_dialog0203").GetComponent<SortDialog>();
		sort.Draw((int)SortDialog.DRAW_TYPE.FRIEND_LIST, null);
		Host.Tap("m_dialog0203/W_Dialog/B_DialogCancel");
		TestWorld.RunUntil(() => { Host.Tap("idolChangeCenterObj/DownObject/SortButton/B_Sort1"); return Host.Show("m_dialog0203").Contains("DialogIn_AN"); });
		Assert.True(TestWorld.Active("m_dialog0203/W_Dialog/IdolListSort"));
		Assert.False(TestWorld.Active("m_dialog0203/W_Dialog/FriendSort"));
		Assert.False(TestWorld.Active("m_dialog0203/W_Dialog/DressListSort"));
		Host.Tap("IdolListSort/SortCategory1/Sort8");
		Host.Tap("m_dialog0203/W_Dialog/B_DialogOK");
		Assert.Equal(new[] { Name(3), Name(2), Name(1) }, new[] { 1, 2, 3 }.Select(i => TestWorld.Text("idolList_" + i + "/F_IdolName")));
		Assert.Equal(SortTextData.SortType1[1], TestWorld.Text("idolChangeCenterObj/DownObject/SortButton/B_Sort1/F_Status"));
		Host.Frames(30);
		Host.Tap("idolChangeCenterObj/DownObject/SortButton/B_Sort2");
		Assert.Equal(new[] { Name(1), Name(2), Name(3) }, new[] { 1, 2, 3 }.Select(i => TestWorld.Text("idolList_" + i + "/F_IdolName")));
	}

	// Rule: each idol-list sort key orders by its own value, highest first (the five attributes with bonus and bond, appeal, charm, bond level, rank).
	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 1)]
	[InlineData(4, 2)]
	[InlineData(5, 3)]
	[InlineData(6, 1)]
	[InlineData(7, 2)]
	[InlineData(8, 3)]
	[InlineData(9, 1)]
	public void Sort_EachIdolKey_PutsItsTopIdolFirst(int key, int top)
	{
		BootIdol(TestWorld.Data("idol.idolMethod", TestWorld.Edit("idol.idolMethod", j =>
		{
			int[][] att = { new[] { 0, 0, 900, 0, 0 }, new[] { 900, 0, 0, 900, 0 }, new[] { 0, 900, 0, 0, 900 } };
			for (int i = 0; i < 3; i++)
			{
				JsonNode idol = j["iresId"][i];
				for (int k = 0; k < 5; k++) { idol["idIap"][k] = att[i][k]; idol["idIabp"][k] = 0; idol["idIalp"][k] = 0; }
				idol["idItap"] = i == 0 ? 1000 : 100;
				idol["idItch"] = i == 1 ? 99 : 10;
				idol["idIr"] = i == 0 ? 5 : 2;
			}
		})));
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Unit");
		// The sort button waits for the list's icons.
		TestWorld.RunUntil(() => { Host.Tap("idolChangeCenterObj/DownObject/SortButton/B_Sort1"); return Host.Show("m_dialog0203").Contains("DialogIn_AN"); });
		Host.Tap("IdolListSort/SortCategory1/Sort" + key);
		Host.Tap("m_dialog0203/W_Dialog/B_DialogOK");
		Assert.Equal(Name(top), TestWorld.Text("idolList_1/F_IdolName"));
	}

	// Rules: rank-up list (a row without the conditions is covered, unit badges by flag), the confirm dialog, the request, the IdolTest scene with its rank-up dialogs, and back to Idol.
	[Fact]
	public void RankUpTest_ListConfirmSceneAndBack()
	{
		BootIdol(TestWorld.Data("idol.idolRankupMethod", TestWorld.Edit("idol.idolRankupMethod", j => { j["ideresIr"][1]["idIuf"] = 1; })));
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_IdolTest");
		TestWorld.RunUntil(() => TestWorld.Text("PR_IdolTestList1/F_NeedCoin") == "5000");
		Assert.False(TestWorld.Active("PR_IdolTestList1/HideObject"));
		Assert.True(TestWorld.Active("PR_IdolTestList2/HideObject"));
		// The unit badge follows the idol's flag alone (not whether the player's id equals the idol's).
		Assert.True(TestWorld.Active("PR_IdolTestList1/IdolIcon/PR_IdolS/S_Icon"));
		Assert.True(TestWorld.Active("PR_IdolTestList2/IdolIcon/PR_IdolS/S_Icon"));
		Host.Tap("PR_IdolTestList1");
		Assert.Equal("5000", TestWorld.Text("Dialog_0207/W_Dialog/F_NeedCoin"));
		Host.Tap("Dialog_0207/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => Application.loadedLevelName == "IdolTest" && TestWorld.Active("m_centerBaseObj") && !FadeInOut.Fading);
		Assert.Contains("\"ireqIi\":1", Calls("idol.idolRankupUpdateMethod")[0].Params);
		Host.Key("Mouse0");	// skips the opening to the loop, which opens the result dialog
		TestWorld.RunUntil(() => Host.Show("Dialog_0210").Contains("DialogIn_AN"));
		Assert.Equal(string.Format(DialogTextData.TextData[42], Name(1), "D"), TestWorld.Text("Dialog_0210/W_Dialog/IdolRankUp/F_DialogText1"));
		// OK on the idol rank-up opens the player rank-up (ranks differ in the reply); after it a tap goes back to Idol.
		Host.Tap("Dialog_0210/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0210/W_Dialog/PlayerRankUp") && Host.Show("Dialog_0210").Contains("DialogIn_AN"));
		TestWorld.RunUntil(() => { Host.Tap("Dialog_0210/W_Dialog/B_DialogOK"); return !Host.Show("Dialog_0210").Contains("DialogIn_AN"); });
		Host.Frames(30);
		Host.Key("Mouse0");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Idol");
	}

	// Rule: a rank-up needs the coins, the supporters and every item; the first one short is said and no confirm opens.
	[Theory]
	[InlineData("coins", 156)]
	[InlineData("supporters", 158)]
	[InlineData("items", 157)]
	public void RankUpTest_ShortOfSomething_SaysWhat(string shortOf, int text)
	{
		BootIdol(TestWorld.Data("idol.idolRankupMethod", TestWorld.Edit("idol.idolRankupMethod", j =>
		{
			if (shortOf == "coins") j["gcresUd"]["udPm"] = 4999;
			if (shortOf == "supporters") j["ideresIr"][0]["iadIrsn"][0] = 99;
			if (shortOf == "items") j["ideresIr"][0]["irdIn"][1] = 2;	// item 102: 1 held
		})));
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_IdolTest");
		TestWorld.RunUntil(() => TestWorld.Active("PR_IdolTestList1"));
		Host.Tap("PR_IdolTestList1");
		Assert.Equal(DialogTextData.TextData[text], TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
		Assert.DoesNotContain("DialogIn_AN", Host.Show("Dialog_0207"));
	}

	// Rule: the dress hub's sell: nothing marked says so; marked dresses are asked about (flag 0), sold with the reply's id (flag 1), leave the list, and the coins got are shown.
	[Fact]
	public void DressHub_Sell()
	{
		BootIdol();
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Dress");
		Host.Tap("m_improveCenter/DownObject/B_DressSale");
		TestWorld.RunUntil(() => TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon4"));
		Host.Tap("PR_DressList/DownObject/B_Decide");
		Assert.Equal(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_DRESS_NOTSET], TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1");
		Host.Tap("PR_DressList/DownObject/B_Decide");
		TestWorld.RunUntil(() => Calls("idol.idolDressSaleMethod").Count == 1);
		Assert.Contains("\"idireqDpt\":[4],\"idireqDi\":[31],\"idireqIi\":[3],\"idiresIt\":0,\"idiresUp\":0", Calls("idol.idolDressSaleMethod")[0].Params);
		Assert.Equal(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_SELL], TestWorld.Text("Dialog_0003/W_Dialog/F_DialogText"));
		Host.Tap("Dialog_0003/W_Dialog/B_DialogOK");
		Assert.Contains("\"idireqDi\":[31],\"idireqIi\":[3],\"idiresIt\":601,\"idiresUp\":1", Calls("idol.idolDressSaleMethod")[1].Params);
		Host.Frames(10);
		Assert.Null(Host.Find("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon4"));
		Assert.Equal(string.Format(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_DRESS_ALLSELL], 40), TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
	}

	// Rule: improve asks with the dress's ids (flag 0), improves with the reply's ids (flag 1), plays DressImprove; its dialog shows the numbers and, when the dress is maxed, the max mark and bonus; a tap returns to Idol.
	[Fact]
	public void DressHub_ImproveEffectAndBack()
	{
		BootIdol(TestWorld.Data("idol.idolDressImprovementMethod", TestWorld.Edit("idol.idolDressImprovementMethod", j => { j["idiresMf"] = 1; j["idiresMfp"] = 5; })));
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Dress");
		Host.Tap("m_improveCenter/DownObject/B_DressImprove");
		TestWorld.RunUntil(() => TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1"));
		Assert.Equal(MenuTitleTextData.TitleText[(int)MenuTitleTextData.TextIndex.IDOL_DRESS_IMPROVE], TestWorld.Text("PR_DressList_Left/UpObject/SubtTitle/F_Title"));
		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1");
		Assert.Contains("\"ireqIi\":3,\"idireqDpt\":4,\"idireqDi\":31,\"idiresIt\":0,\"idiresIv\":0,\"idiresUp\":0", Calls("idol.idolDressImprovementMethod")[0].Params);	// first = rarest (ddRe 40)
		Assert.Equal(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_IMPROVE_CHECK], TestWorld.Text("Dialog_0003/W_Dialog/F_DialogText"));
		Host.Tap("Dialog_0003/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => Application.loadedLevelName == "DressImprove" && !FadeInOut.Fading);
		Assert.Contains("\"idireqDi\":31,\"idiresIt\":501,\"idiresIv\":502,\"idiresUp\":1", Calls("idol.idolDressImprovementMethod")[1].Params);
		Host.Key("Mouse0");	// skips the opening
		TestWorld.RunUntil(() => Host.Show("m_dialog0210").Contains("DialogIn_AN"));
		Assert.Equal("150(30)" + CommonTextData.TextData[18], TestWorld.Text("m_dialog0210/W_Dialog/DressImprovement/Appeal/F_Number"));
		Assert.True(TestWorld.Active("m_dialog0210/W_Dialog/DressImprovement/S_Max"));
		Assert.Equal(DialogTextData.TextData[94], TestWorld.Text("m_dialog0210/W_Dialog/DressImprovement/F_DialogText2"));
		Host.Tap("m_dialog0210/W_Dialog/B_DialogOK");
		Host.Frames(30);
		Host.Key("Mouse0");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Idol");
	}

	// In the dress list a tap on a dress opens its skill popup, once (the hold timer stops on release).
	[Fact]
	public void DressHub_ListSkillPopup()
	{
		BootIdol();
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Dress");
		Host.Tap("m_improveCenter/DownObject/B_DressList");
		TestWorld.RunUntil(() => TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1"));
		Assert.False(TestWorld.Active("PR_DressList/DownObject/B_Decide"));
		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1");	// dress 31, skill 1
		Assert.Equal(SkillTextData.SkillNameData[1], TestWorld.Text("Contents/F_SkillName"));
		Assert.Equal(SkillTextData.SkillCommentData[1], TestWorld.Text("Contents/F_SkillDetail"));
		Host.Frames(20);
		Assert.Equal(1, Gm.g_dialogOpenCount);
	}

	// Exchange office: banner, the idol, that idol's goods with shortage marks, the confirm dialog, the exchange request and the done text; an item short says so.
	[Fact]
	public void ExchangeOffice_BannerIdolDressExchange()
	{
		BootIdol();
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Dress");
		Host.Tap("m_improveCenter/DownObject/B_DressExchange");
		TestWorld.RunUntil(() => TestWorld.Active("PR_TopList0") && TestWorld.Text("ScrollObject/MoveObject/CharaComment/F_CharaComment") == IdolTextData.TextData[5]);
		Host.Tap("PR_TopList0");
		TestWorld.RunUntil(() => TestWorld.Active("PR_IdolStorySelect0/B_Button"));
		Assert.Equal(Name(1), TestWorld.Text("PR_IdolStorySelect0/F_IdolName"));
		Host.Tap("PR_IdolStorySelect0/B_Button");
		TestWorld.RunUntil(() => TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon2"));
		Assert.Equal(IdolTextData.TextData[(int)IdolTextData.TextIndex.DRESS_CHANGE], TestWorld.Text("PR_DressList_Left/UpObject/SubtTitle/F_Title"));
		Assert.False(TestWorld.Active("PR_DressIcon1/S_Shortage"));
		Assert.True(TestWorld.Active("PR_DressIcon2/S_Shortage"));

		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon1");	// eldIf 1: can exchange
		TestWorld.RunUntil(() => Calls("exchang.exchangDetailMethod").Count == 1 && Host.Show("Dialog_0208").Contains("DialogIn_AN"));
		Assert.Contains("\"ereqEi\":1,\"ereqEsi\":1,\"ereqEii\":1", Calls("exchang.exchangDetailMethod")[0].Params);
		Host.Tap("Dialog_0208/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => Calls("exchang.exchangMethod").Count == 1);
		Host.Frames(5);
		Assert.Equal(DialogTextData.TextData[200], TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));

		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon2");	// eldIf 0: items short
		TestWorld.RunUntil(() => Calls("exchang.exchangDetailMethod").Count == 2);
		Host.Tap("Dialog_0208/W_Dialog/B_DialogOK");
		Assert.Single(Calls("exchang.exchangMethod"));
		Assert.Equal(DialogTextData.TextData[199], TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
	}

	// Rule: a banner whose entry has no idol list opens the list screen empty.
	[Fact]
	public void ExchangeOffice_BannerWithoutIdolList_OpensEmptyList()
	{
		BootIdol(TestWorld.Data("exchang.exchangListMethod", TestWorld.Edit("exchang.exchangListMethod", j => { j["elresEl"][0]["eldIi"] = null; })));
		ToTop();
		Host.Tap("UICamera/Anchor/IdolTop/B_Dress");
		Host.Tap("m_improveCenter/DownObject/B_DressExchange");
		TestWorld.RunUntil(() => TestWorld.Active("PR_TopList0"));
		Host.Tap("PR_TopList0");
		TestWorld.RunUntil(() => Host.Show("ScrollObject/ObjectList").Contains("DownObjectIn_AN"));
		Assert.False(TestWorld.Active("PR_IdolStorySelect0"));
	}

	// Rule: the item scene lists the items with their limit (0 = no limit) and a use button only for usable ones; use asks, sends profileItemUse and reloads the list.
	[Fact]
	public void Items_ListAndUse()
	{
		TestWorld.Boot("Item");
		TestWorld.RunUntil(() => TestWorld.Active("ItemList_1/B_Use"));
		Assert.Equal("スタミナドリンク", TestWorld.Text("ItemList_1/F_ItemTitle"));
		Assert.Equal(string.Format(ItemTextData.ITEM_TEXT[(int)ItemTextData.TEXT_INDEX.ITEM_MAX], 99), TestWorld.Text("ItemList_1/F_ItemMaximumNum"));
		Assert.Equal(ItemTextData.ITEM_TEXT[(int)ItemTextData.TEXT_INDEX.ITEM_MAX_INFINITY], TestWorld.Text("ItemList_2/F_ItemMaximumNum"));
		Assert.False(TestWorld.Active("ItemList_2/B_Use"));	// idDp 0: not usable here
		Host.Tap("ItemList_1/B_Use");
		Assert.Equal("スタミナドリンク", TestWorld.Text("Dialog_0004/W_Dialog/ItemObject/F_ItemName"));
		Host.Tap("Dialog_0004/W_Dialog/B_DialogOK");
		TestWorld.RunUntil(() => Calls("profile.profileItemMethod").Count == 2);
		Assert.Contains("\"piureqIi\":201", Calls("profile.profileItemUseMethod")[0].Params);
		Assert.True(TestWorld.Active("ItemList_1/B_Use"));
	}
}
