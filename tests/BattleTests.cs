// Battle — start, rounds with PUSH, total winner, finisher cut-in, skip, the rank and bond dialogs, the battle calls.
using System;
using System.IO;
using System.Text.Json.Nodes;
using LitJson;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static JsonData Shipped(string method)
	{
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", method + ".json")));
	}

	static string Sprite(string path)
	{
		SpriteRenderer[] s = Host.Find(path).GetComponents<SpriteRenderer>();
		return s.Length > 0 && s[0].sprite != null ? s[0].sprite.name : null;
	}

	static string State(string path)
	{
		Animator[] a = Host.Find(path).GetComponents<Animator>();
		return a.Length > 0 ? a[0].CurrentStateName : null;
	}

	// Sets every `key` in the tree to `value`.
	static void SetAll(JsonNode node, string key, int value)
	{
		if (node is JsonObject o)
		{
			foreach (string k in new System.Collections.Generic.List<string>(System.Linq.Enumerable.Select(o, p => p.Key)))
				if (k == key) o[k] = value; else SetAll(o[k], key, value);
		}
		else if (node is JsonArray a) foreach (JsonNode n in a) SetAll(n, key, value);
	}

	// What the Battle scene leaves before loading BattleGame2 (the opponent, the player's unit
	// with its dresses' rarity, a plain start), then the battle on `data`.
	static void Battle(string data, int rarity = 30)
	{
		TestWorld.Boot("Empty", data);
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		gm.g_battleUserId = 21;
		gm.g_battleUnitType = 1;
		gm.g_battleStartRaidData = new GlobalManager.BattleStartRaidData();
		JsonNode unit = JsonNode.Parse(TestWorld.Edit("game.gameResultMethod", j => SetAll(j, "ddRe", rarity)))["grresUd"];
		UnitData mine = new UnitData();
		mine.setData(JsonMapper.ToObject(unit.ToJsonString()));
		gm.g_unitData = new UnitData[] { mine };
		Host.Scene("BattleGame2");
	}

	// Runs the rounds, pressing PUSH when it is offered, until `done`.
	static void Rounds(Func<bool> done)
	{
		TestWorld.RunUntil(() =>
		{
			GameObject push = Host.Find("PushButton/B_Push");
			if (push != null && push.activeInHierarchy && push.GetComponent<tk2dUIItem>().enabled) Host.Tap("PushButton/B_Push");
			return done();
		}, 6000);
	}

	// The start call carries the opponent; the opening shows both units' names and the
	// idols' name plates; three rounds with PUSH (their movies play without a fault), the
	// result call, the total winner (the player, who won), and a touch leaves for Result.
	[Fact]
	public void Battle_StartRoundsTotalWinner_ThenResult()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Battle(TestWorld.Data());
			TestWorld.RunUntil(() => !string.IsNullOrEmpty(TestWorld.Text("Opening/Chara2/F_UserName")), 300);
			Assert.Equal("21", TestWorld.Sent("battle.battleStartMethod", "brreqEi"));
			Assert.Equal("1", TestWorld.Sent("battle.battleStartMethod", "brreqUt"));
			Assert.Equal("0", TestWorld.Sent("battle.battleStartMethod", "brreqRf"));
			Assert.Equal("ユニットA", TestWorld.Text("Opening/Chara1/F_UserName"));
			Assert.Equal("ライバルユニット", TestWorld.Text("Opening/Chara2/F_UserName"));
			// Name plates: the player's idols (ids 2, 3, 1 by unit order) and the rival's (5, 6, 4).
			TestWorld.RunUntil(() => Sprite("Team2/CharName3") != null, 300);
			Assert.Equal("BattleName_002", Sprite("Team1/CharName1"));
			Assert.Equal("BattleName_004", Sprite("Team2/CharName3"));
			Rounds(() => TestWorld.Text("TotalWinnerCut/WinnerName/F_UserName") != null);
		}
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("[Exception]", log.ToString());	// the rounds' movies played without a fault
		Assert.Contains("battle.battleResultMethod", TestWorld.Methods());
		Assert.Equal("ユニットA", TestWorld.Text("TotalWinnerCut/WinnerName/F_UserName"));
		Assert.Equal("Battle_TotalResultWin_AN", State("TotalResult/Direction"));
		Host.Key("Mouse0");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Result");
	}

	// The Battle top from Home's menu bar shows the unit, ranking and rewards (each border with all its items) on their
	// replies and the opponent the search finds; the search and the start send the unit type the game keeps, the start fights that opponent in BattleGame2, and
	// Result goes back to the top, which shows the rank change of the battle's reply.
	[Fact]
	public void BattleTop_FindsOpponent_BattlesIt_BackToTopWithRankChange()
	{
		TestWorld.Boot("Home", TestWorld.Data(
			"battle.battleEnemyMethod", TestWorld.Edit("battle.battleEnemyMethod", j => { j["beresEl"][0]["updUi"] = 77; j["beresEl"][0]["updUn"] = "強敵X"; }),
			"battle.battleResultMethod", TestWorld.Edit("battle.battleResultMethod", j => j["brresBru"] = new JsonArray(2, 3))));
		Host.Frames(10);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_battleUnitType = 2;	// the unit type the game keeps
		Host.Tap("B_MenuBattle");
		TestWorld.RunUntil(() => TestWorld.Text("Battle/Unit/F_UnitName") == "ユニットA");
		Host.Frames(30);
		Host.Tap("Battle/B_Ranking");
		Host.Tap("Battle/B_Reward");
		Assert.Equal("ランカーA", TestWorld.Text("Battle/Ranking/Item0/F_UserName"));
		Assert.Equal("2位", TestWorld.Text("Battle/Reward/Item1/F_Rank"));
		Assert.Equal("回復ドリンク x1\nコイン x100", TestWorld.Text("Battle/Reward/Item1/F_ItemName"));
		Host.Tap("Battle/B_Search");
		Assert.Equal("強敵X", TestWorld.Text("Battle/Enemy/F_UserName"));
		Host.Tap("Battle/B_Start");
		Rounds(() => TestWorld.Text("TotalWinnerCut/WinnerName/F_UserName") != null);
		Assert.Equal("77", TestWorld.Sent("battle.battleStartMethod", "brreqEi"));
		Assert.Equal(new[] { "2", "2", "2" }, new[] { TestWorld.Sent("battle.battleMatchingMethod", "bmreqUt"), TestWorld.Sent("battle.battleEnemyMethod", "brreqUt"), TestWorld.Sent("battle.battleStartMethod", "brreqUt") });
		Host.Key("Mouse0");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Result");
		Host.Frames(120);
		foreach (string tap in new[] { "m_skip", "m_skip", "Dialog_0413/W_Dialog/B_DialogOK", "m_skip", "m_skip" }) { Host.Tap(tap); Host.Frames(40); }
		TestWorld.RunUntil(() => State("Dialog_0410/W_Dialog/BattleRankUp") == "DialogBattleRankUp_AN");
		Assert.Equal("Battle", Application.loadedLevelName);
	}

	// BattleGameScene2: a lost battle (brresBr[0] 2) shows the opponent's unit as total winner.
	[Fact]
	public void Battle_Lost_TotalWinnerIsTheOpponent()
	{
		Battle(TestWorld.Data("battle.battleResultMethod", TestWorld.Edit("battle.battleResultMethod", j => j["brresBr"] = new JsonArray(2, 1))));
		Rounds(() => TestWorld.Text("TotalWinnerCut/WinnerName/F_UserName") != null);
		Assert.Equal("ライバルユニット", TestWorld.Text("TotalWinnerCut/WinnerName/F_UserName"));
		Assert.Equal("Battle_TotalResultLose_AN", State("TotalResult/Direction"));
	}

	// BattleGameScene2: skip leaves at once; after a raid attack it goes back to the event. The raid's
	// result (a rank change) is not a versus result: the Battle top reached from there opens no dialog.
	[Fact]
	public void Battle_RaidSkipped_BackToEvent()
	{
		Battle(TestWorld.Data("battle.battleStartMethod", TestWorld.Edit("battle.battleStartMethod", j => j["bsresRs"] = 1),
			"battle.battleResultMethod", TestWorld.Edit("battle.battleResultMethod", j => { j["brresBru"] = new JsonArray(3, 4); j["brresBrf"] = 1; })));
		SingletonMonoBehaviour<GlobalManager>.Instance.setConfigData("EVENT_GUID,1,2\nEVENT_TREND,1,1");	// the event page counts Title reads
		TestWorld.RunUntil(() => TestWorld.Active("m_BattleObjRight/B_Skip"), 600);
		Host.Tap("m_BattleObjRight/B_Skip");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Event");
		Host.Frames(30);
		Host.Tap("B_MenuBattle");
		TestWorld.RunUntil(() => TestWorld.Text("Battle/Unit/F_UnitName") == "ユニットA");
		Host.Frames(30);
		Assert.NotEqual("DialogIn_AN", State("Dialog_0410"));
		Assert.False(TestWorld.Active("DialogS_0008(Clone)"));
	}

	// BattleGameScene2: the finisher's cut-in for a dress rarity of 50 (above the 10..40 steps)
	// is the top one.
	[Fact]
	public void Battle_FinisherOfRarity50_ShowsTheTopCutIn()
	{
		string data = TestWorld.Data("battle.battleStartMethod", TestWorld.Edit("battle.battleStartMethod", j => SetAll(j, "ddRe", 50)));
		Battle(data, 50);
		Rounds(() => TestWorld.Active("CharaSpecialEffect"));
		Assert.True(TestWorld.Active("CharaSpecialEffect/SpecialEffect_SSR"));
		Assert.False(TestWorld.Active("CharaSpecialEffect/SpecialEffect_SR"));
	}

	// The rank dialog shows the new rank with the up or down effect and calls back on OK
	// once the effect has played; the bond dialog shows the idol's icon and closes on OK.
	[Fact]
	public void RankChangeAndBondDialogs_ShowAndClose()
	{
		TestWorld.Boot("Empty");
		GameObject at = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0410");	// what the Battle scene holds
		BattleRankChangeDialog rank = (BattleRankChangeDialog)Placeholders.Place(at, typeof(BattleRankChangeDialog));
		Host.Frames(1);
		bool closed = false;
		rank.DrawBattleRankChangeDialog(1, 5, () => closed = true);
		Host.Frames(1);
		Assert.Equal("DialogBattleRankUp_AN", State("Dialog_0410/W_Dialog/BattleRankUp"));
		Assert.Equal("VersusRankBig_005_I", Host.Find("BattleRankUp/I_Rank").GetComponent<tk2dSprite>().CurrentSprite.name);
		Host.Frames(45);	// the effect plays through (1 s)
		Host.Tap("Dialog_0410/W_Dialog/B_DialogOK");
		Assert.True(closed);
		Assert.Equal("DialogOut_AN", State("Dialog_0410"));

		rank.DrawBattleRankChangeDialog(2, 4, null);
		Host.Frames(1);
		Assert.Equal("DialogBattleRankDown_AN", State("Dialog_0410/W_Dialog/BattleRankUp"));
		Assert.Equal("VersusRankBig_004_I", Host.Find("BattleRankUp/I_Rank").GetComponent<tk2dSprite>().CurrentSprite.name);

		BondLevelDialog bond = new GameObject("Bond").AddComponent<BondLevelDialog>();
		Host.Frames(1);
		bond.init(at);
		int open = GlobalManager.Instance.g_dialogOpenCount;
		bond.draw(3, 10, 15);
		Assert.Equal("CharacterIcon_003_I", Host.Find("Contents/I_Charactor").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("DialogIn_AN", State("DialogS_0008(Clone)"));
		Host.Tap("Contents/B_DialogYes");
		Host.Tap("Contents/B_DialogYes");	// a second tap while it closes
		Assert.Equal("DialogOut_AN", State("DialogS_0008(Clone)"));
		Assert.Equal(open, GlobalManager.Instance.g_dialogOpenCount);
	}

	// The other battle calls send their m_data to the server and call back; the replies are
	// read by their responses.
	[Fact]
	public void OtherBattleCalls_SendAndReadTheirReplies()
	{
		TestWorld.Boot("Empty");
		GameObject connect = new GameObject("Connect");
		Action<Action<BaseConnect.onComplete>> call = start => { bool done = false; start(() => done = true); TestWorld.RunUntil(() => done, 300); };

		battleEnemyMethodConnect enemy = connect.AddComponent<battleEnemyMethodConnect>();
		enemy.m_data.brreqEi = 21;
		call(cb => enemy.connect(cb, false));
		battleMatchingMethodConnect matching = connect.AddComponent<battleMatchingMethodConnect>();
		matching.m_data.bmreqUt = 2;
		call(cb => matching.connect(cb, false));
		battleRankingMethodConnect ranking = connect.AddComponent<battleRankingMethodConnect>();
		ranking.m_data.brreqBr = 3;
		call(cb => ranking.connect(cb, false));
		battleRewardMethodConnect reward = connect.AddComponent<battleRewardMethodConnect>();
		call(cb => reward.connect(cb, false));
		battleUnitMethodConnect unit = connect.AddComponent<battleUnitMethodConnect>();
		call(cb => unit.connect(cb, false));

		Assert.Equal(new[] { "battle.battleEnemyMethod", "battle.battleMatchingMethod", "battle.battleRankingMethod", "battle.battleRewardMethod", "battle.battleUnitMethod" }, TestWorld.Methods().ToArray());
		Assert.Equal("21", TestWorld.Sent("battle.battleEnemyMethod", "brreqEi"));
		Assert.Equal("2", TestWorld.Sent("battle.battleMatchingMethod", "bmreqUt"));
		Assert.Equal("3", TestWorld.Sent("battle.battleRankingMethod", "brreqBr"));

		BattleEnemyResponse e = new BattleEnemyResponse();
		e.setData(enemy.resultData);
		Assert.Equal("ライバルA", e.beresEl[0].updUn);
		BattleMatchingResponse m2 = new BattleMatchingResponse();
		m2.setData(matching.resultData);
		Assert.Equal("ライバルA", m2.bmresUn[0]);
		BattleRankingResponse r2 = new BattleRankingResponse();
		r2.setData(ranking.resultData);
		Assert.Equal("ランカーA", r2.brresRl[0].updUn);
		Assert.Equal(100, r2.brresBrc);
		BattleRewardResponse w = new BattleRewardResponse();
		w.setData(reward.resultData);
		Assert.Equal("コイン", w.brresRrl[0, 0].idIn);
		Assert.Equal(300, w.brresRrc);
		BattleUnitResponse u = new BattleUnitResponse();
		u.setData(unit.resultData);
		Assert.Equal(4, u.buresOud.udId[0].idIi);
		Assert.Equal(3, u.buresBa);
	}
}
