// Issue 12: live — the result scene, timing calibration, notes judging and scoring.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class LiveTests
{
	// The shipped result reply with a test's changes, as a data folder.
	static string ResultData(Action<JsonData> edit)
	{
		JsonData reply = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData", "game.gameResultMethod.json")));
		edit(reply);
		return TestWorld.Data("game.gameResultMethod", reply.ToJson());
	}

	// Boots on the empty Game scene, sets what the Game scene would leave for Result (the play's
	// counts and the unit played), then loads Result.
	static void PlayedThenResult(string data, int perfect, int good, int bad, int miss, int score, int combo)
	{
		TestWorld.Boot("Game", data);
		JsonData reply = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "game.gameResultMethod.json")));
		UnitData unit = new UnitData();
		unit.setData(reply["grresUd"]);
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

	// Job 4: the result is sent with the judgement counts (more than a byte holds), the score page
	// counts up to the play's numbers, and skipping through the pages leaves for LiveStory.
	[Fact]
	public void Result_SendsCounts_ShowsScorePage_SkipsToLiveStory()
	{
		PlayedThenResult(TestWorld.Data(), 300, 20, 5, 1, 123456, 280);

		Server.GameServer.Request sent = Host.Server.Requests.Find(r => r.Method == "game.gameResultMethod");
		JsonData p = JsonMapper.ToObject(sent.Params);
		Assert.Equal("[300,20,5,1]", p["grreqEv"].ToJson());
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

	// ResultCutin: a rival reward (rdRt 3) is shown with the rival cut-in only; the special-live
	// cut-in after it (sdSf 1, no reward of its own) must not show that reward again.
	[Fact]
	public void ResultCutin_SpecialLiveAfterRivalReward_ShowsNoRewardDialog()
	{
		string data = ResultData(r => {
			r["grresCf"] = 1;
			r["grresSd"] = JsonMapper.ToObject("{\"sdSf\":1,\"sdStt\":\"S\",\"sdSr\":[{\"idIi\":9,\"idIt\":2,\"idIn\":\"SP\",\"idId\":\"\",\"idInu\":1,\"idIgu\":1,\"idIgf\":1,\"idImnu\":0,\"idIu\":1,\"idDp\":0}],\"sdRii\":0,\"sdSet\":\"2026/12/13 20:00:00\"}");
		});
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

	// Job 3: the debug launcher measures the sound latency, then starts the game with the song,
	// stage and difficulty typed in; its timing button opens calibration, back to the launcher.
	[Fact]
	public void Launcher_StartsGameWithChoice_OrCalibration()
	{
		TestWorld.Boot("Select");
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		Assert.Equal("1", TestWorld.Text("Music/InputField"));
		TestWorld.RunUntil(() => gm.criLatencyMilli > 0, 300);
		Host.TypeText("Music/InputField", "3");
		Host.TypeText("Stage/InputField", "2");
		Host.Find("Difficulty/Dropdown").GetComponent<UnityEngine.UI.Dropdown>().value = 2;
		Host.Tap("StartButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "Game");
		Assert.Equal(3, gm.g_selectData.musicId);
		Assert.Equal(2, gm.g_selectData.stageId);
		Assert.Equal(3, gm.gameLevel);

		Host.Scene("Select");
		Host.Tap("TimingButton");
		TestWorld.RunUntil(() => Application.loadedLevelName == "TutorialGame");
		Assert.Equal(TutorialGameScene.SceneType.TimingOnly, TutorialGameScene.g_sceneType);
		Assert.Equal(SceneDataList.SCENE_ID.Select, TutorialGameScene.g_backScene);
	}

	// Loads TutorialGame as `type` (what QualityDialog or SelectScene set before loading it).
	static GameObject Tutorial(TutorialGameScene.SceneType type)
	{
		TestWorld.Boot("Game");
		TutorialGameScene.SetSceneType(type, SceneDataList.SCENE_ID.Menu);
		Host.Scene("TutorialGame");
		return UnityEngine.Object.FindObjectOfType<TutorialGameScene>().gameObject;
	}

	static bool DialogOpen() { return State("m_timeSettingDialog") == "DialogIn_AN"; }

	// Job 2: timing calibration only. The player touches 0.1 s after each beat's target sound;
	// the touch delay found (6 frames) is saved on OK and the scene goes back.
	[Fact]
	public void TimingCalibration_MeasuresTouchDelay_SavesOnOk_GoesBack()
	{
		Tutorial(TutorialGameScene.SceneType.TimingOnly);
		// The target sound (SE_111) is played on the sound source that plays the beats (SE_161).
		Dictionary<CriAtomSource, string> last = new Dictionary<CriAtomSource, string>();
		int tapIn = -1;
		for (int i = 0; i < 900 && !DialogOpen(); i++)
		{
			foreach (CriAtomSource s in Host.Find("SoundManager2").GetComponents<CriAtomSource>())
			{
				string was;
				if (last.TryGetValue(s, out was) && was != "SE_111" && s.cueName == "SE_111") tapIn = 3;	// 0.1 s after it
				last[s] = s.cueName;
			}
			if (tapIn-- == 0) Host.Tap("m_touchCollider");
			Host.Frames(1);
		}
		Assert.True(DialogOpen());

		Host.Tap("m_timeSettingDialog/W_Dialog/B_DialogOK");
		Assert.Equal(6, SingletonMonoBehaviour<GlobalManager>.Instance.g_timingNum);
		Assert.Equal(6, PlayerPrefs.GetInt("timingNum"));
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
