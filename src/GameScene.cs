/*
 * Runs one play of the four-line rhythm game. Start wires each tap button to ButtonDown and
 * requests the song data from "Connect", using the replay request when gameLevel is 6.
 * GameMethodConnectEnd then sets up the notes, the score and the 3D stage, and passes GameStart to
 * the movie manager as its ready callback. After GameStart sets m_playFlg, Update advances a
 * millisecond clock and counts notes that pass unjudged as MISS. Taps and misses both go through
 * Evaluate; once every note is judged, MoveScene stores the tallies in the result data and fades
 * to "Result".
 */
using UnityEngine;

/// <summary>
/// ゲーム画面（"Scripts" に付く）。曲のデータを取得し、ステージの準備ができたら4ラインのノーツを流してタッチを判定し、
/// 最後にリザルトへ結果を渡す。
/// </summary>
public class GameScene : MonoBehaviour {

	// ライン（NotesScript2.LINE_TYPE）ごとのタッチ
	public GameObject[] m_tapNotes;

	private gameMethodConnect m_gameMethodConnect;
	/// <summary>
	/// Start sets only one of the two connectors, and GameMethodConnectEnd tells a replay from
	/// normal play by whether this one is non-null.
	/// </summary>
	private gameReplayMethodConnect m_gameReplayMethodConnect;
	/// <summary>
	/// Holds either a GameResponse or a GameReplayResponse assigned to it; the rest of the scene
	/// reads only GameResponse fields.
	/// </summary>
	private GameResponse m_gameResponse;

	private NotesScript2 m_notesScript2;
	private ScoreScript m_scoreScript;
	private GameMovieManager m_gameMovieManager;

	/// <summary>
	/// True only from GameStart until the frame in which every note has a judgement; Update and
	/// ButtonDown do nothing while it is false.
	/// </summary>
	private bool m_playFlg = false;
	private float m_startTime;
	/// <summary>
	/// Elapsed play time in whole milliseconds, refreshed once per Update; a tap is judged against
	/// the value from the latest frame.
	/// </summary>
	private int m_milliSec;
	private int m_notesNum;
	/// <summary>
	/// Number of notes judged so far, whether by tap or as MISS; play ends when it reaches
	/// m_notesNum.
	/// </summary>
	private int m_judgeNum = 0;
	private int m_comboNum = 0;
	private int m_maxCombo = 0;
	/// <summary>
	/// One tally per evaluation, indexed by the NOTES_EVALUATE value given to Evaluate, with MAX as
	/// the array size.
	/// </summary>
	private int[] m_evaluateNum = new int[(int)TutorialGameScene.NOTES_EVALUATE.MAX];

	void Start () {
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		m_notesScript2 = GetComponent<NotesScript2>();
		m_scoreScript = GetComponent<ScoreScript>();
		for (int i = 0; i < m_tapNotes.Length; i++) {
			// Copying i gives each handler its own line; a C# for-loop variable is shared by all
			// closures, so without the copy every handler would see the final value of i.
			int line = i;
			m_tapNotes[i].GetComponent<tk2dUIItem>().OnDown += () => {
				ButtonDown(line);
			};
		}

		// プロフィールからのリプレイ（gameLevel 6）はそのユーザーのプレイを取得する
		if (gm.gameLevel == 6) {
			// Both branches fill the same session fields and call back GameMethodConnectEnd; the
			// replay request also names the viewed user and the replay type.
			m_gameReplayMethodConnect = GameObject.Find("Connect").GetComponent<gameReplayMethodConnect>();
			m_gameReplayMethodConnect.m_data.creqUi = gm.UserId;
			m_gameReplayMethodConnect.m_data.creqSi = gm.SessionId;
			m_gameReplayMethodConnect.m_data.creqWi = gm.WorldId;
			m_gameReplayMethodConnect.m_data.grreqRui = gm.g_profileViewUserId;
			m_gameReplayMethodConnect.m_data.grreqRs = gm.g_ReplayType;
			m_gameReplayMethodConnect.connect(GameMethodConnectEnd, true);
		} else {
			m_gameMethodConnect = GameObject.Find("Connect").GetComponent<gameMethodConnect>();
			m_gameMethodConnect.m_data.creqUi = gm.UserId;
			m_gameMethodConnect.m_data.creqSi = gm.SessionId;
			m_gameMethodConnect.m_data.creqWi = gm.WorldId;
			m_gameMethodConnect.connect(GameMethodConnectEnd, true);
		}
	}

	void Update () {
		if (!m_playFlg) {
			return;
		}
		// For example, 2.5 s after GameStart this gives 2500.
		m_milliSec = (int)((Time.time - m_startTime) * 1000);
		m_notesScript2.NotesDraw(m_milliSec);
		// 判定せずに通過したノーツは MISS
		while (m_judgeNum < m_notesScript2.GetPassedNum()) {
			Evaluate((int)TutorialGameScene.NOTES_EVALUATE.MISS, 0);
		}
		// This also ends play on the first frame when the song has no notes; clearing m_playFlg
		// first keeps MoveScene from running again on later frames.
		if (m_judgeNum >= m_notesNum) {
			m_playFlg = false;
			MoveScene();
		}
	}

	/// <summary>
	/// 曲のデータ：ユニット、ノーツ、スコア、ステージを準備する
	/// </summary>
	private void GameMethodConnectEnd() {
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		if (m_gameReplayMethodConnect != null) {
			GameReplayResponse replay = new GameReplayResponse();
			replay.setData(m_gameReplayMethodConnect.resultData);
			m_gameResponse = replay;
		} else {
			m_gameResponse = new GameResponse();
			m_gameResponse.setData(m_gameMethodConnect.resultData);
		}
		// リザルトはプレイしたユニットを g_unitData[0] から読む
		gm.g_unitData = new UnitData[] { m_gameResponse.gresUd };

		GameMusicData music = m_gameResponse.gresGmd;
		// The note count is the first dimension of mdNp, the same array handed to NotesScript2, so
		// the end check in Update matches its rows.
		m_notesNum = music.mdNp.GetLength(0);
		m_notesScript2.init(m_gameResponse.gresCd.cdCa);
		m_notesScript2.SetNotesData(music.mdNp);
		// The score's final value and rank are read back in MoveScene through GetNowScore and
		// GetScoreRank.
		m_scoreScript.init(music.mdMns, music.mdMc, 10000, 10000, m_gameResponse.gresUd.udItap, 10);

		// Three characters are loaded from udId[0..2], and each slot feeds the matching profile
		// and coordinate argument of GameMovieManager.Initialize.
		CharacterProfile[] profile = new CharacterProfile[3];
		FashionCoordinate[] coordinate = new FashionCoordinate[3];
		for (int i = 0; i < profile.Length; i++) {
			Load3dCharAdapter adapter = new Load3dCharAdapter();
			adapter.LoadInit(m_gameResponse.gresUd.udId[i].idMd);
			profile[i] = adapter.getCharacterProfile();
			coordinate[i] = adapter.getFashionCoordinate();
		}
		CharmData charm = m_gameResponse.gresCd;
		CharacterStatus status = new CharacterStatus();
		status.Initialize(charm.cdCi, charm.cdCb, charm.cdCr, charm.cdCa);
		// 確認用の起動画面（SelectScene）からは選んだ曲とステージ、ほかは返信の曲
		GlobalManager.SelectData select = gm.g_selectData;
		if (!gm.TOOL_MODE) {
			select.musicId = music.mdMi;
			select.stageId = music.mdSi;
		}
		m_gameMovieManager = GameObject.Find("3DObject/GameMovieManager").GetComponent<GameMovieManager>();
		// GameStart is the ready callback, so play and the note clock begin only after the movie
		// manager has finished its setup.
		m_gameMovieManager.Initialize(GameObject.Find("3DObject/ObjectManager3D").GetComponent<ObjectManager3D>(), GameObject.Find("ResourceManager").GetComponent<ResourceManager>(),
			profile[0], profile[1], profile[2], coordinate[0], coordinate[1], coordinate[2], status,
			new GameEffectTimeData(select.friendTime1, select.friendTime2, select.charmTime), 0, select.stageId, select.musicId, gm.g_quality, music.mdSbi, GameStart);
	}

	/// <summary>
	/// ステージの準備ができたら開始
	/// </summary>
	private void GameStart() {
		FadeInOut.SceneChangeWaitFlagSetting(false);
		GlobalManager.Instance.setTk2dUIManagerUserMultiTap(true);
		m_gameMovieManager.PlayAnimation();
		// The start time is taken in the same call that starts the stage animation, so millisecond
		// 0 of the note clock lines up with it.
		m_startTime = Time.time;
		m_playFlg = true;
	}

	private void ButtonDown(int line) {
		if (m_playFlg) {
			// NotesCheck returns -1 when a tap judges no note, and such a tap changes no count,
			// combo or score.
			int evaluate = m_notesScript2.NotesCheck(line, m_milliSec);
			if (evaluate != -1) {
				Evaluate(evaluate, line);
			}
		}
	}

	/// <summary>
	/// PERFECT, GOOD はコンボを続け、BAD, MISS はコンボを切る
	/// </summary>
	private void Evaluate(int evaluate, int line) {
		m_judgeNum++;
		m_evaluateNum[evaluate]++;
		// This relies on PERFECT and GOOD coming before BAD and MISS in NOTES_EVALUATE; for
		// example, at combo 12 a BAD resets the combo to 0 while m_maxCombo stays 12.
		if (evaluate <= (int)TutorialGameScene.NOTES_EVALUATE.GOOD) {
			m_comboNum++;
			m_maxCombo = Mathf.Max(m_maxCombo, m_comboNum);
		} else {
			m_comboNum = 0;
		}
		// The score gets the combo after this note's update, so a combo-breaking note is scored
		// with combo 0.
		m_scoreScript.AddScore(evaluate, 0, m_comboNum, line);
	}

	/// <summary>
	/// 結果をリザルトに渡す
	/// </summary>
	private void MoveScene() {
		GlobalManager.ResultTopData data = new GlobalManager.ResultTopData();
		data.nowScoreNum = m_scoreScript.GetNowScore();
		data.maxCombo = m_maxCombo;
		data.perfectNum = m_evaluateNum[(int)TutorialGameScene.NOTES_EVALUATE.PERFECT];
		data.goodNum = m_evaluateNum[(int)TutorialGameScene.NOTES_EVALUATE.GOOD];
		data.badNum = m_evaluateNum[(int)TutorialGameScene.NOTES_EVALUATE.BAD];
		data.missNum = m_evaluateNum[(int)TutorialGameScene.NOTES_EVALUATE.MISS];
		// fullCombo carries the song's total note count.
		data.fullCombo = m_notesNum;
		data.rankNum = m_scoreScript.GetScoreRank();
		// The replay lists and charm data are left empty, so no replay is recorded from this play.
		data.replayLine1 = new System.Collections.Generic.List<int>();
		data.replayLine2 = new System.Collections.Generic.List<int>();
		data.replayCombo = new System.Collections.Generic.List<int>();
		data.replayCharm = new int[0];
		GlobalManager.Instance.g_resultTopData = data;

		// Sets the scene-change wait flag back to true, the counterpart of the false set in
		// GameStart, before a 0.5 s white fade to Result.
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Result", 0.5f, Color.white);
	}
}
