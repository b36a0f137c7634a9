// The home screen, menu bar, news, banners, room, common dialogs, login bonus, time zones.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class HomeTests
{
	static string Home(Action<JsonObject> edit)
	{
		return TestWorld.Data("home.homeMethod", TestWorld.Edit("home.homeMethod", edit));
	}

	// Boots Home and lets its banner and room settle, as a player would before tapping.
	static void BootHome(string data = null)
	{
		TestWorld.Boot("Home", data);
		Host.Frames(10);
	}

	static void WaitScene(string scene)
	{
		TestWorld.RunUntil(() => Application.loadedLevelName == scene);
	}

	// The user status (gems = paid + free), the news ticker and the pop-button badges (present count, friend, ipic, room).
	[Theory]
	[InlineData(120, 30, "150", new[] { 2, 1, 0, 1, 1 })]
	[InlineData(0, 7, "7", new[] { 0, 0, 3, 0, 0 })]
	public void Home_ShowsStatusNewsAndBadges(int paid, int free, string gems, int[] badges)
	{
		BootHome(Home(j => {
			j["gcresUd"]["udCj"] = paid;
			j["gcresUd"]["udCjs"] = free;
			j["hresBf"] = new JsonArray(badges.Select(b => (JsonNode)b).ToArray());
		}));
		Assert.Equal(gems, TestWorld.Text("UserStatus/F_Jewel"));
		Assert.Equal("45/60", TestWorld.Text("UserStatus/F_Energy"));
		Assert.Equal("5000", TestWorld.Text("UserStatus/F_Coin"));
		Assert.Equal("3/5", TestWorld.Text("BattlePoint/F_BattlePoint"));
		Assert.Equal("ただいまイベント開催中！", TestWorld.Text("m_idolNews"));
		Assert.Equal(badges[0] > 0, TestWorld.Active("m_popNew[2]"));
		if (badges[0] > 0) Assert.Equal("" + badges[0], TestWorld.Text("m_popNew[2]/F_NewNumber"));
		Assert.Equal(badges[1] > 0, TestWorld.Active("m_popNew[1]"));
		Assert.Equal(badges[2] > 0, TestWorld.Active("m_popNew[3]"));
		Assert.Equal(badges[3] > 0, TestWorld.Active("m_popNew[4]"));
	}

	// The home buttons that load a scene.
	[Theory]
	[InlineData("m_popButton[1]", "Friend")]
	[InlineData("m_popButton[2]", "Report")]
	[InlineData("S_PanelMissionBanner", "PanelMission")]
	[InlineData("S_EventBanner", "Event")]
	public void HomeButton_LoadsItsScene(string button, string scene)
	{
		BootHome();
		Host.Tap(button);
		WaitScene(scene);
	}

	// Rule: a reply with no banner list counts the banners as loaded, so Home settles and lets the screen in.
	[Fact]
	public void Home_NoBannerList_StillSettles()
	{
		TestWorld.Boot("Maintenance", Home(j => j["hresEbi"] = null));
		FadeInOut.SceneChangeWaitFlagSetting(true);	// as every scene does before it fades to Home
		FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
		WaitScene("Home");
		TestWorld.RunUntil(() => !FadeInOut.Fading, 300);
	}

	// Ipic and story select load and release the loading overlay once ready (no time-out back to Title).
	[Theory]
	[InlineData("m_popButton[3]", "Ipic")]
	[InlineData("B_MenuStory", "StorySelect")]
	public void Screen_ReleasesLoadingOverlay(string button, string scene)
	{
		BootHome();
		Host.Tap(button);
		WaitScene(scene);
		TestWorld.RunUntil(() => !FadeInOut.Fading, 300);
	}

	// The home buttons that open a part of the screen: hide UI, tweet mode, coordinate (room edit: see Room_).
	[Theory]
	[InlineData("m_hideButton", "m_hideObj[0]", "PositionMenuOut_AN")]
	[InlineData("B_TwitterCombination", "Anchor/HomeShooting", "RoomButtonUp_AN")]
	[InlineData("m_popButton[5]", "CoordinateScript/m_baseObj", null)]
	public void HomeButton_OpensItsPart(string button, string part, string state)
	{
		BootHome();
		Host.Tap(button);
		Host.Frames(60);
		Assert.True(TestWorld.Active(part));
		if (state != null) Assert.Equal(state, Host.Find(part).GetComponent<Animator>().CurrentStateName);
	}

	// Coordinate lists the idol's dresses; a pick sends the update and dresses the idol; after Back, Home reloads the idol in it.
	[Fact]
	public void Coordinate_PickDressSendsAndHomeShowsIt()
	{
		BootHome();
		Host.Tap("m_popButton[5]");
		TestWorld.RunUntil(() => TestWorld.Active("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon2") && tk2dUIManager.Instance.InputEnabled);
		Assert.Equal("1", TestWorld.Sent("idol.idolDressMethod", "ireqIi"));
		Assert.Null(Host.Find("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon3"));	// dresses 11 and 12; 21 and 31 are other idols'
		Host.Tap("PR_DressList/DownObject/ScrollArea/Content/PR_DressIcon2");	// dress 12, part 2 (body)
		Assert.Equal("2", TestWorld.Sent("idol.idolDressUpdateMethod", "idreqDpt"));
		Assert.Equal("12", TestWorld.Sent("idol.idolDressUpdateMethod", "idreqDi"));
		TestWorld.RunUntil(() => Host.Show().Contains("ModelBody_0012"));
		Host.Tap("CoordinateScript/m_backButton");
		TestWorld.RunUntil(() => Host.Find("m_hideObj[1]").GetComponent<Animator>().CurrentStateName == "StatusIn_AN");
		Assert.Contains("ModelBody_0012", Host.Show());
	}

	// Tweet asks first in the message dialog.
	[Fact]
	public void Tweet_AsksInMessageDialog()
	{
		BootHome();
		Host.Tap("B_TwitterCombination");
		Host.Tap("B_TwitterUp");
		Assert.Equal(DialogTextData.TextData[107], TestWorld.Text("Dialog_0003/W_Dialog/F_DialogText"));
		Assert.Equal("DialogIn_AN", Host.Find("Dialog_0003").GetComponent<Animator>().CurrentStateName);
	}

	// Rule: OK on a message dialog whose callback changes scene leaves no dialog counted open in the next scene.
	[Fact]
	public void MessageDialog_OkChangingScene_LeavesNoDialogOpen()
	{
		BootHome();
		MessageDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").GetComponent<MessageDialog>();
		Host.Frames(1);
		dialog.DrawDialog(DialogTextData.TextData[107], () => FadeInOut.LoadSceneFade("Friend", 0.5f, Color.white), null);
		Host.Tap("Dialog_0002/W_Dialog/B_DialogOK");
		WaitScene("Friend");
		Assert.Equal(0, SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount);
		Assert.False(SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg);
	}

	static MessageCommonDialog CommonDialog(MessageCommonDialog.DialogType type)
	{
		BootHome();
		// The layout type is the asset's inspector value: set on a dialog made here, before its Start.
		GameObject go = new GameObject("Dialog_Test");
		go.AddComponent<Animator>();
		MessageCommonDialog d = go.AddComponent<MessageCommonDialog>();
		d.m_dialogType = type;
		Host.Frames(1);
		return d;
	}

	// Rule: the battle-point recovery shows before -> after only when 5 more points stay within the cap.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void GemRecovery_BattlePoints_BeforeAfterOnlyUnderCap(int points, bool numbers)
	{
		MessageCommonDialog d = CommonDialog(MessageCommonDialog.DialogType.DIALOG_014);
		d.DrawDialogRecoveryBySakura(1, 10, new UserData { udBp = points }, null, null);
		Assert.Equal(numbers, TestWorld.Active("Dialog_Test/W_Dialog/RecoveryObject/F_Number_L"));
		Assert.Equal(!numbers, TestWorld.Active("Dialog_Test/W_Dialog/RecoveryObject/F_Number"));
		if (numbers) Assert.Equal("" + (points + 5), TestWorld.Text("Dialog_Test/W_Dialog/RecoveryObject/F_Number_R"));
	}

	// Rule: the gem balance shows the total of paid and free gems, then each.
	[Fact]
	public void GemBalance_TotalPaidFree()
	{
		MessageCommonDialog d = CommonDialog(MessageCommonDialog.DialogType.DIALOG_015);
		d.DrawDialogMySakuraJemInof(new UserData { udCj = 30, udCjs = 20 }, null);
		Assert.Equal("50個", TestWorld.Text("Dialog_Test/W_Dialog/JemTotal/F_Number"));
		Assert.Equal("有料桜ジェム", TestWorld.Text("Dialog_Test/W_Dialog/JemPay/F_SubName"));
		Assert.Equal("30個", TestWorld.Text("Dialog_Test/W_Dialog/JemPay/F_Number"));
		Assert.Equal("20個", TestWorld.Text("Dialog_Test/W_Dialog/JemFree/F_Number"));
	}

	// Rule: the web page dialog adds "http://" only when the address does not start with a scheme.
	[Theory]
	[InlineData("example.com/terms", "http://example.com/terms")]
	[InlineData("example.com/go?to=https://a.example", "http://example.com/go?to=https://a.example")]
	[InlineData("https://example.com/terms", "https://example.com/terms")]
	public void WebDialog_AddsSchemeOnlyWhenMissing(string url, string opened)
	{
		MessageCommonDialog d = CommonDialog(MessageCommonDialog.DialogType.WEB_VIEW);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			d.DrawDialogWeb("規約", url);
			Host.Frames(15);
		}
		finally { Console.SetOut(console); }
		Assert.Contains("WebView : " + opened + Environment.NewLine, log.ToString());
		Assert.True(TestWorld.Active("WebScripts/WebViewObject"));
	}

	// Rule: the level-up dialog shows the level before the live and the level after it.
	[Fact]
	public void LevelUp_ShowsOldAndNewLevel()
	{
		BootHome();
		LevelUpDialog d = GameObject.Find("UICamera/Anchor/Dialog/Dialog_LevelUp").GetComponent<LevelUpDialog>();
		Host.Frames(1);
		UserData kept = GlobalManager.Instance.g_userData;
		GlobalManager.Instance.g_userData = new UserData { udUl = 12 };
		try { d.DrawLevelUpDialog(new GameResultResponse { gcresUd = new UserData { udUl = 15 }, grresSlue = new[] { 60, 65 }, grresSluf = new[] { 30, 31 } }, null); }
		finally { GlobalManager.Instance.g_userData = kept; }
		Assert.Equal("12", TestWorld.Text("LevelObject/F_Number_L"));
		Assert.Equal("15", TestWorld.Text("LevelObject/F_Number_R"));
		Assert.Equal("65(" + CommonTextData.TextData[12] + ")", TestWorld.Text("EnergyObject/F_Number_R"));
	}

	// The menu bar buttons.
	[Theory]
	[InlineData("B_MenuIdol", "Idol")]
	[InlineData("B_MenuLive", "LiveStory")]
	[InlineData("B_MenuBattle", "Battle")]
	[InlineData("B_MenuGatya", "Gacha")]
	[InlineData("B_Menu", "Menu")]
	public void MenuBar_LoadsItsScene(string button, string scene)
	{
		BootHome();
		Host.Tap(button);
		WaitScene(scene);
	}

	// Rule: a set flag shows its slot's pop-up text (slots: Home, Idol, Story, Live, Battle, Gacha); Live and Battle never show
	// the "new" mark; Story counts unread.
	[Theory]
	[InlineData(new[] { 1, 0, 1, 0, 0, 0 }, 1, "ミッション達成", true)]
	[InlineData(new[] { 0, 1, 3, 1, 1, 0 }, 2, "新メンバー加入！", true)]
	[InlineData(new[] { 0, 1, 3, 1, 1, 0 }, 3, "未読3件", true)]
	[InlineData(new[] { 0, 3, 0, 1, 1, 0 }, 4, "ライバル出現中", false)]
	[InlineData(new[] { 0, 3, 0, 1, 1, 0 }, 5, "イベント開催中", false)]
	[InlineData(new[] { 0, 3, 0, 1, 1, 0 }, 1, null, false)]
	public void MenuBar_BadgeFollowsFlags(int[] flags, int slot, string text, bool newMark)
	{
		BootHome(Home(j => j["gcresUd"]["udMnf"] = new JsonArray(flags.Select(b => (JsonNode)b).ToArray())));
		Assert.Equal(text != null, TestWorld.Active("Menu/PopUp" + slot));
		if (text != null) Assert.Equal(text, TestWorld.Text("F_PopUpText" + slot));
		Assert.Equal(newMark, TestWorld.Active("Menu/S_MenuNew" + slot));
	}

	// The news banner opens the list; a row is read from the server and its pages shown; the pages wrap.
	[Fact]
	public void News_ListThenDetailPages()
	{
		BootHome();
		Host.Tap("m_bannerSpriteObj");
		Assert.Equal("メンテナンス", TestWorld.Text("listObj1/F_NewsTitle"));
		Assert.Equal("メンテナンスのお知らせ", TestWorld.Text("listObj1/F_NewsDetail"));
		Assert.Equal("新ドレス登場", TestWorld.Text("listObj2/F_NewsTitle"));
		Host.Tap("listObj1");
		Host.Frames(5);
		Assert.Equal("101", TestWorld.Sent("news.newsReadlMethod", "nrreqNi"));
		Assert.Equal("12月14日 4:00～6:00に\nメンテナンスを行います。", TestWorld.Text("NewsDetail/F_Detail"));
		Assert.Equal("1/2", TestWorld.Text("Dialog_0101/W_Dialog/F_Page"));
		Host.Tap("B_DialogNext");
		Assert.Equal("2/2", TestWorld.Text("Dialog_0101/W_Dialog/F_Page"));
		Assert.Equal("詳しくはガチャ画面をご覧ください。", TestWorld.Text("NewsDetail/F_Detail"));
		Host.Tap("B_DialogNext");
		Assert.Equal("1/2", TestWorld.Text("Dialog_0101/W_Dialog/F_Page"));
	}

	// A banner's deep link (scene 10 = Friend, sub 4 = the search tab).
	[Fact]
	public void Banner_DeepLink_OpensFriendSearch()
	{
		BootHome(Home(j => { j["hresEbl"][0] = 10; j["hresEbls"][0] = 4; }));
		Host.Tap("m_bannerSpriteObj");
		WaitScene("Friend");
		Host.Frames(30);
		Assert.True(TestWorld.Active("m_tabButtonOnObj[3]"));
	}

	// Room edit puts the next owned room in place (swapped and saved); the shop lists
	// the furniture with owned marks, buys one and the coins drop by its price.
	[Fact]
	public void Room_ChangeFurnitureAndBuy()
	{
		BootHome(TestWorld.Data("room.roomMethod", TestWorld.Edit("room.roomMethod", j => { j["rresRsl"][0]["rdGf"] = 0; j["rresRsl"][1]["rdGf"] = 1; })));
		Host.Tap("m_popButton[4]");
		Host.Frames(30);
		Host.Tap("RoomObject/B_Change");
		Assert.Equal("2", TestWorld.Sent("room.roomUpdateMethod", "rudRi"));
		TestWorld.RunUntil(() => TestWorld.Active("HomeItemManager/ModelHome_002(Clone)"), 300);
		Assert.False(TestWorld.Active("HomeItemManager/ModelHome_001(Clone)"));
		Host.Tap("RoomObject/B_Shop");
		Assert.Equal("グランドピアノ", TestWorld.Text("RoomIcon_4/F_Name"));
		Assert.Equal("1500", TestWorld.Text("RoomIcon_4/F_CoinNum"));
		Assert.False(TestWorld.Active("RoomIcon_4/BaseBuy"));
		Assert.True(TestWorld.Active("RoomIcon_2/BaseBuy"));
		Host.Tap("RoomIcon_4");
		Assert.Equal("グランドピアノ", TestWorld.Text("m_dialog0106/W_Dialog/F_FunitureName"));
		Host.Tap("m_dialog0106/W_Dialog/B_DialogOk");
		Host.Frames(5);
		Assert.Equal("6", TestWorld.Sent("room.roomShopMethod", "rudRi"));
		Assert.Equal("1500", TestWorld.Sent("room.roomShopMethod", "rudRc"));
		Assert.Equal("3500", TestWorld.Text("UserStatus/F_Coin"));
	}

	// The reply's three idols are built with their parts (mdDst sub-types) and play the shipped motion table's rows.
	[Fact]
	public void Home_IdolsHaveTheirPartsAndTableMotions()
	{
		BootHome();
		for (int i = 1; i <= 3; i++)
		{
			GameCharacter c = Host.Find("GameCharacter_" + i).GetComponent<GameCharacter>();
			Assert.True(c._hair_parts != null && c._face_parts != null && c._body_parts != null && c._leg_parts != null && c._shoes_parts != null);
			TestWorld.RunUntil(() => c._body_parts.GetComponent<Animator>().GetInteger("animation_status") != 0);
			Assert.Equal(1, c._face_parts.GetComponent<Animator>().GetInteger("facial_animation_status"));
		}
	}

	// A login bonus on the home reply: its notice, then the login bonus scene.
	[Fact]
	public void Home_LoginBonusOccurred_MovesToLoginBonus()
	{
		BootHome(Home(j => j["hresLf"] = 1));
		Assert.Equal(DialogTextData.TextData[174], TestWorld.Text("Dialog_0011/F_DialogText"));
		Host.Tap("Dialog_0011/B_DialogOK");
		WaitScene("LoginBonus");
	}

	static void TapUntil(Func<bool> done)
	{
		for (int i = 0; i < 20 && !done(); i++)
		{
			Host.Tap("m_loginBonusTalkData.talkWindow/Text");
			Host.Frames(150);
		}
		Assert.True(done());
	}

	// The calendar, today's reward and the idol's lines (item name and count, tomorrow's item), then Home;
	// on a cycle's last day tomorrow's item is the next cycle's first.
	[Theory]
	[InlineData(3, "×2000", "×5", "コイン2000個もらったよ！\n明日は桜ジェムをもらえるよ")]
	[InlineData(10, "×20", "×1000", "桜ジェム20個もらったよ！\n明日はコインをもらえるよ")]
	public void LoginBonus_RewardCalendarLinesThenHome(int day, string today, string tomorrow, string lines)
	{
		TestWorld.Boot("LoginBonus", TestWorld.Data("login.loginBonusMethod", TestWorld.Edit("login.loginBonusMethod", j => j["lbresLbd"][0]["lbdGd"] = day)));
		Host.Frames(150);
		Assert.Equal("ItemIcon_005_003", Host.Find("m_loginBonusScreenData.itemListObj[3]/Icon/PR_ItemIcon/I_Item").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(today, TestWorld.Text("GetItem/ItemIcon/PR_ItemIcon/F_Number"));
		Assert.Equal(tomorrow, TestWorld.Text("NextItem/ItemIcon/PR_ItemIcon/F_Number"));
		TapUntil(() => TestWorld.Text("m_loginBonusTalkData.talkWindow/Text") == lines);
		TapUntil(() => Application.loadedLevelName == "Home");
	}

	static TimeZoneManager Zones(params string[] z)
	{
		TimeZoneManager tz = new TimeZoneManager();
		tz.initialize(new[] { z[0], z[1] }, new[] { z[2], z[3] }, new[] { z[4], z[5] }, new[] { z[6], z[7] });
		return tz;
	}

	// Rule: time zones with their boundary minutes inclusive, an overnight zone, seconds ignored, gaps match none.
	[Theory]
	[InlineData("2026/12/13 04:00:00", 0)]
	[InlineData("2026/12/13 05:00:59", 0)]
	[InlineData("2026/12/13 05:30:00", -1)]
	[InlineData("2026/12/13 22:00:00", 3)]
	[InlineData("2026/12/13 02:00:00", 3)]
	[InlineData("2026/12/13 02:01:00", -1)]
	public void TimeZone_Check(string stamp, int zone)
	{
		Assert.Equal(zone, Zones("04:00", "05:00", "06:00", "11:00", "16:00", "18:00", "22:00", "02:00").CheckTimeZone(stamp));
	}

	// Rule: where two zones share a minute, the earlier zone wins.
	[Fact]
	public void TimeZone_SharedMinute_EarlierZoneWins()
	{
		Assert.Equal(TimeZoneManager.TIME_ZONE_TYPE_DAWN, Zones("03:00", "05:00", "05:00", "16:00", "16:00", "19:00", "19:00", "03:00").CheckTimeZone("2026/12/13 05:00:00"));
	}
}
