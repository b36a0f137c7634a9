// Live — the song played in the Game scene, the tutorial game, timing calibration, notes judging and scoring, the result scene, the launcher's timing button, the guest rows.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class LiveTests
{
	static JsonData Shipped(string method)
	{
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", method + ".json")));
	}

	// Boots on the Game scene, sets what the Game scene would leave for Result (the play's
	// counts and the unit played), then loads Result.
	static void PlayedThenResult(string data, int perfect, int good, int bad, int miss, int score, int combo)
	{
		TestWorld.Boot("Empty", data);
		UnitData unit = new UnitData();
		unit.setData(Shipped("game.gameResultMethod")["grresUd"]);
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		gm.g_unitData = new UnitData[] { unit };
		gm.g_tutorialState = (int)GlobalManager.TUTORIAL_STATE.END;
		gm.g_resultTopData = new GlobalManager.ResultTopData {
			perfectNum = perfect, goodNum = good, badNum = bad, missNum = miss, nowScoreNum = score, maxCombo = combo, rankNum = 2,
			replayLine1 = new List<int>(), replayLine2 = new List<int>(), replayCombo = new List<int>(), replayCharm = new int[0] };
		Host.Scene("Result");
	}

	static string State(string path)
	{
		Animator[] a = Host.Find(path).GetComponents<Animator>();
		return a.Length > 0 ? a[0].CurrentStateName : null;
	}

	// The result is sent with the score and combo, the score page counts up to the play's
	// numbers (more than a byte holds), and skipping through the pages leaves for LiveStory.
	[Fact]
	public void Result_SendsScore_ShowsScorePage_SkipsToLiveStory()
	{
		PlayedThenResult(TestWorld.Data(), 300, 20, 5, 1, 123456, 280);

		Server.GameServer.Request sent = Host.Server.Requests.Find(r => r.Method == "game.gameResultMethod");
		JsonData p = JsonMapper.ToObject(sent.Params);
		Assert.Equal(123456, (int)p["grreqSi"]);
		Assert.Equal(280, (int)p["grreqCf"]);

		TestWorld.RunUntil(() => State("LiveClear/RankAnime_2") == "ResultRankEvalu_AN", 600);	// rank B (2)
		Assert.Equal("300", TestWorld.Text("ResultNumber/F_PerfectNumber"));
		Assert.Equal("123456", TestWorld.Text("ResultNumber/F_ScoreNumber"));
		Assert.Equal("20", TestWorld.Text("ResultNumber/F_GoodNumber"));
		Assert.Equal("280", TestWorld.Text("ResultNumber/F_MaxCombo"));
		Assert.Equal("24000", TestWorld.Text("ResultNumber/F_BestScoreNumber"));
		Assert.Equal("はじまりの歌", TestWorld.Text("m_resultRight/MusicTitle"));

		for (int i = 0; i < 4 && Application.loadedLevelName == "Result"; i++)
		{
			Host.Tap("m_skip");
			Host.Frames(40);
		}
		Assert.Equal("LiveStory", Application.loadedLevelName);
	}

	// The launcher's song 7 is played in the Game scene: the stage loads, the notes
	// of the reply fall in four lines, taps on the line score; the last note is let pass (MISS).
	// Result shows the play's counts and sends its score.
	[Fact]
	public void Game_PlaysSongFromLauncher_ToResult()
	{
		TestWorld.Boot("Select");
		Host.TypeText("m_baseObj/Music/InputField", "7");
		Host.Tap("StartButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Game" && !FadeInOut.Fading);
		Assert.Contains(Host.Server.Requests, r => r.Path.EndsWith("dance_ac/game_music_dance_007"));
		int taps = 0;
		for (int i = 0; i < 600 && Application.loadedLevelName == "Game"; i++)
		{
			for (int k = 0; k < 8; k++)
			{
				GameObject note = Host.Find("m_tapNotesObj[" + k + "]");
				if (taps < 7 && note != null && note.activeSelf && note.transform.localPosition.y <= -1.9f)
				{
					float x = note.transform.localPosition.x;
					Host.Tap("m_tapNotes[" + (x < -1.5f ? 0 : x < 0f ? 1 : x < 1.5f ? 2 : 3) + "]");
					taps++;
					Assert.NotEqual("0", TestWorld.Text("m_scoreNum"));
				}
			}
			Host.Frames(1);
		}
		TestWorld.RunUntil(() => TestWorld.Text("ResultNumber/F_MissNumber") == "1", 600);
		Assert.Equal("7", TestWorld.Text("ResultNumber/F_PerfectNumber"));
		Assert.Equal("7", TestWorld.Text("ResultNumber/F_MaxCombo"));
		// 7 x (1250 base + 416 charm) + the combo bonus ceil(0.4 + (combo - 1) x 0.8), 24 in all.
		Assert.Equal("11686", TestWorld.Text("ResultNumber/F_ScoreNumber"));
		Assert.Equal("11686", TestWorld.Sent("game.gameResultMethod", "grreqSi"));
		Assert.Equal("7", TestWorld.Sent("game.gameResultMethod", "grreqCf"));
	}

	// GameScene: a replay from the profile (game level 6) asks game.gameReplayMethod for the viewed
	// user's play and plays its song.
	[Fact]
	public void Game_Replay_AsksReplayOfViewedUser()
	{
		TestWorld.Boot("Empty");
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		gm.gameLevel = 6;
		gm.g_ReplayType = 1;
		gm.g_profileViewUserId = 55;
		Host.Scene("Game");
		Assert.Equal("55", TestWorld.Sent("game.gameReplayMethod", "grreqRui"));
		Assert.Equal("1", TestWorld.Sent("game.gameReplayMethod", "grreqRs"));
		Assert.DoesNotContain("game.gameMethod", TestWorld.Methods());
		TestWorld.RunUntil(() => Host.Find("m_tapNotesObj[0]") != null && Host.Find("m_tapNotesObj[0]").activeSelf, 300);
	}

	// NotesScript2: a touch judges the lane's next note by how far it has travelled (2 s to the
	// line): before 88% nothing, then BAD, from 93% GOOD, 95-106% PERFECT, to 110% GOOD; a note
	// left alone goes on as passed.
	[Fact]
	public void Notes2_JudgementByTravel()
	{
		TestWorld.Boot("Empty");
		NotesScript2 notes = (NotesScript2)Placeholders.Place(GameObject.Find("Notes"), typeof(NotesScript2));
		notes.init(1);
		notes.SetNotesData(new int[,] { { 1, 3000, 0, 0 }, { 1, 4000, 0, 0 }, { 1, 5000, 0, 0 }, { 1, 6000, 0, 0 }, { 1, 7000, 0, 0 }, { 1, 3000, 0, 2 } });
		Dictionary<int, int> judged = new Dictionary<int, int>();
		foreach (int t in new[] { 2750, 2770, 3880, 5110, 6190 }) judged[t] = -9;
		for (int t = 0; t <= 7210; t += 10)
		{
			notes.NotesDraw(t);
			if (judged.ContainsKey(t)) judged[t] = notes.NotesCheck(0, t);
		}
		Assert.Equal(new[] { -1, 2, 1, 0, 1 }, new[] { judged[2750], judged[2770], judged[3880], judged[5110], judged[6190] });
		Assert.Equal(6, notes.GetPassedNum());
	}

	// BaseConnect on the result: a failed send offers a retry, which sends the result again.
	[Fact]
	public void Result_SendFails_RetryDialogSendsAgain()
	{
		PlayedThenResult(TestWorld.Data("game.gameResultMethod", "{\"state\":\"1\"}"), 10, 0, 0, 0, 1000, 10);
		Assert.Equal(ClientErrorText.GetErrorText(2), TestWorld.Text("Dialog_0011/F_DialogText"));
		Assert.True(TestWorld.Active("Dialog_0011/B_DialogRetry"));
		Assert.StartsWith("tapped", Host.Tap("Dialog_0011/B_DialogRetry"));
		Assert.Equal(2, TestWorld.Methods().FindAll(m => m == "game.gameResultMethod").Count);
	}

	// ResultCutin: a rival reward (rdRt 3) is shown with the rival cut-in only; the special-live
	// cut-in after it (sdSf 1, no reward of its own) must not show that reward again.
	[Fact]
	public void ResultCutin_SpecialLiveAfterRivalReward_ShowsNoRewardDialog()
	{
		string data = TestWorld.Data("game.gameResultMethod", TestWorld.Edit("game.gameResultMethod", r => {
			r["grresCf"] = 1;
			r["grresSd"] = System.Text.Json.Nodes.JsonNode.Parse("{\"sdSf\":1,\"sdStt\":\"S\",\"sdSr\":[{\"idIi\":9,\"idIt\":2,\"idIn\":\"SP\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":1,\"idImnu\":0,\"idIu\":1,\"idDp\":0}],\"sdRii\":0,\"sdSet\":\"2026/12/13 20:00:00\"}");
		}));
		PlayedThenResult(data, 10, 0, 0, 0, 1000, 10);
		TestWorld.RunUntil(() => TestWorld.Text("ResultNumber/F_PerfectNumber") == "10", 600);
		Host.Tap("m_skip");
		Host.Frames(40);
		Host.Tap("m_skip");
		Host.Frames(40);
		Host.Tap("Dialog_0413/W_Dialog/B_DialogOK");	// the bond level-up of the shipped reply
		TestWorld.RunUntil(() => State("ResultCutIn") == "ResultCutIn1_AN");
		Assert.Equal("鳳京 奏", TestWorld.Text("ResultCutIn/TargetName/F_IdolName"));
		Host.Frames(160);	// the first-time help for rival cut-ins opens after 5 s and holds the cut-in

		Host.Tap("ResultCutIn/B_OK");
		TestWorld.RunUntil(() => State("ResultCutIn") == "ResultCutIn2_2_AN");
		Host.Frames(90);
		Assert.NotEqual("DialogIn_AN", State("Dialog_0004"));
	}

	// SelectScene (its start is in LiveStoryTests): the timing button opens calibration
	// only, coming back to the launcher.
	[Fact]
	public void Launcher_TimingButton_OpensCalibrationBackToLauncher()
	{
		TestWorld.Boot("Select");
		Host.Tap("TimingButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "TutorialGame");
		Assert.Equal(TutorialGameScene.SceneType.TimingOnly, TutorialGameScene.g_sceneType);
		Assert.Equal(SceneDataList.SCENE_ID.Select, TutorialGameScene.g_backScene);
	}

	static T Place<T>(string path) where T : Component
	{
		// The one LiveStoryScene placed there, else one as the asset would hold it (placeholder lookup).
		return GameObject.Find(path).GetComponent<T>();
	}


	// The guest rows (one guest: picking another moves the pick, tapping the picked one
	// drops it) and the song's medal dialog from the reward reply.
	[Fact]
	public void LiveStory_GuestPick_AndSongMedals()
	{
		TestWorld.Boot("LiveStory");
		JsonData guests = Shipped("battle.battleEnemyMethod")["beresEl"];
		LiveStoryFriend[] rows = { Place<LiveStoryFriend>("UICamera/Anchor/FriendSelect/List/FriendSelect0"), Place<LiveStoryFriend>("UICamera/Anchor/FriendSelect/List/FriendSelect1") };
		Host.Frames(1);
		for (int i = 0; i < 2; i++)
		{
			UserLiveProfileData profile = new UserLiveProfileData();
			profile.setData(guests[i]);
			rows[i].Init(i, profile, LiveStoryFriend.GuestIconSortType.CUTE);
		}
		Assert.Equal("ライバルB", TestWorld.Text("FriendSelect1/F_UserName"));

		Host.Tap("List/FriendSelect0");
		Assert.True(TestWorld.Active("FriendSelect0/S_CheckMark"));
		Assert.Equal("0", TestWorld.Text("FriendSelect/F_FriendNumber"));
		Host.Tap("List/FriendSelect1");
		Assert.False(TestWorld.Active("FriendSelect0/S_CheckMark"));
		Assert.True(TestWorld.Active("FriendSelect1/S_CheckMark"));
		Host.Tap("List/FriendSelect1");
		Assert.False(TestWorld.Active("FriendSelect1/S_CheckMark"));
		Assert.Equal("1", TestWorld.Text("FriendSelect/F_FriendNumber"));

		LiveStoryMusicFee medals = Place<LiveStoryMusicFee>("UICamera/Anchor/Dialog/Dialog_0301");
		Host.Frames(1);
		LiveRewardResponse reward = new LiveRewardResponse();
		reward.setData(Shipped("live.liveRewardMethod"));
		medals.DrawDialog(1, "はじまりの歌", reward);
		Assert.Equal("はじまりの歌", TestWorld.Text("Dialog_0301/W_Dialog/F_MusicTitle"));
		Assert.Equal("25000", TestWorld.Text("Dialog_0301/W_Dialog/F_MyHiScore"));
		Assert.Equal("20000", TestWorld.Text("B_MedalScoreB/S_MyNum"));
		Assert.True(TestWorld.Active("B_MedalScoreB/S_Clear"));
		Assert.False(TestWorld.Active("B_MedalScoreA/S_Clear"));
		Assert.Equal("10", TestWorld.Text("B_MedalClearS/S_MyNum"));
	}

	// Loads TutorialGame as `type` (what QualityDialog or SelectScene set before loading it).
	static GameObject Tutorial(TutorialGameScene.SceneType type)
	{
		TestWorld.Boot("Empty");
		SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState = (int)GlobalManager.TUTORIAL_STATE.END;
		TutorialGameScene.SetSceneType(type, SceneDataList.SCENE_ID.Menu);
		Host.Scene("TutorialGame");
		return UnityEngine.Object.FindObjectOfType<TutorialGameScene>().gameObject;
	}

	static bool DialogOpen() { return State("m_timeSettingDialog") == "DialogIn_AN"; }

	// Runs a calibration, touching `late(n)` frames after the n-th target sound (n from 1), until
	// the result dialog opens.
	static void Measure(Func<int, int> late)
	{
		// The target sound (SE_111) ends each 2 s round, on the source that plays the beats.
		Dictionary<CriAtomSource, string> last = new Dictionary<CriAtomSource, string>();
		int targets = 0, tapIn = -1;
		for (int i = 0; i < 900 && !DialogOpen(); i++)
		{
			foreach (CriAtomSource s in Host.Find("SoundManager2").GetComponents<CriAtomSource>())
			{
				string was;
				if (last.TryGetValue(s, out was) && was != "SE_111" && s.cueName == "SE_111") tapIn = late(++targets);
				last[s] = s.cueName;
			}
			if (tapIn-- == 0) Host.Tap("m_touchCollider");
			Host.Frames(1);
		}
		Assert.True(DialogOpen());
	}

	// Timing calibration only. A first run without touches is measured again; then the
	// player touches 0.2 s after the beat in the light-and-sound rounds and 0.1 s after it in the
	// touch rounds: touch delay 0.1 s (6 frames) and sound delay 0.1 s, saved on OK, then back.
	[Fact]
	public void TimingCalibration_MeasureAgain_SavesTouchAndSoundDelayOnOk()
	{
		Tutorial(TutorialGameScene.SceneType.TimingOnly);
		Measure(n => -1);
		Host.Tap("m_timeSettingDialog/W_Dialog/B_DialogCancel");
		Assert.Equal("DialogOut_AN", State("m_timeSettingDialog"));

		Measure(n => n <= 4 ? 6 : 3);
		Host.Tap("m_timeSettingDialog/W_Dialog/B_DialogOK");
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		Assert.Equal(6, gm.g_timingNum);
		Assert.Equal(6, PlayerPrefs.GetInt("timingNum"));
		Assert.Equal(0.1f, gm.g_audioDelay, 2);
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("audioDelay"), 2);
		TestWorld.RunUntil(() => Application.loadedLevelName == "Menu");
	}

	// TimeSettingMesure: a measurement stopped (pause, then cancel) can be started again and runs
	// to its end.
	[Fact]
	public void TimingCalibration_StoppedThenStartedAgain_RunsToTheDialog()
	{
		GameObject root = Tutorial(TutorialGameScene.SceneType.TimingOnly);
		TimeSettingScene setting = root.GetComponent<TimeSettingScene>();
		TestWorld.RunUntil(() => setting.StartFlg, 100);
		Host.Frames(30);

		setting.TimeSettingStop();
		setting.TimeSettingStartEx();
		TestWorld.RunUntil(DialogOpen, 900);
	}

	// Plays `frames` frames of the tutorial game, tapping a lane when one of its notes reaches
	// the line, except the notes named in `skip` (Notes0..Notes7).
	static void Play(int frames, params string[] skip)
	{
		for (int i = 0; i < frames; i++)
		{
			for (int lane = 0; lane < 2; lane++)
			{
				GameObject hide = Host.Find(lane == 0 ? "m_leftAnchor/HideObject_Left" : "m_rightAnchor/HideObject_Right");
				for (int k = 0; hide != null && k < hide.transform.childCount; k++)
				{
					GameObject note = hide.transform.GetChild(k).gameObject;
					if (note.activeSelf && note.name.StartsWith("Notes") && note.transform.localPosition.y <= 0f && Array.IndexOf(skip, note.name) < 0)
						Host.Tap(lane == 0 ? "m_tapNotesLeft" : "m_tapNotesRight");
				}
			}
			Host.Frames(1);
		}
	}

	// Practice from the options (tutorial game alone): after the question, the taps fall
	// in two lanes; hitting all eight on the line scores them with the combo bonus, and a full
	// combo moves on to the next step's guide.
	[Fact]
	public void TutorialGame_Practice_FullComboScoresAndMovesOn()
	{
		Tutorial(TutorialGameScene.SceneType.GameOnly);
		Assert.Equal(DialogTextData.TextData[78], TestWorld.Text("m_dialog0003/W_Dialog/F_DialogText"));
		Host.Tap("m_dialog0003/W_Dialog/B_DialogOK");
		Play(600);
		NotesScript notes = UnityEngine.Object.FindObjectOfType<NotesScript>();
		Assert.Equal(8, notes.GetComboNum());
		// 8 x (1250 base + 625 charm) + the combo bonus ceil(0.3 + (combo - 1) x 0.6), 23 in all.
		Assert.Equal("15023", notes.GetComponent<ScoreScript>().m_scoreNum.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("DialogIn_AN", State("m_dialog0902"));
		Assert.Equal("TutorialGuide_02_01", Host.Find("m_dialog0902/W_Dialog/I_Image").GetComponent<SpriteRenderer>().sprite.name);
	}

	// TutorialGameScene: a round without a full combo asks to play it again; yes replays it.
	[Fact]
	public void TutorialGame_MissedNote_AsksToReplay_ReplaysTheRound()
	{
		Tutorial(TutorialGameScene.SceneType.GameOnly);
		Host.Tap("m_dialog0003/W_Dialog/B_DialogOK");
		Play(600, "Notes3");
		Assert.Equal(DialogTextData.TextData[79], TestWorld.Text("m_dialog0003/W_Dialog/F_DialogText"));
		Assert.Equal("DialogIn_AN", State("m_dialog0003"));
		Host.Tap("m_dialog0003/W_Dialog/B_DialogOK");
		Play(600);
		Assert.Equal(8, UnityEngine.Object.FindObjectOfType<NotesScript>().GetComboNum());
		Assert.Equal("DialogIn_AN", State("m_dialog0902"));
	}

	// Plays a tutorial round with held touches: when note n reaches the line its lane (n % 2) is pressed, then held
	// 1.5 s and lifted (slide null), or slid by slide[n % 4] and lifted.
	static void PlayHeld(int notes, Vector2[] slide = null)
	{
		for (int n = 0, i = 0; n < notes && i < 900; i++)
		{
			GameObject note = Host.Find((n % 2 == 0 ? "HideObject_Left/Notes" : "HideObject_Right/Notes") + n);
			if (note != null && note.activeSelf && note.transform.localPosition.y <= 0f)
			{
				Host.Press(n % 2 == 0 ? "m_tapNotesLeft" : "m_tapNotesRight");
				if (slide == null) Host.Frames(44);
				else Host.Slide(slide[n % 4].x, slide[n % 4].y);
				Host.Release();
				n++;
			}
			Host.Frames(1);
		}
	}

	// Rounds 2 and 3: the hold notes pressed on the line and lifted at their end, then the slide notes flicked
	// left, right, up and down on the line, are full combos that move on to the next guides.
	[Fact]
	public void TutorialGame_HoldAndSlideRounds_FullCombo()
	{
		Tutorial(TutorialGameScene.SceneType.GameOnly);
		Host.Tap("m_dialog0003/W_Dialog/B_DialogOK");
		Play(600);
		NotesScript notes = UnityEngine.Object.FindObjectOfType<NotesScript>();
		string[] guides = { "TutorialGuide_03_01", "TutorialGuide_04_01" };
		for (int round = 0; round < 2; round++)
		{
			Host.Tap("m_dialog0902/W_Dialog/B_DialogClose");
			if (round == 0) PlayHeld(4);
			else PlayHeld(8, new[] { new Vector2(-20, 0), new Vector2(20, 0), new Vector2(0, 20), new Vector2(0, -20) });
			Assert.Equal(8, notes.GetComboNum());
			TestWorld.RunUntil(() => State("m_dialog0902") == "DialogIn_AN");
			Host.Frames(30);
			Assert.Equal(guides[round], Host.Find("m_dialog0902/W_Dialog/I_Image").GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	static NotesScript.NotesTimeList Press(int lane, int ms)
	{
		NotesScript.NotesTimeList list = new NotesScript.NotesTimeList();
		list.SetList(lane, ms, 1);
		return list;
	}

	// NotesScript: judgement windows 50/100/150 ms; PERFECT and GOOD keep the combo, BAD breaks
	// it; a press past 150 ms judges nothing and the note becomes a MISS once it has passed.
	[Fact]
	public void Notes_JudgementWindows_AndCombo()
	{
		NotesScript notes = Tutorial(TutorialGameScene.SceneType.GameOnly).GetComponent<NotesScript>();
		notes.TutorialInit();
		notes.SetTutorialData(1);	// taps at 3000 + i*1500 ms, lanes 0,1,0,1,...
		Assert.Equal(8, notes.GetMaxComboNum());

		notes.NotesCheck(Press(0, 3050));	// PERFECT
		notes.NotesCheck(Press(1, 4400));	// GOOD (100 early)
		Assert.Equal(2, notes.GetComboNum());
		notes.NotesCheck(Press(0, 6101));	// BAD
		Assert.Equal(0, notes.GetComboNum());
		notes.NotesCheck(Press(1, 7549));	// PERFECT (49 late)
		Assert.Equal(1, notes.GetComboNum());
		notes.NotesCheck(Press(0, 9151));	// 151 late: no judgement
		Assert.False(notes.NotesDraw(9150));
		Assert.Equal(1, notes.GetComboNum());
		notes.NotesDraw(9151);				// the 9000 note is past 150 ms: MISS
		Assert.Equal(0, notes.GetComboNum());
	}

	// ScoreScript: appeal points below the note count (0 charm points per note) still score the
	// combo bonus; the charm bonus follows the game level given to init.
	[Fact]
	public void Score_LowAppeal_AndGameLevel()
	{
		ScoreScript score = Tutorial(TutorialGameScene.SceneType.GameOnly).GetComponent<ScoreScript>();
		score.init(100, 0, 10000, 10000, 50, 10);	// 100 per note, 0 charm, bonus 1005
		score.AddScore(0, 0, 1, 0);					// 100 + ceil(10.05 / 1)
		Assert.Equal(111, score.GetNowScore());
		Assert.Equal("111", score.m_scoreNum.GetComponent<tk2dTextMesh>().text);

		score.init(100, 3, 10000, 10000, 5000, 10);
		score.AddCharmScore();						// 3000 x 4 at level 3
		Assert.Equal(12000, score.GetNowScore());
		Assert.Equal(5, score.GetScoreRank());		// past the last gauge line
	}
}
