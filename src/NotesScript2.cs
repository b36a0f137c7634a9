/*
 * Scrolls rhythm-game tap notes down four lanes and judges touches against their timing. init sets
 * lane end points, a built-in chart and a sprite pool, and SetNotesData can then replace the
 * chart. Each frame NotesDraw moves notes from m_startPos to their lane's end point. It also
 * retires notes whose window has closed. NotesCheck judges the first unresolved note of a touched
 * lane, and GetPassedNum totals resolved notes.
 */
using UnityEngine;

public class NotesScript2 : MonoBehaviour {
	//=============================================
	// 定数
	//=============================================
	// 整数で扱うもの
	private enum NOTES_DATA {
		NOTES_TYPE			= 0,
		NOTES_TIME			= 1,
		NOTES_HOLD_END		= 2,
		NOTES_LINE_TYPE		= 3,
	};
	public enum LINE_TYPE {
		LINE1	= 0,
		LINE2	= 1,
		LINE3	= 2,
		LINE4	= 3,
		MAX,
	};

	//=============================================
	// 制御状態
	//=============================================
	// 種別管理
	private enum NOTES_TYPE {
		TAP			= 1,
		HOLD		= 2,
		SLIDE_RIGHT	= 3,
		SLIDE_DOWN	= 4,
		SLIDE_LEFT	= 5,
		SLIDE_UP	= 6,
		DOUBLE		= 7,
	};

	public GameObject[] m_tapNotesObj;
	/// <summary>
	/// Next slot of the tap object pool to hand out; it wraps to 0 after the last slot.
	/// </summary>
	private int m_tapUseIndex;

	private Vector3 m_startPos;
	private Vector3[] m_endPos;
	/// <summary>
	/// Per-lane state: chart rows, index of the first note not yet judged or passed, and the pool
	/// slot given to each spawned note in chart order.
	/// </summary>
	private struct NotesData {
		public int[,] notesData;
		public int nowNotesIndex;
		public System.Collections.Generic.List<int> notesNowObjIndex;
	}
	private NotesData[] m_notesData;
	private int m_deleteMilliSec;
	// 開始時間
	private int m_startMilliSec = (int)2000;
	/// <summary>
	/// Progress percentages of m_startMilliSec: [0]=110 is the late limit and removal point,
	/// [1]..[2]=106..95 PERFECT, [3]=93 GOOD lower bound, [4]=88 BAD lower bound.
	/// </summary>
	private int[] m_notesTimingPer = {110, 106, 95, 93, 88};
	private int m_notesMovePer = 150;

	public void init(int attType) {
		m_startPos	= new Vector3(0f ,2f, 0f);
		m_endPos	= new Vector3[(int)LINE_TYPE.MAX];
		m_endPos[(int)LINE_TYPE.LINE1]	= new Vector3(-2f, -2f, 0f);
		m_endPos[(int)LINE_TYPE.LINE2]	= new Vector3(-1f, -2f, 0f);
		m_endPos[(int)LINE_TYPE.LINE3]	= new Vector3( 1f, -2f, 0f);
		m_endPos[(int)LINE_TYPE.LINE4]	= new Vector3( 2f, -2f, 0f);

		m_notesData = new NotesData[(int)LINE_TYPE.MAX];
		// Time a note stays after its hit time: 2000 * 1.10 - 2000 = 200 ms.
		m_deleteMilliSec = ((int)(m_startMilliSec * (m_notesTimingPer[0] / 100f)) - m_startMilliSec);

		for (int i = 0; i < (int)LINE_TYPE.MAX; i++) {
			m_notesData[i].nowNotesIndex = 0;
			m_notesData[i].notesData = null;
			m_notesData[i].notesNowObjIndex = new System.Collections.Generic.List<int>();
		}
		// Rows are {type, hit time ms, hold end ms}; the lane is given by the array they sit in.
		m_notesData[(int)LINE_TYPE.LINE1].notesData = new int[,] {
			{(int)NOTES_TYPE.TAP, 5272, 0},{(int)NOTES_TYPE.TAP, 15810, 21040}, {(int)NOTES_TYPE.TAP, 23672, 0},
			{(int)NOTES_TYPE.TAP, 26628, 0},{(int)NOTES_TYPE.TAP, 73850, 0},
			{(int)NOTES_TYPE.TAP, 78710, 0},{(int)NOTES_TYPE.TAP, 98731, 0},
			{(int)NOTES_TYPE.TAP,100059, 0},
		};

		m_notesData[(int)LINE_TYPE.LINE2].notesData = new int[,] {
			{(int)NOTES_TYPE.TAP, 7930, 0},
			{(int)NOTES_TYPE.TAP,27903, 0},
			{(int)NOTES_TYPE.TAP,31840, 0},
			{(int)NOTES_TYPE.TAP,34448, 0},
			{(int)NOTES_TYPE.TAP,81351, 0},
			{(int)NOTES_TYPE.TAP,83940, 0},
		};

		m_notesData[(int)LINE_TYPE.LINE3].notesData = new int[,] {
			{(int)NOTES_TYPE.TAP,10194, 0},
			{(int)NOTES_TYPE.TAP,37061, 0},
			{(int)NOTES_TYPE.TAP,38396, 0},
			{(int)NOTES_TYPE.TAP,42330, 0},
			{(int)NOTES_TYPE.TAP,86630, 0},
			{(int)NOTES_TYPE.TAP,89244, 92185},
			{(int)NOTES_TYPE.TAP,102350, 0},
			{(int)NOTES_TYPE.TAP,104790, 0},
		};

		m_notesData[(int)LINE_TYPE.LINE4].notesData = new int[,] {
			{(int)NOTES_TYPE.TAP,13475, 0},
			{(int)NOTES_TYPE.TAP,44940, 0},
			{(int)NOTES_TYPE.TAP,51006, 0},
			{(int)NOTES_TYPE.TAP,70599, 0},
			{(int)NOTES_TYPE.TAP,94828, 0},
			{(int)NOTES_TYPE.TAP,97450, 0},
			{(int)NOTES_TYPE.TAP,105500, 108690},
		};

		for( int i = 0; i < m_tapNotesObj.Length; i++) {
			// attType is zero-padded to three digits, so 7 gives "Nomal_007_N"; every pooled
			// object gets the sprite and starts hidden.
			GlobalManager.Instance.setTk2dSprite(m_tapNotesObj[i].transform.GetComponent<tk2dSprite>(),"Nomal_" + attType.ToString("D3") + "_N", string.Empty);
			m_tapNotesObj[i].SetActive(false);
		}
	}
	/// <summary>
	/// 曲のノーツデータ（1行が NOTES_DATA の並び：種類, 時間, ホールド終わり, ライン）をラインごとに入れる。init の後に呼ぶ。
	/// </summary>
	public void SetNotesData(int[,] notesData) {
		// Rows are grouped by their lane column in input order; rows whose lane is outside 0..3
		// are dropped.
		for( int i = 0; i < (int)LINE_TYPE.MAX; i++) {
			System.Collections.Generic.List<int> rows = new System.Collections.Generic.List<int>();
			for( int j = 0; j < notesData.GetLength(0); j++) {
				if( notesData[j, (int)NOTES_DATA.NOTES_LINE_TYPE] == i) {
					rows.Add(j);
				}
			}
			// Only the first three columns are kept, matching init's layout without the lane.
			m_notesData[i].notesData = new int[rows.Count, (int)NOTES_DATA.NOTES_LINE_TYPE];
			for( int j = 0; j < rows.Count; j++) {
				for( int k = 0; k < (int)NOTES_DATA.NOTES_LINE_TYPE; k++) {
					m_notesData[i].notesData[j, k] = notesData[rows[j], k];
				}
			}
		}
	}
	/// <summary>
	/// ラインのタッチを、まだ送られていない一番前のノーツの進み具合（m_notesTimingPer の%）で判定する：
	/// 95～106% PERFECT、93～110% GOOD、88～93% BAD。判定したノーツは消して次に送る。判定なしは -1。
	/// </summary>
	public int NotesCheck(int line, int nowTime) {
		// Only the front unresolved note of the lane is judged; a late touch cannot reach later
		// notes.
		int j = m_notesData[line].nowNotesIndex;
		if( j >= m_notesData[line].notesData.GetLength(0)) {
			return -1;
		}
		// Progress is 0% when the note appears and 100% at its hit time; a note at 5272 touched at
		// 5200 gives (5200 - 3272) * 100 / 2000 = 96.4, so PERFECT.
		float per = (nowTime - (m_notesData[line].notesData[j, (int)NOTES_DATA.NOTES_TIME] - m_startMilliSec)) * 100f / m_startMilliSec;
		int evaluate = -1;
		if( per >= m_notesTimingPer[2] && per <= m_notesTimingPer[1]) {
			evaluate = (int)TutorialGameScene.NOTES_EVALUATE.PERFECT;
		} else if( per >= m_notesTimingPer[3] && per <= m_notesTimingPer[0]) {
			evaluate = (int)TutorialGameScene.NOTES_EVALUATE.GOOD;
		} else if( per >= m_notesTimingPer[4] && per <= m_notesTimingPer[0]) {
			evaluate = (int)TutorialGameScene.NOTES_EVALUATE.BAD;
		}
		if( evaluate != -1) {
			// The object is hidden only if the note has already been spawned by NotesDraw.
			if( m_notesData[line].notesNowObjIndex.Count > j) {
				m_tapNotesObj[m_notesData[line].notesNowObjIndex[j]].SetActive(false);
			}
			// A miss (-1) leaves the index where it is, so the same note can still be judged on a
			// later touch.
			m_notesData[line].nowNotesIndex = j + 1;
		}
		return evaluate;
	}
	/// <summary>
	/// 判定したか通過したノーツの数（全ラインの合計）
	/// </summary>
	public int GetPassedNum() {
		int num = 0;
		for( int i = 0; i < (int)LINE_TYPE.MAX; i++) {
			// nowNotesIndex counts both judged notes and notes that expired in NotesDraw.
			num += m_notesData[i].nowNotesIndex;
		}
		return num;
	}
	public void NotesDraw(int nowTime) {
		for( int i = 0; i < (int)LINE_TYPE.MAX; i++) {
			if( m_notesData[i].notesData != null) {
				for( int j = 0; j < m_notesData[i].notesData.GetLength(0); j++) {
					// 描画
					if( nowTime >= m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TIME] - m_startMilliSec && 
						nowTime <= m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TIME] + m_deleteMilliSec) {
						float movePer = 0f;
						int backMs = nowTime - (m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TIME] - m_startMilliSec);
						// movePer runs 0 to 1 at the hit time and reaches 1.1 at removal, so the
						// note overshoots its end point by a tenth of the path.
						movePer = ((float)backMs / (float)m_startMilliSec);
						if( m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.TAP &&
							m_notesData[i].notesNowObjIndex.Count <= j) {
							int useObjIndex = -1;
							useObjIndex = m_tapUseIndex;
							// サイズアウト防止処理
							if( m_tapUseIndex < m_tapNotesObj.Length - 1) {
								m_tapUseIndex++;
							} else {
								m_tapUseIndex = 0;
							}
							m_notesData[i].notesNowObjIndex.Add(useObjIndex);
							m_tapNotesObj[m_notesData[i].notesNowObjIndex[j]].SetActive(true);
							m_tapNotesObj[m_notesData[i].notesNowObjIndex[j]].transform.localPosition = m_startPos;
						}
						if( m_notesData[i].notesNowObjIndex[j] != -1) {
							// Linear path: for LINE1 at movePer 0.5, (0,2) - ((0,2) - (-2,-2)) *
							// 0.5 = (-1,0).
							Vector3 pos = m_startPos - (m_startPos - m_endPos[i]) * movePer;
							m_tapNotesObj[m_notesData[i].notesNowObjIndex[j]].transform.localPosition = pos;
						}
					}
				}
			}
		}
		// 通過したノーツを次に送る
		for( int i = 0; i < (int)LINE_TYPE.MAX; i++) {
			if( m_notesData[i].notesData != null) {
				// Starts at the first unresolved note; the break below advances at most one note
				// per lane per call.
				for( int j = m_notesData[i].nowNotesIndex; j < m_notesData[i].notesData.GetLength(0); j++) {
					if( m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.TAP ||
						m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.SLIDE_RIGHT ||
						m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.SLIDE_DOWN ||
						m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.SLIDE_LEFT ||
						m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.SLIDE_UP ||
						m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.DOUBLE) {

						// Once the 200 ms removal point has passed, the note counts as passed
						// without a judgement and its tap object is hidden.
						if( nowTime >= m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TIME] + m_deleteMilliSec &&
							m_notesData[i].nowNotesIndex <= j) {
							if( m_notesData[i].notesData[j, (int)NOTES_DATA.NOTES_TYPE] == (int)NOTES_TYPE.TAP) {
								m_tapNotesObj[m_notesData[i].notesNowObjIndex[j]].SetActive(false);
							}
							m_notesData[i].nowNotesIndex = j + 1;
							break;
						}
					}
				}
			}
		}
	}
}
