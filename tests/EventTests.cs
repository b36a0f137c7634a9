// Event and raid — the event top and its dialogs, the moves from the event, the raid attack, support, and the after-battle pop-ups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class EventTests
{
	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	static int Count(string method) { return TestWorld.Methods().Count(m => m == method); }

	static string Reply(Action<JsonObject> edit) { return TestWorld.Edit("event.eventMethod", edit); }

	// Boots, sets the config text as Title would, loads Event and waits until its page shows.
	static void BootEvent(string eventReply = null, params string[] replies)
	{
		List<string> all = new List<string>(replies);
		if (eventReply != null) all.AddRange(new[] { "event.eventMethod", eventReply });
		TestWorld.Boot("Maintenance", TestWorld.Data(all.ToArray()));
		Gm.setConfigData("EVENT_GUID,1,2\nEVENT_TREND,1,1");
		Host.Scene("Event");
		// The page is drawn (init) once every picture has loaded.
		TestWorld.RunUntil(() => !FadeInOut.Fading && TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Ranking") != null);
	}

	static string Title() { return Host.Find("Dialog_0415/W_Dialog/F_Title").GetComponent<tk2dSprite>().CurrentSprite.name; }

	static string Sprite(string path) { return Host.Find(path).GetComponent<tk2dSprite>().CurrentSprite.name; }

	static bool Open(string dialog) { return TestWorld.Active(dialog) && Host.Show(dialog).Split('\n')[0].Contains("DialogIn_AN"); }

	static void ToEventTop()
	{
		Host.Tap("m_raidRightObj/B_EventPage");
		Host.Frames(30);
	}

	// The top shows rank, points, the featured exchange item and the period; ranking, reward, trend and help open their dialogs.
	[Fact]
	public void Top_ShowsRankPointsItemPeriod_AndOpensDialogs()
	{
		BootEvent(Reply(j => { j["eresSt"] = "2026/12/01 12:00:00"; j["eresEt"] = "2026/12/31 23:59:59"; }));
		ToEventTop();
		Assert.Equal("42" + CommonTextData.TextData[32], TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Ranking"));
		Assert.Equal("1500" + CommonTextData.TextData[18], TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Point"));
		Assert.Equal("12/01 12:00〜12/31 23:59", TestWorld.Text("m_rightObj/EventTop/Period/F_PeriodText"));
		Assert.Equal("イベントメダル", TestWorld.Text("m_leftObj/EventTop/ExchangeInfo/F_ItemName"));
		Assert.Equal("5", TestWorld.Text("m_leftObj/EventTop/ExchangeInfo/F_ItemNumber"));
		Assert.False(TestWorld.Active("m_rightObj/EventTop/EventEnd"));

		Host.Tap("m_leftObj/EventTop/B_Ranking");
		TestWorld.RunUntil(() => Count("event.eventRankingMethod") == 1);
		TestWorld.RunUntil(() => TestWorld.Text("PR_EventRankingList2/F_UserName") == "プレイヤーB");
		Assert.Equal("9000pt", TestWorld.Text("PR_EventRankingList1/F_Score"));
		Assert.Equal("ProducerRank_003_I", Sprite("PR_EventRankingList1/I_PRank"));
		Assert.Equal("VersusRank_001_I", Sprite("PR_EventRankingList1/I_VSRank"));
		Assert.Equal("42" + CommonTextData.TextData[32], TestWorld.Text("Dialog_0414/W_Dialog/F_MyRank"));
		Host.Tap("Dialog_0414/W_Dialog/B_Close");
		Host.Tap("m_leftObj/EventTop/B_Reward");
		TestWorld.RunUntil(() => Count("event.eventRewardMethod") == 1);
		TestWorld.RunUntil(() => Host.Show("Dialog_0401Reward").Contains("DialogIn_AN"));
		Assert.Equal("10位", TestWorld.Text("PR_EventRewardList2/F_MusicTitleText"));
		Assert.Equal("500pt", TestWorld.Text("PR_EventRewardList2/F_MusicInfoText"));
		TestWorld.RunUntil(() => Host.Show("PR_EventRewardList4").Contains("sprite=ItemIcon_002_201"));	// the bonus row
		Host.Tap("Dialog_0401Reward/W_Dialog/B_Close");
		Host.Tap("m_rightObj/EventTop/B_Help");
		Assert.Equal(DialogTextData.TextData[202], TestWorld.Text("Dialog_Event/W_Dialog/F_DialogText"));
		Host.Tap("m_leftObj/EventTop/B_Trend");
		Assert.Equal(DialogTextData.TextData[203], TestWorld.Text("Dialog_Event/W_Dialog/F_DialogText"));
	}

	// Rule: once the end time has passed the top shows the event-end label and no event stage button.
	[Fact]
	public void Top_AfterTheEnd_ShowsEventEnd()
	{
		BootEvent(Reply(j => { j["eresEt"] = "2026-12-13 18:59:59"; }));
		ToEventTop();
		Assert.True(TestWorld.Active("m_rightObj/EventTop/EventEnd"));
		Assert.False(TestWorld.Active("m_rightObj/EventTop/B_EventStage"));
	}

	// The exchange button opens the Idol scene on the exchange office, whose back returns to Event.
	[Fact]
	public void Exchange_OpensExchangeOfficeInIdol()
	{
		BootEvent();
		ToEventTop();
		Host.Tap("m_leftObj/EventTop/ExchangeInfo/B_Exchange");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Idol" && Count("exchang.exchangListMethod") == 1 && !FadeInOut.Fading);
		Assert.False(TestWorld.Active("UICamera/Anchor/IdolTop"));
		Host.Frames(30);
		Host.Tap("UICamera/RightAnchor/ScrollObject_Right/UpObject/B_Back");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Event");
	}

	// Rule: event story, event stage (shown only when no raid runs; 1: live story stages, 2: battle) and boss search go to their scenes.
	[Theory]
	[InlineData("m_leftObj/EventTop/B_EventStory", 1, 1, "StorySelect")]
	[InlineData("m_rightObj/EventTop/B_EventStage", 1, 1, "LiveStory")]
	[InlineData("m_rightObj/EventTop/B_EventStage", 1, 2, "Battle")]
	[InlineData("m_raidCenterObj/B_BoosSearch", 3, 1, "LiveStory")]	// boss subdued: search for the next
	public void Moves_FromEvent(string button, int raidState, int stage, string scene)
	{
		BootEvent(Reply(j => { j["eresRd"]["rdRt"] = raidState; j["eresEij"] = stage; if (button.Contains("B_EventStage")) j["gcresUd"]["udRbf"] = 0; }));
		if (!button.StartsWith("m_raid")) ToEventTop();
		Host.Tap(button);
		TestWorld.RunUntil(() => Application.loadedLevelName != "Event");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// Rule: a normal attack costs 1 badge, x4 costs 3; enough badges load BattleGame2 with the attack type, too few go to the stamina shop.
	[Theory]
	[InlineData(1, "B_NormalAttack", "BattleGame2", 1)]
	[InlineData(3, "B_QuadrupleAttack", "BattleGame2", 2)]
	[InlineData(2, "B_QuadrupleAttack", "Shop", 0)]
	[InlineData(0, "B_NormalAttack", "Shop", 0)]
	public void RaidAttack_BadgeCost(int badges, string button, string scene, int atkType)
	{
		BootEvent(Reply(j => { j["gcresUd"]["udBp"] = badges; }));
		Host.Tap("m_raidCenterObj/" + button);
		TestWorld.RunUntil(() => Application.loadedLevelName == scene);
		if (atkType != 0)
		{
			Assert.Equal(atkType, Gm.g_battleStartRaidData.raidAtkType);
			Assert.Equal(9001L, Gm.g_battleStartRaidData.m_raidId);
		}
	}

	// Rule: a support-list row opens the attack dialog; x4 needs 3 badges (2 go to the stamina shop); a raid whose time is over only says so.
	[Theory]
	[InlineData("2026-12-13 20:00:00", 2, "Shop")]
	[InlineData("2026-12-13 20:00:00", 3, "BattleGame2")]
	[InlineData("2026-12-13 18:30:00", 5, "Event")]	// ended 30 minutes before the server time
	public void SupportListAttack_X4(string end, int badges, string scene)
	{
		BootEvent(Reply(j => { j["gcresUd"]["udBp"] = badges; }), "event.eventRaidSupportMethod", TestWorld.Edit("event.eventRaidSupportMethod", j => { j["ersresSt"][0] = end; j["ersresUs"][0] = 2; }));
		Host.Tap("m_raidLeftObj/B_SupportList");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0416/W_Dialog/ScrollArea/Content/PR_SupportList(Clone)"));
		Host.Tap("Dialog_0416/W_Dialog/ScrollArea/Content/PR_SupportList(Clone)");
		TestWorld.RunUntil(() => Host.Show("Dialog_0906").Contains("DialogIn_AN"));
		Assert.Equal("500/1200", TestWorld.Text("Dialog_0906/W_Dialog/ListObject/PR_SupportList(Clone)/F_HitPoint"));
		Host.Tap("Dialog_0906/W_Dialog/AttackButton/B_QuadrupleAttack");
		if (scene == "Event")
		{
			Assert.Equal(ServerErrorText.GetErrorText((int)GlobalDefine.ErrorMessage.ERROR_MESSAGE_130), TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
			Host.Frames(30);
		}
		else TestWorld.RunUntil(() => Application.loadedLevelName == scene);
		Assert.Equal(scene, Application.loadedLevelName);
		if (scene == "BattleGame2")
		{
			Assert.Equal((int)GlobalDefine.BattleType.EVENT_RAID_RIP_QUADRUPLE_ATK, Gm.g_battleStartRaidData.raidAtkType);
			Assert.Equal(9002L, Gm.g_battleStartRaidData.m_raidId);
		}
	}

	// Rule: each support-list row opens its own raid, and its support status picks the panel: row 1 (status 1, new) the free
	// first attack with the new mark, row 2 (status 2, joined) the normal/x4 buttons with the joined mark.
	[Theory]
	[InlineData(1, "プレイヤーA", "FirstAttack", "S_New", "AttackButton")]
	[InlineData(2, "プレイヤーB", "AttackButton", "S_Support", "FirstAttack")]
	public void SupportRow_StatusPicksThePanel(int row, string name, string panel, string mark, string hidden)
	{
		BootEvent();
		Host.Tap("m_raidLeftObj/B_SupportList");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0416/W_Dialog/ScrollArea/Content/PR_SupportList(Clone)#2"));
		Host.Tap("Dialog_0416/W_Dialog/ScrollArea/Content/PR_SupportList(Clone)#" + row);
		TestWorld.RunUntil(() => Host.Show("Dialog_0906").Contains("DialogIn_AN"));
		Assert.Equal(name, TestWorld.Text("Dialog_0906/W_Dialog/ListObject/PR_SupportList(Clone)/F_Text"));
		Assert.True(TestWorld.Active("Dialog_0906/W_Dialog/" + panel));
		Assert.True(TestWorld.Active("Dialog_0906/W_Dialog/ListObject/PR_SupportList(Clone)/" + mark));
		Assert.False(TestWorld.Active("Dialog_0906/W_Dialog/" + hidden));
	}

	// Rule: below 5 badges the recovery time counts down and gives a badge back when it ends, then starts again until 5 show the max mark.
	[Fact]
	public void Badges_CountDownAndComeBack()
	{
		TestWorld.Boot("Maintenance", TestWorld.Data("event.eventMethod", Reply(j => { j["gcresUd"]["udBp"] = 3; })));
		EventScene.m_addSubjugateTime = 20.0f;	// 1800 s in the game
		Gm.setConfigData("EVENT_GUID,1,2\nEVENT_TREND,1,1");
		Host.Scene("Event");
		string gauge = "m_raidLeftObj/RaidInfo/BadgeGauge/";
		TestWorld.RunUntil(() => TestWorld.Text(gauge + "BattleTime/F_Time") == "00:15");
		Assert.False(TestWorld.Active(gauge + "S_BattleMax"));
		Assert.Equal("UserStatus_BattleCircle_001", Sprite(gauge + "I_Circle4"));
		TestWorld.RunUntil(() => Sprite(gauge + "I_Circle4") == "UserStatus_BattleCircle_003");
		Assert.Equal("00:19", TestWorld.Text(gauge + "BattleTime/F_Time"));
		TestWorld.RunUntil(() => TestWorld.Active(gauge + "S_BattleMax"));
		Assert.Equal("UserStatus_BattleCircle_003", Sprite(gauge + "I_Circle5"));
		Assert.False(TestWorld.Active(gauge + "BattleTime"));
	}

	// Ask for support sends the raid id and turns the button into "sent"; the support list and the subjugation history fetch and list their rows.
	[Fact]
	public void Support_RequestListAndHistory()
	{
		BootEvent();
		Host.Tap("m_raidLeftObj/B_SupportRequest");
		TestWorld.RunUntil(() => Count("event.eventRaidSupportUpdateMethod") == 1);
		Assert.Contains("\"erreqRi\":9001", Host.Server.Requests.First(r => r.Method == "event.eventRaidSupportUpdateMethod").Params);
		TestWorld.RunUntil(() => TestWorld.Active("m_raidLeftObj/B_SupportRequestComplet"));
		Assert.False(TestWorld.Active("m_raidLeftObj/B_SupportRequest"));
		Host.Tap("m_raidLeftObj/B_SupportRequestComplet");
		Assert.Equal(DialogTextData.TextData[208], TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));

		Host.Tap("m_raidLeftObj/B_SupportList");
		TestWorld.RunUntil(() => TestWorld.Active("Dialog_0416/W_Dialog/ScrollArea/Content/PR_SupportList(Clone)"));
		Assert.Equal("プレイヤーA", TestWorld.Text("PR_SupportList(Clone)/F_Text"));
		Assert.Equal("500/1200", TestWorld.Text("PR_SupportList(Clone)/F_HitPoint"));
		Host.Tap("Dialog_0416/W_Dialog/B_DialogClose");
		Host.Frames(30);

		ToEventTop();
		Host.Tap("m_eventTopRaidLeftObj/B_EventHistory");
		TestWorld.RunUntil(() => Count("event.eventRaidHistoryMethod") == 1);
		Host.Frames(10);
		Assert.Contains("\"2026-12-13 18:00:00\"", Host.Show("Dialog_0416"));
	}

	// Rule: after a retreat: the failure cut-in, then one pop-up at a time in this order: support points, drop rewards,
	// each level-reward row, the event story unlock, the retreat text, the subdue rewards.
	[Fact]
	public void AfterBattle_PopUpsInOrder()
	{
		JsonObject item = JsonNode.Parse("{\"idIi\":101,\"idIt\":2,\"idIn\":\"試験の書\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":0,\"idImnu\":0,\"idIu\":0,\"idDp\":0}").AsObject();
		BootEvent(Reply(j =>
		{
			JsonObject rd = j["eresRd"].AsObject();
			rd["rdRt"] = 5; rd["rdEsp"] = 100; rd["rdEsf"] = 1; rd["rdEp"] = 250;
			rd["rdRdr"] = new JsonArray(item.DeepClone());
			rd["rdErrls"] = new JsonArray(new JsonArray(item.DeepClone()), new JsonArray(item.DeepClone()));
			j["eresSep"] = 30; j["eresSel"] = new JsonArray("プレイヤーA", "プレイヤーB");
		}));
		Assert.Contains("RaidFailureCutIn_AN", Host.Show("m_raidCutinObj"));
		string[] order = { "Dialog_0907", "Dialog_0415", "Dialog_0415", "Dialog_0415", "Dialog_0412", "Dialog_0002", "Dialog_0905" };
		for (int i = 0; i < order.Length; i++)
		{
			TestWorld.RunUntil(() => Open(order[i]));
			Assert.Equal(1, order.Distinct().Count(Open));
			if (i == 0) Assert.Contains("\"100\"", Host.Show("Dialog_0907"));
			if (i == 1) Assert.Equal("Dialog_SubdueReward_F", Title());
			if (i == 1) Assert.Equal("250pt", TestWorld.Text("Dialog_0415/W_Dialog/EventPointObject/F_Text"));
			if (i == 2) Assert.Equal("Dialog_TitleEventReward_F", Title());
			if (i == 4) Assert.Equal(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_EVENTSTORYOPEN], TestWorld.Text("Dialog_0412/W_Dialog/F_DialogText"));
			if (i == 5) Assert.Equal(ServerErrorText.GetErrorText(130), TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText"));
			if (i == 6) Assert.Equal("プレイヤーA\nプレイヤーB", TestWorld.Text("Dialog_0905/W_Dialog/F_NameList"));
			Host.Tap(order[i] + "/W_Dialog/B_DialogOK");
		}
	}
}
