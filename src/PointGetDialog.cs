/*
 * Shows a result dialog listing named point values, one row per entry, using one of two row
 * prefabs depending on whether a row shows one number or two. Start caches the title, text and OK
 * button and loads both prefabs, so it must run before Draw. Draw replaces any rows left from an
 * earlier call, stacks the new rows under W_Dialog and plays the open animation. The OK button
 * plays the close animation and calls the callback passed to Draw.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ポイント獲得ダイアログを制御するスクリプト
/// </summary>
public class PointGetDialog : MonoBehaviour {
	// ダイアログの表示要素
	private enum OBJ_TYPE {
		/// <summary>
		/// Values index m_obj, and MAX gives its length.
		/// </summary>
		F_Title,
		F_DialogText,
		B_DialogOK,
		MAX,
	}
	// 各要素のY座標の移動量
	private const float MOVE_Y = 0.4f;
	/// <summary>
	/// ダイアログのタイトル
	/// </summary>
	public enum TITLE_TYPE {
		/// <summary>
		/// The value indexes the title array in Draw, where index 0 maps to an empty sprite name.
		/// </summary>
		SUBDUE = 1,		// 撃破
	}
	/// <summary>コールバック用デリゲートクラス定義</summary>
	public delegate void onComplete();

	/// <summary>コールバック用デリゲートクラスのインスタンス</summary>
	private onComplete m_callback;

	// UI要素の管理
	private GameObject[] m_obj;
	// リスト要素のプレハブ
	private GameObject m_listSingle;
	private GameObject m_listDouble;
	private List<GameObject> m_list;
	
	// Use this for initialization
	void Start () {
		//*** UI要素の取得 ***
		m_obj = new GameObject[(int)OBJ_TYPE.MAX];
		m_obj[(int)OBJ_TYPE.F_Title] = transform.FindChild("W_Dialog/F_Title").gameObject;
		m_obj[(int)OBJ_TYPE.F_DialogText] = transform.FindChild("W_Dialog/F_DialogText").gameObject;
		m_obj[(int)OBJ_TYPE.B_DialogOK] = transform.FindChild("W_Dialog/B_DialogOK").gameObject;

		//*** イベントの登録 ***
		m_obj[(int)OBJ_TYPE.B_DialogOK].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick("ok");};

		//*** リソースのロード ***
		m_listSingle = (GameObject)Resources.Load("Prefabs/List/PR_Content");
		m_listDouble = (GameObject)Resources.Load("Prefabs/List/PR_ChangeContent");
		m_list = new List<GameObject>();
	}

	/// <summary>
	/// ポイント獲得ダイアログのセットアップ
	/// </summary>
	/// <param name="titleType">ダイアログのタイトルを示す区分</param>
	/// <param name="pointName">ポイント名の配列</param>
	/// <param name="pointA">ポイント獲得数の配列(A)</param>
	/// <param name="pointB">ポイント獲得数の配列(B)</param>
	/// <param name="pointLen">ポイント獲得数の配列の要素数</param>
	/// <param name="callback">閉じたときに呼び出すコールバック</param>
	public void Draw(int titleType, string[] pointName, int[] pointA, int[] pointB, int[] pointLen, onComplete callback = null) {
		// titleType must be 0 or 1 to stay inside this array.
		string[] title = { string.Empty, "Dialog_SupportFinish_F", };
		// 描画を設定する
		GlobalManager.Instance.setTk2dSprite(m_obj[(int)OBJ_TYPE.F_Title].GetComponent<tk2dSprite>(), title[titleType], string.Empty);
		// 各要素の初期表示位置
		Vector3 pos_y = new Vector3(0f, 0.06f + 0.2f * pointName.Length, 0f);
		// 表示のクリア
		if(m_list.Count != 0) {
			// Rows from the previous Draw are destroyed, so repeated calls do not pile up lists.
			for(int i = 0;i<m_list.Count;i++) {
				GameObject.Destroy(m_list[i]);
			}
			m_list.Clear();
		}
		// Rows start at y = 0.06 + 0.2n and step down by 0.4, so for n = 3 they sit at 0.66, 0.26
		// and -0.14, and the block stays centred on 0.26 for any n. pointA, pointB and pointLen
		// need at least n entries.
		for(int i = 0;i<pointName.Length;i++) {
			GameObject obj = null;
			// Each pointLen entry must be 1 or 2; any other value leaves obj null, and the
			// SetParent call below throws.
			if(pointLen[i] == 1) {
				obj = GameObject.Instantiate(m_listSingle) as GameObject;
				// 表示データ
				obj.transform.FindChild("F_SubName").GetComponent<TextMesh>().text = pointName[i];
				obj.transform.FindChild("F_Number").GetComponent<TextMesh>().text = "" + pointA[i];
			}else if(pointLen[i] == 2) {
				obj = GameObject.Instantiate(m_listDouble) as GameObject;
				// 表示データ
				obj.transform.FindChild("F_SubName").GetComponent<TextMesh>().text = pointName[i];
				obj.transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + pointA[i];
				obj.transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + pointB[i];
			}
			obj.transform.SetParent(transform.FindChild("W_Dialog"));
			obj.transform.localPosition = pos_y;
			m_list.Add(obj);
			pos_y.y -= MOVE_Y;
		}
		// ダイアログの表示アニメーション
		transform.GetComponent<Animator>().Play("DialogIn_AN");
		// 呼出元のコールバックを設定する
		m_callback = callback;
	}
	
	/// <summary>
	/// ボタンのタッチ処理
	/// </summary>
	/// <param name="name">ボタンの名称</param>
	private void ButtonClick(string name) {
		// The dialog closes even without a callback, and the callback stays assigned after it
		// runs.
		if(name == "ok"){
			//*** ポイント獲得ダイアログを閉じるアニメーションに切り替える ***
			transform.GetComponent<Animator>().Play("DialogOut_AN");
			// 呼出元のコールバック
			if(m_callback != null){
				m_callback();
			}
		}
	}
}
