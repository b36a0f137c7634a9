/*
 * Runs the two-lane tutorial rhythm game. SetTutorialData builds a fixed chart whose note objects
 * are found in the scene, NotesCheck judges queued inputs against it, and NotesDraw moves notes
 * toward the judge line and turns late ones into MISS. Every judgement goes through Evaluate,
 * which updates the grade counts and combo and forwards to ScoreScript when one is attached;
 * TutorialInit fetches that ScoreScript, so it should run before SetTutorialData for scoring to be
 * set up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアルの2レーンのノーツ：譜面の設定、入力の判定、コンボ、ノーツの描画
/// </summary>
public class NotesScript : MonoBehaviour {

	/// <summary>
	/// 入力の記録（レーン、時間(ms)、種類 1:押す 2:離す 3～6:フリック 左,右,上,下）
	/// </summary>
	public class NotesTimeList {
		public struct TimeData {
			public int lane;
			public int milliSec;
			public int code;
		}
		public List<TimeData> m_list = new List<TimeData>();

		public void SetList(int lane, int milliSec, int code) {
			TimeData data;
			data.lane = lane;
			data.milliSec = milliSec;
			data.code = code;
			m_list.Add(data);
		}
	}

	// ノーツの種類（TutorialGameScene.NOTES_TYPE_EVALUATE と同じ）
	private enum NOTES_TYPE {
		TAP = 1,
		HOLD,
		SLIDE,
		DOUBLE
	};

	// 入力の種類
	private const int INPUT_DOWN = 1;
	private const int INPUT_UP = 2;

	// 判定の幅(ms)：PERFECT, GOOD, BAD
	private static readonly int[] JUDGE_RANGE = { 50, 100, 150 };
	// ノーツが判定ラインまで落ちる時間(ms)
	private const int FALL_TIME = 2000;
	// ノーツの出現位置(判定ラインからの高さ)
	private const float FALL_HEIGHT = 4.0f;
	private const int LANE_MAX = 2;

	private class NoteData {
		public int type;
		public int lane;
		public int time;
		public int endTime;		// ホールドの終わり
		public int code;		// スライドの方向(3～6)
		public bool judged;		// 押した判定済み
		public bool holding;	// ホールド中
		public bool end;		// 判定終了
		public GameObject obj;
	}

	public GameObject m_leftAnchor;
	public GameObject m_rightAnchor;

	private List<NoteData> m_notes = new List<NoteData>();
	private int m_comboNum;
	private int m_maxComboNum;
	private int[] m_evaluateNum = new int[(int)TutorialGameScene.NOTES_EVALUATE.MAX];
	private ScoreScript m_scoreScript;

	/// <summary>
	/// 初期化
	/// </summary>
	public void TutorialInit() {
		ClearNotes();
		m_comboNum = 0;
		m_maxComboNum = 0;
		m_scoreScript = GetComponent<ScoreScript>();
	}

	/// <summary>
	/// 何回目の練習かで譜面を設定する（1:タップ 2:ホールド 3:スライド 4:同時押し）
	/// </summary>
	public void SetTutorialData(int state) {
		ClearNotes();
		m_comboNum = 0;
		for (int i = 0; i < m_evaluateNum.Length; i++) {
			m_evaluateNum[i] = 0;
		}
		// Eight slots 1500 ms apart, from 3000 to 13500 ms.
		for (int i = 0; i < 8; i++) {
			int time = 3000 + i * 1500;
			int lane = i % 2;
			switch (state) {
			case 2:
				if (i % 2 == 0) {
					// Holds use the even slots only, alternating lanes via (i/2)%2 and lasting
					// 1500 ms; e.g. i=2 gives lane 1 from 6000 to 7500 ms.
					AddNote((int)NOTES_TYPE.HOLD, (i / 2) % 2, 3000 + i * 1500, 3000 + i * 1500 + 1500, 0);
				}
				break;
			case 3:
				AddNote((int)NOTES_TYPE.SLIDE, lane, time, 0, 3 + (i % 4));
				break;
			case 4:
				if (i % 2 == 0) {
					AddNote((int)NOTES_TYPE.DOUBLE, 0, time, 0, 0);
					AddNote((int)NOTES_TYPE.DOUBLE, 1, time, 0, 0);
				}
				break;
			default:
				AddNote((int)NOTES_TYPE.TAP, lane, time, 0, 0);
				break;
			}
		}
		// ホールドは押すと離すの2回判定
		m_maxComboNum = 0;
		foreach (NoteData note in m_notes) {
			// E.g. the hold chart has four holds, so the max combo is 8.
			m_maxComboNum += (note.type == (int)NOTES_TYPE.HOLD) ? 2 : 1;
		}
		if (m_scoreScript != null) {
			m_scoreScript.init(m_maxComboNum, 0, 10000, 10000, 5000, 10);
		}
	}

	private void AddNote(int type, int lane, int time, int endTime, int code) {
		NoteData note = new NoteData();
		note.type = type;
		note.lane = lane;
		note.time = time;
		note.endTime = endTime;
		note.code = code;
		// The child name uses the note's list index across both lanes, so in the double chart
		// Notes0 is under the left lane and Notes1 under the right.
		note.obj = GetLaneObj(lane).transform.FindChild((lane == 0 ? "HideObject_Left" : "HideObject_Right") + "/Notes" + m_notes.Count).gameObject;
		note.obj.SetActive(false);
		m_notes.Add(note);
	}

	private void ClearNotes() {
		foreach (NoteData note in m_notes) {
			if (note.obj != null) {
				note.obj.SetActive(false);
			}
		}
		m_notes.Clear();
	}

	private GameObject GetLaneObj(int lane) {
		return (lane == 0) ? m_leftAnchor : m_rightAnchor;
	}

	/// <summary>
	/// 入力を判定する（判定した入力はリストから消す）
	/// </summary>
	public void NotesCheck(NotesTimeList list) {
		foreach (NotesTimeList.TimeData input in list.m_list) {
			if (input.code == INPUT_UP) {
				CheckRelease(input);
			} else {
				CheckPress(input);
			}
		}
		// Cleared after judging, so an input that matched no note is dropped, not retried.
		list.m_list.Clear();
	}

	private void CheckPress(NotesTimeList.TimeData input) {
		// Takes the first unjudged note on the lane within 150 ms; notes are added in time order,
		// so this is the earliest one.
		foreach (NoteData note in m_notes) {
			if (note.judged || note.lane != input.lane) {
				continue;
			}
			int diff = Mathf.Abs(input.milliSec - note.time);
			if (diff > JUDGE_RANGE[JUDGE_RANGE.Length - 1]) {
				continue;
			}
			// スライドは方向、他は押した時
			if (note.type == (int)NOTES_TYPE.SLIDE) {
				if (input.code != note.code) {
					continue;
				}
			} else if (input.code != INPUT_DOWN) {
				continue;
			}
			note.judged = true;
			// A hold stays visible and waits for CheckRelease; its press is the first of its two
			// combo steps.
			if (note.type == (int)NOTES_TYPE.HOLD) {
				note.holding = true;
			} else {
				note.end = true;
				note.obj.SetActive(false);
			}
			Evaluate(GetEvaluate(diff), note);
			return;
		}
	}

	private void CheckRelease(NotesTimeList.TimeData input) {
		foreach (NoteData note in m_notes) {
			if (!note.holding || note.end || note.lane != input.lane) {
				continue;
			}
			note.holding = false;
			note.end = true;
			note.obj.SetActive(false);
			int diff = Mathf.Abs(input.milliSec - note.endTime);
			// Unlike presses, a release more than 150 ms off still ends the hold, as MISS; e.g.
			// releasing at 7700 for an end of 7500 gives diff 200.
			Evaluate(diff > JUDGE_RANGE[JUDGE_RANGE.Length - 1] ? (int)TutorialGameScene.NOTES_EVALUATE.MISS : GetEvaluate(diff), note);
			return;
		}
	}

	private int GetEvaluate(int diff) {
		for (int i = 0; i < JUDGE_RANGE.Length; i++) {
			// E.g. diff 80 fails 50 but passes 100, giving 1 (GOOD); these indexes are used as
			// NOTES_EVALUATE values, so that enum must start with PERFECT, GOOD, BAD.
			if (diff <= JUDGE_RANGE[i]) {
				return i;
			}
		}
		return (int)TutorialGameScene.NOTES_EVALUATE.MISS;
	}

	/// <summary>
	/// PERFECT, GOOD はコンボを続け、BAD, MISS はコンボを切る
	/// </summary>
	private void Evaluate(int evaluate, NoteData note) {
		m_evaluateNum[evaluate]++;
		if (evaluate <= (int)TutorialGameScene.NOTES_EVALUATE.GOOD) {
			m_comboNum++;
		} else {
			m_comboNum = 0;
		}
		if (m_scoreScript != null) {
			m_scoreScript.AddScore(evaluate, GetScoreNotesType(note), m_comboNum, note.lane);
		}
	}

	// ScoreScript の係数の行（ノーツ, フリックノーツ, 同時タッチ, リリースロングノーツ）
	private int GetScoreNotesType(NoteData note) {
		if (note.type == (int)NOTES_TYPE.SLIDE) {
			return 1;
		}
		if (note.type == (int)NOTES_TYPE.DOUBLE) {
			return 2;
		}
		// Callers set end before Evaluate on a hold's release, so that call uses row 3; a hold
		// missed outright already has end set, so both of its MISS calls use row 3.
		if (note.type == (int)NOTES_TYPE.HOLD && note.end) {
			return 3;
		}
		return 0;
	}

	/// <summary>
	/// ノーツを描画し、見逃したノーツをMISSにする。全ノーツの判定が終わったらtrue
	/// </summary>
	public bool NotesDraw(int milliSec) {
		bool endFlg = true;
		int missTime = JUDGE_RANGE[JUDGE_RANGE.Length - 1];
		foreach (NoteData note in m_notes) {
			if (note.end) {
				continue;
			}
			endFlg = false;
			// A note not pressed 150 ms past its time is missed; a hold gets two MISSes so the
			// count still matches m_maxComboNum.
			if (!note.judged && milliSec > note.time + missTime) {
				// 押さなかった（ホールドは終わりも判定しない）
				note.judged = true;
				note.end = true;
				note.obj.SetActive(false);
				Evaluate((int)TutorialGameScene.NOTES_EVALUATE.MISS, note);
				if (note.type == (int)NOTES_TYPE.HOLD) {
					Evaluate((int)TutorialGameScene.NOTES_EVALUATE.MISS, note);
				}
				continue;
			}
			if (note.holding && milliSec > note.endTime + missTime) {
				// 離さなかった
				note.holding = false;
				note.end = true;
				note.obj.SetActive(false);
				Evaluate((int)TutorialGameScene.NOTES_EVALUATE.MISS, note);
				continue;
			}
			// E.g. at 2000 ms a note due at 3000 sits at height 4 * 0.5 = 2; once late it stays at
			// 0 until judged.
			if (milliSec >= note.time - FALL_TIME) {
				note.obj.SetActive(true);
				float rest = Mathf.Max(0, note.time - milliSec) / (float)FALL_TIME;
				note.obj.transform.localPosition = new Vector3(0f, FALL_HEIGHT * rest, 0f);
			}
		}
		return endFlg;
	}

	public int GetComboNum() {
		return m_comboNum;
	}

	public int GetMaxComboNum() {
		return m_maxComboNum;
	}
}
