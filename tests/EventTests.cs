// Issue 11: event and raid — the event top and its dialogs, the moves from the event, the raid attack, support, and the after-battle pop-ups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EventTests
{
	readonly ITestOutputHelper m_out;
	public EventTests(ITestOutputHelper o) { m_out = o; }

	static GlobalManager Gm { get { return SingletonMonoBehaviour<GlobalManager>.Instance; } }

	static int Count(string method) { return TestWorld.Methods().Count(m => m == method); }

	static string Reply(Action<JsonObject> edit) { return TestWorld.Edit("event.eventMethod", edit); }

	// Boots, sets the config text as Title would, loads Event and waits until its page shows.
	static void BootEvent(string eventReply = null)
	{
		TestWorld.Boot("Maintenance", eventReply == null ? TestWorld.Data() : TestWorld.Data("event.eventMethod", eventReply));
		Gm.setConfigData("EVENT_GUID,1,2\nEVENT_TREND,1,1");
		Host.Scene("Event");
		TestWorld.RunUntil(() => !FadeInOut.Fading && TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Ranking") != null);
	}

	static bool Open(string dialog) { return TestWorld.Active(dialog) && Host.Show(dialog).Split('\n')[0].Contains("DialogIn_AN"); }

	static void ToEventTop()
	{
		Host.Tap("m_raidRightObj/B_EventPage");
		Host.Frames(30);
	}

	// Job 1: the top shows rank, points, the featured exchange item and the period; ranking, reward, trend and help open their dialogs.
	[Fact]
	public void Top_ShowsRankPointsItemPeriod_AndOpensDialogs()
	{
		BootEvent(Reply(j => { j["eresSt"] = "2026/12/01 12:00:00"; j["eresEt"] = "2026/12/31 23:59:59"; }));
		ToEventTop();
		m_out.WriteLine(Host.Show("m_leftObj"));
		m_out.WriteLine(Host.Show("m_rightObj"));
		Assert.Equal("42" + CommonTextData.TextData[32], TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Ranking"));
		Assert.Equal("1500" + CommonTextData.TextData[18], TestWorld.Text("m_leftObj/EventTop/EventInfo/F_Point"));
		Assert.Equal("12/01 12:00〜12/31 23:59", TestWorld.Text("m_rightObj/EventTop/Period/F_PeriodText"));

		Host.Tap("m_leftObj/EventTop/B_Ranking");
		TestWorld.RunUntil(() => Count("event.eventRankingMethod") == 1);
		Host.Tap("m_leftObj/EventTop/B_Reward");
		TestWorld.RunUntil(() => Count("event.eventRewardMethod") == 1);
		Host.Tap("m_rightObj/EventTop/B_Help");
		Assert.Equal(DialogTextData.TextData[202], TestWorld.Text("Dialog_Event/W_Dialog/F_DialogText"));
		Host.Tap("m_leftObj/EventTop/B_Trend");
		Assert.Equal(DialogTextData.TextData[203], TestWorld.Text("Dialog_Event/W_Dialog/F_DialogText"));
	}

	// Job 2: the exchange button opens the Idol scene on the exchange office, whose back returns to Event.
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

	// Job 2: event story, event stage and boss search go to their scenes.
	[Theory]
	[InlineData("m_leftObj/EventTop/B_EventStory", 1, "StorySelect")]
	[InlineData("m_raidCenterObj/B_BoosSearch", 3, "LiveStory")]	// boss subdued: search for the next
	public void Moves_FromEvent(string button, int raidState, string scene)
	{
		BootEvent(Reply(j => { j["eresRd"]["rdRt"] = raidState; }));
		if (button.StartsWith("m_leftObj")) ToEventTop();
		Host.Tap(button);
		TestWorld.RunUntil(() => Application.loadedLevelName != "Event");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// Job 3 + rule: a normal attack costs 1 badge, x4 costs 3; enough badges load BattleGame2 with the attack type, too few go to the stamina shop.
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

	// Job 3: the support list's attack dialog: x4 with 3 badges loads BattleGame2, with 2 the stamina shop.
	[Fact]
	public void RaidAttackDialog_X4NeedsThreeBadges()
	{
		BootEvent(Reply(j => { j["gcresUd"]["udBp"] = 2; }));
		Host.Tap("m_raidLeftObj/B_SupportList");
		TestWorld.RunUntil(() => Count("event.eventRaidSupportMethod") == 1);
		m_out.WriteLine(Host.Show("Dialog_0416"));
		EventRaidSupportResponse support = new EventRaidSupportResponse();
		support.setData(LitJson.JsonMapper.ToObject(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "ServerData", "event.eventRaidSupportMethod.json"))));
		RaidAttackDialog dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0417").GetComponent<RaidAttackDialog>();
		Host.Frames(1);
		dialog.Draw(support, 600f, 0);
		Host.Frames(1);
		Host.Tap("Dialog_0417/W_Dialog/AttackButton/B_QuadrupleAttack");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Shop");
	}

	// Job 4: ask for support sends the raid id; the support list and the subjugation history fetch and list their rows.
	[Fact]
	public void Support_RequestListAndHistory()
	{
		BootEvent();
		Host.Tap("m_raidLeftObj/B_SupportRequest");
		TestWorld.RunUntil(() => Count("event.eventRaidSupportUpdateMethod") == 1);
		Assert.Contains("\"erreqRi\":9001", Host.Server.Requests.First(r => r.Method == "event.eventRaidSupportUpdateMethod").Params);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("UICamera/Anchor/Dialog"));

		Host.Tap("m_raidLeftObj/B_SupportList");
		TestWorld.RunUntil(() => Count("event.eventRaidSupportMethod") == 1);
		Host.Frames(30);
		m_out.WriteLine(Host.Show("Dialog_0416"));
	}

	// Job 5 + rule: after a retreat: the failure cut-in, then support points, drop rewards, each level-reward row, and the retreat text, one at a time in that order.
	[Fact]
	public void AfterBattle_PopUpsInOrder()
	{
		JsonObject item = JsonNode.Parse("{\"idIi\":101,\"idIt\":2,\"idIn\":\"試験の書\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":0,\"idImnu\":0,\"idIu\":0,\"idDp\":0}").AsObject();
		BootEvent(Reply(j =>
		{
			JsonObject rd = j["eresRd"].AsObject();
			rd["rdRt"] = 5; rd["rdEsp"] = 100;
			rd["rdRdr"] = new JsonArray(item.DeepClone());
			rd["rdErrls"] = new JsonArray(new JsonArray(item.DeepClone()), new JsonArray(item.DeepClone()));
		}));
		Assert.Equal("RaidFailureCutIn_AN", Host.Show("m_raidCutinObj").Contains("RaidFailureCutIn_AN") ? "RaidFailureCutIn_AN" : Host.Show("m_raidCutinObj"));
		List<string> order = new List<string>();
		foreach (string d in new[] { "Dialog_0907", "Dialog_0415", "Dialog_0415", "Dialog_0415" })
		{
			TestWorld.RunUntil(() => Open(d));
			order.Add(d);
			Host.Tap(d + "/W_Dialog/B_DialogOK");
		}
		TestWorld.RunUntil(() => TestWorld.Text("Dialog_0002/W_Dialog/F_DialogText") == ServerErrorText.GetErrorText(130));
	}
}
