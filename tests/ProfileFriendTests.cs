// The profile card, profile edit and titles, business card, friends, text input and NG words.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Utility;
using Xunit;

public class ProfileFriendTests
{
	static void WaitScene(string scene)
	{
		TestWorld.RunUntil(() => Application.loadedLevelName == scene);
	}

	// Boots the scene and lets its lists and 3D idols load.
	static void Boot(string scene, string data = null)
	{
		TestWorld.Boot(scene, data);
		Host.Frames(30);
	}

	// One's own profile, as the menu opens it.
	static void BootOwnProfile(string data = null)
	{
		TestWorld.Boot("Home", data);
		GlobalManager.Instance.g_profileViewUserId = GlobalManager.Instance.UserId;
		Host.Scene("Profile");
		Host.Frames(30);
	}

	static int Count(string method)
	{
		return TestWorld.Methods().Count(m => m == method);
	}

	// ---- Profile ----

	// One's own card: front, back, 3D preview and back to 2D.
	[Fact]
	public void Profile_OwnCard_FrontBackPreview()
	{
		BootOwnProfile();
		Assert.Equal("プロデューサー", TestWorld.Text("Table/F_PlayerName"));
		Assert.Equal("12", TestWorld.Text("Table/F_PlayerLevel"));
		Assert.Equal("新人プロデューサー", TestWorld.Text("Table/F_TitleName"));
		Assert.Equal("1110pt", TestWorld.Text("Table/F_UnitAppeal"));
		Assert.Equal("ABC12345", TestWorld.Text("IDInfo/Base/F_Text"));
		Assert.True(TestWorld.Active("ButtonGroup/B_ProfileChange"));
		Assert.False(TestWorld.Active("ButtonGroup/B_Fashionable"));
		Host.Tap("B_ChangeRight");
		Host.Frames(60);
		Assert.False(TestWorld.Active("FlickObject/Table"));
		Assert.Equal("123456", TestWorld.Text("Back/F_WeekHiScoreNum"));
		Host.Tap("B_UnitPreview");
		Host.Frames(10);
		Assert.False(TestWorld.Active("UICamera/Anchor"));
		Assert.True(TestWorld.Active("3DObject/3DCamera"));
		Host.Tap("B_Back");
		Host.Frames(10);
		Assert.True(TestWorld.Active("UICamera/Anchor"));
		Assert.Equal("Profile", Application.loadedLevelName);
		Host.Tap("Back/B_WeekhiScoreReplay");
		WaitScene("Game");
		Assert.Equal(1, GlobalManager.Instance.g_ReplayType);
	}

	// Rule: a profile with no title list still opens, its title left blank.
	[Fact]
	public void Profile_NoTitleList_StillOpens()
	{
		BootOwnProfile(TestWorld.Data("profile.profileMethod", TestWorld.Edit("profile.profileMethod", j => j["presEi"] = null)));
		Assert.Equal("プロデューサー", TestWorld.Text("Table/F_PlayerName"));
	}

	// A friend's profile from the friend list: like and friend request sent; back returns to Friend.
	[Fact]
	public void Profile_OfAnother_LikeFriendRequestBack()
	{
		Boot("Friend", TestWorld.Data("profile.profileMethod", TestWorld.Edit("profile.profileMethod", j => j["presPd"]["updUi"] = 2003)));
		Host.Tap("PR_FriendList0/ButtonGroup/B_Detail");
		WaitScene("Profile");
		Host.Frames(120);
		Assert.Equal("2003", TestWorld.Sent("profile.profileMethod", "preqUi"));
		Assert.False(TestWorld.Active("ButtonGroup/B_ProfileChange"));
		Host.Tap("ButtonGroup/B_Fashionable");
		Assert.Equal("2003", TestWorld.Sent("option.optionGoodMethod", "greqUi"));
		Host.Tap("ButtonGroup/B_ColleagueApplication");
		Host.Tap("Dialog_0209/W_Dialog/B_DialogOk");
		Assert.Equal("1", TestWorld.Sent("friend.friendUpdateMethod", "fureqUt"));
		Assert.Equal("2003", TestWorld.Sent("friend.friendUpdateMethod", "fureqUi"));
		Host.Tap("B_Back");
		WaitScene("Friend");
	}

	// Name, comment and colour edited, checked and sent; the card shows them.
	[Fact]
	public void Profile_Edit_Sent()
	{
		BootOwnProfile();
		Host.Tap("B_ProfileChange");
		Host.TypeText("InputFieldName/m_inputLabel", "あかり");
		Host.TypeText("InputFieldComment/m_inputLabel", "がんばります");
		Host.Tap("Dialog_0702/W_Dialog/SortCategory1/Sort3");
		Host.Tap("Dialog_0702/W_Dialog/B_DialogOK");
		Assert.Equal("あかり", TestWorld.Sent("profile.profileUpdateMethod", "pureqNa"));
		Assert.Equal("がんばります", TestWorld.Sent("profile.profileUpdateMethod", "pureqMe"));
		Assert.Equal("3", TestWorld.Sent("profile.profileUpdateMethod", "pureqPc"));
		Assert.Equal("あかり", TestWorld.Text("Table/F_PlayerName"));
		Assert.Equal("がんばります", TestWorld.Text("Table/F_PlayerComment"));
	}

	// An empty, space-only, tagged, emoji (surrogate) or NG name is refused with its message and nothing is sent.
	[Theory]
	[InlineData("", "文字が入力されていません")]
	[InlineData("　 ", "スペースのみの入力は無効です")]
	[InlineData("<b>", "使用できない文字が含まれています")]
	[InlineData("あ😀", "使用できない文字が含まれています")]
	[InlineData("ﾊﾞｶﾔﾛｳ", "禁止ワードが含まれています")]
	public void Profile_Edit_Refused(string name, string message)
	{
		BootOwnProfile();
		Host.Tap("B_ProfileChange");
		Host.TypeText("InputFieldName/m_inputLabel", name);
		Host.Tap("Dialog_0702/W_Dialog/B_DialogOK");
		Assert.Equal(message, TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
		Assert.Equal(0, Count("profile.profileUpdateMethod"));
	}

	// A title chosen from the list is sent and shown on the card.
	[Fact]
	public void Profile_ChooseTitle_Sent()
	{
		BootOwnProfile();
		Host.Tap("B_TitleList");
		Assert.True(TestWorld.Active("PR_TitleList3"));
		Host.Tap("PR_TitleList2");
		Assert.Equal("2", TestWorld.Sent("profile.profileEmblemUpdateMethod", "peureqEi"));
		Assert.Equal("ライブの達人", TestWorld.Text("Table/F_TitleName"));
	}

	// The business card shows the idol's manager line and the player's name; a tap goes to Story.
	[Fact]
	public void BusinessCard_ThenStory()
	{
		TestWorld.Boot("Home");
		int kept = GlobalManager.Instance.g_idolID;
		GlobalManager.Instance.g_idolID = 2;
		try { Host.Scene("BusinessCard"); }
		finally { GlobalManager.Instance.g_idolID = kept; }
		Assert.Equal(IdolNameTextData.IdolName[2] + " " + CommonTextData.TextData[(int)CommonTextData.TextIndex.Manager], TestWorld.Text("F_CharacterManager"));
		Assert.Equal(GlobalManager.Instance.UserName, TestWorld.Text("F_ManagerName"));
		Host.Key("Mouse0");
		WaitScene("Story");
	}

	// A ranking row opens that player's profile (the Event scene's ranking dialog, drawn here as EventScene draws it).
	[Fact]
	public void RankingRow_OpensPlayersProfile()
	{
		TestWorld.Boot("Home");
		ScrollEventDialog ranking = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0414").GetComponent<ScrollEventDialog>();
		ranking.SetRankingPrefabInit(5);
		ranking.EventRankingDrawDialog();
		EngineHost.RunUntilIdle();
		Assert.Equal("プレイヤーB", TestWorld.Text("PR_EventRankingList2/F_UserName"));
		Assert.False(TestWorld.Active("PR_EventRankingList3"));
		Host.Tap("PR_EventRankingList2");
		WaitScene("Profile");
		Host.Frames(10);
		Assert.Equal("1002", TestWorld.Sent("profile.profileMethod", "preqUi"));
	}

	// ---- Friend ----

	// The tabs show their lists with their own buttons; friends come by level, highest first.
	[Theory]
	[InlineData(0, "ひなた", "B_Release")]
	[InlineData(1, "みどり", "B_SendCancel")]
	[InlineData(2, "あかね", "B_Approval")]
	public void Friend_TabsShowTheirLists(int tab, string first, string button)
	{
		Boot("Friend");
		Host.Tap("m_tabButtonObj[" + tab + "]");
		Host.Frames(30);
		Assert.Equal(first, TestWorld.Text("PR_FriendList0/F_UserName"));
		Assert.True(TestWorld.Active("PR_FriendList0/ButtonGroup/" + button));
		Assert.Equal("3/30", TestWorld.Text("m_friendEntryTkTm"));
		Assert.NotEqual(0f, GameObject.Find("Scripts").GetComponent<FriendScene>().m_scrollableArea.ContentLength);	// tab 0 is the one already shown
	}

	// Rule: the sort dialog's key (level, last login date, bond level) and the order toggle.
	[Theory]
	[InlineData(null, false, "ひなた", "さくら", "あおい")]
	[InlineData(null, true, "あおい", "さくら", "ひなた")]
	[InlineData("Sort4", false, "ひなた", "あおい", "さくら")]	// last login: 降順 = longest away first
	[InlineData("Sort5", false, "あおい", "さくら", "ひなた")]
	public void Friend_SortAndOrder(string sort, bool toggle, string a, string b, string c)
	{
		Boot("Friend");
		if (sort != null)
		{
			Host.Tap("m_rightViewObj[0]");
			Host.Tap("FriendSort/SortCategory2/" + sort);
			Host.Tap("m_dialogSort/W_Dialog/B_DialogOK");
		}
		if (toggle) Host.Tap("m_rightViewObj[1]");
		Assert.Equal(new[] { a, b, c }, new[] { 0, 1, 2 }.Select(i => TestWorld.Text("PR_FriendList" + i + "/F_UserName")).ToArray());
		Assert.Equal(toggle ? "昇順" : "降順", TestWorld.Text("m_sortBtnTm[1]"));
	}

	// Search by a full-width ID code (sent half-width), then apply to the player found.
	[Fact]
	public void Friend_SearchThenApply()
	{
		Boot("Friend");
		Host.Tap("m_tabButtonObj[3]");
		Host.TypeText("m_uiTextInputManager/m_inputLabel", "ＡＢＣ９８７６");
		Host.Tap("m_rightViewObj[4]");
		Assert.Equal("ABC9876", TestWorld.Sent("friend.friendSearchMethod", "fsreqFc"));
		Assert.Equal("つばさ", TestWorld.Text("PR_FriendList0/F_UserName"));
		int open = GlobalManager.Instance.g_dialogOpenCount;
		Host.Tap("PR_FriendList0/ButtonGroup/B_Friend");
		Host.Tap("m_friendRequestDialog/W_Dialog/B_DialogOk");
		Assert.Equal(open, GlobalManager.Instance.g_dialogOpenCount);
		Assert.Equal("1", TestWorld.Sent("friend.friendUpdateMethod", "fureqUt"));
		Assert.Equal("2301", TestWorld.Sent("friend.friendUpdateMethod", "fureqUi"));
	}

	// Rule: a search code that is empty or not alphanumeric is refused with its message, unsent.
	[Theory]
	[InlineData("", "文字が入力されていません")]
	[InlineData("AB-12", "使用できない文字が含まれています")]
	public void Friend_Search_Refused(string code, string message)
	{
		Boot("Friend");
		Host.Tap("m_tabButtonObj[3]");
		Host.TypeText("m_uiTextInputManager/m_inputLabel", code);
		Host.Tap("m_rightViewObj[4]");
		Assert.Equal(message, TestWorld.Text("m_messageDialog/W_Dialog/F_DialogText"));
		Assert.Equal(0, Count("friend.friendSearchMethod"));
	}

	// Each row action confirmed in the request dialog sends its update type for that player, then the lists reload.
	[Theory]
	[InlineData(0, 0, "B_Favorite", 6, 2003)]
	[InlineData(0, 2, "B_FavoriteRelease", 7, 2002)]
	[InlineData(0, 1, "B_Release", 5, 2001)]
	[InlineData(1, 0, "B_SendCancel", 2, 2101)]
	[InlineData(2, 0, "B_Approval", 3, 2201)]
	[InlineData(2, 1, "B_Denial", 4, 2202)]
	public void Friend_RowAction_Sent(int tab, int row, string button, int type, int user)
	{
		Boot("Friend");
		Host.Tap("m_tabButtonObj[" + tab + "]");
		Host.Frames(30);
		Host.Tap("PR_FriendList" + row + "/ButtonGroup/" + button);
		Host.Tap("m_friendRequestDialog/W_Dialog/B_DialogOk");
		Assert.Equal("" + type, TestWorld.Sent("friend.friendUpdateMethod", "fureqUt"));
		Assert.Equal("" + user, TestWorld.Sent("friend.friendUpdateMethod", "fureqUi"));
		Assert.Equal(2, Count("friend.friendMethod"));
	}

	// Rule: at the friend cap an approval is refused before any dialog or request.
	[Fact]
	public void Friend_ApprovalAtCap_Refused()
	{
		Boot("Friend", TestWorld.Data("friend.friendMethod", TestWorld.Edit("friend.friendMethod", j => j["fresFm"] = 3)));
		Host.Tap("m_tabButtonObj[2]");
		Host.Frames(30);
		Host.Tap("PR_FriendList0/ButtonGroup/B_Approval");
		Assert.Equal(FriendTextData.TextData[19], TestWorld.Text("m_messageDialog/W_Dialog/F_DialogText"));
		Assert.Equal(0, Count("friend.friendUpdateMethod"));
	}

	// Back to Home.
	[Fact]
	public void Friend_Back_ToHome()
	{
		Boot("Friend");
		Host.Tap("m_backButton");
		WaitScene("Home");
	}

	// ---- Text input rules ----

	// The shipped NG list matches across hiragana, katakana, half-width katakana and full-width forms.
	[Theory]
	[InlineData("ばかやろう", true)]
	[InlineData("バカヤロウ", true)]
	[InlineData("ﾊﾞｶﾔﾛｳ", true)]
	[InlineData("らいん交換", true)]
	[InlineData("ばかやろ", false)]
	public void Forbidden_ShippedList_MatchesAllForms(string text, bool banned)
	{
		ForbiddenRegex ng = new ForbiddenRegex();
		ng.SetCsvData(Encoding.Unicode.GetString(File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Text", "ForbiddenWord.bytes"))));
		Assert.Equal(banned, ng.IsContainWord(text));
	}

	static ForbiddenRegex Words(string csv)
	{
		ForbiddenRegex ng = new ForbiddenRegex();
		ng.SetCsvData(csv);
		return ng;
	}

	// Rule: masking keeps the user's characters, masks every hit of several rows in place, a
	// half-width voiced mark goes with its masked letter, and a listed word is literal (no regex).
	[Theory]
	[InlineData("あほの住所を教えて", "**の******")]
	[InlineData("しねしね、あほ", "****、**")]
	[InlineData("ﾊﾞｶﾔﾛｳだ", "******だ")]
	[InlineData("ＡＢＣとabc", "***と***")]
	[InlineData("ガ行はｶﾞｷﾞ", "ガ行は****")]
	[InlineData("a.bとaxb", "***とaxb")]
	public void Forbidden_MasksEveryHitInPlace(string text, string masked)
	{
		ForbiddenRegex ng = Words("a,あほ,しね,ばかやろう,abc\r\nb,住所を教えて,がぎ,a.b\r\n");
		Assert.Equal(masked, ng.CalcReplaceWord(text));
	}

	// Rule: the detail call reports each row's type and the words as listed.
	[Fact]
	public void Forbidden_Detail_TypesAndWords()
	{
		ForbiddenRegex ng = Words("暴言,ばかやろう,あほ\r\n個人情報,住所を教えて\r\n宣伝,副業\r\n");
		List<string> types;
		List<List<string>> words;
		ng.CalcDetailAndReplaceWord("アホ、住所を教えて", out types, out words);
		Assert.Equal(new[] { "暴言", "個人情報" }, types);
		Assert.Equal(new[] { "あほ" }, words[0]);
		Assert.Equal(new[] { "住所を教えて" }, words[1]);
	}

	// Rules under the checks: full-width to half-width, half-width katakana with voiced marks, hiragana to katakana.
	[Theory]
	[InlineData("ＡＢＣ１２３ａｚ", "ABC123az")]
	[InlineData("ｶﾞｷﾞﾊﾟｳﾞｱ", "ガギパヴア")]
	[InlineData("ひらがなゞ", "ヒラガナヾ")]
	public void ConvertString_ConvertAll(string text, string converted)
	{
		Assert.Equal(converted, ConvertString.ConvertAll(text));
	}
}
