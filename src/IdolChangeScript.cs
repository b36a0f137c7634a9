/*
 * Runs the idol-change screen. initData builds one list row per idol under the scroll content.
 * Sort asks the SortDialog for a sorted copy of the original array, and Draw fills the existing
 * rows by position. A row click sends a unit update for the chosen idol and the stored slot. Start
 * must run first, because it caches the child objects, prefabs, connector and sound manager that
 * the later calls use. The sort buttons act only once every row icon reports loaded. Both exit
 * paths, back and idol select, use MoveOut and hand the callback stored by initData to a
 * GlobalManager coroutine.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdolChangeScript : MonoBehaviour {

	private onComplete m_callback; // コールバック   

	/// <summary>
	/// Unsorted array from initData. Every Sort starts again from it, so repeated sorts do not
	/// build on each other.
	/// </summary>
	private IdolData[] m_baseIdolData;

	private idolUnitUpdateMethodConnect m_idolUnitUpdateMethodConnect;

	/// <summary>
	/// Sorted view of m_baseIdolData. Entry i is what row m_listObj[i] shows and what a click on
	/// that row selects.
	/// </summary>
	private List<IdolData> m_idolDataList; // アイドルデータ

	// ソートダイアログ試案修正用
	private SortDialog m_sortDialog;
	/// <summary>
	/// Sort type last read from dialog index 1. Draw passes it to each icon's DrawSortType.
	/// </summary>
	private int m_sortType;

	// ソートExボタンを最低でも１回は押された時のみ切り替え出来るようにする為の処理
	private bool m_sortDialogOKFlag;

	/// <summary>
	/// Indexes into m_idolChangeObj, and MAX sizes that array, so a new entry must go before MAX
	/// and get a lookup in Start.
	/// </summary>
	private enum IDOL_CHANGE_OBJ : int
	{
		ScrollArea=0,  // アイドルリスト本体
		Content,
		B_Sort1,	   // Aボタン(レアリティ順)
		B_Sort2,	   // Bボタン(昇順)
		B_Back,		   // Backボタン
		F_Title,	   // アイドルチェンジ
		F_SubTitle,	   // IdolChange
		MAX
	};
	public GameObject idolChangeCenterObj; // idolChangeの該当オブジェクト
	public GameObject idolChangeLeftObj;   // idolChangeの該当オブジェクト
	public GameObject idolChangeRightObj;  // idolChangeの該当オブジェクト
	private GameObject[] m_idolChangeObj;  // idolChangeシーン本体のオブジェクト
	private GameObject m_baseIconObj;      // [Icon]アイドルアイコンのベースプレファブ
	private GameObject m_baseListObj;      // [List]アイドルリストのベースプレファブ
	private GameObject[] m_listObj;		   // [List]アイドルリストの実態

	private bool m_reloadFlg;			   // idolUnitUpdateの結果再取得フラグ⇒trueならアイドル編成に戻る際に再描画を挟む
	private int m_unitPostion;             // 編成箇所のスロットを格納

	// ダイアログ用コンテナ
	public GameObject m_dialog0203;

	private BGMEffectManager m_soundManager;


	public delegate void onComplete(); // コルーチン終了後のコールバック

	#region 初期化処理
	/// <summary>
	/// Every lookup below is relative to the three public panel objects. A renamed child makes
	/// FindChild return null, and the following .gameObject access then throws.
	/// </summary>
	void Start ()
	{
		m_idolChangeObj = new GameObject[(int)IDOL_CHANGE_OBJ.MAX];
		// GameObject格納
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea] = idolChangeCenterObj.transform.FindChild ("DownObject/ScrollArea").gameObject;
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.Content]    = idolChangeCenterObj.transform.FindChild ("DownObject/ScrollArea/Content").gameObject;
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Sort1]    = idolChangeCenterObj.transform.FindChild ("DownObject/SortButton/B_Sort1").gameObject;
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Sort2]    = idolChangeCenterObj.transform.FindChild ("DownObject/SortButton/B_Sort2").gameObject;
		// The back button lives under the right panel and both titles under the left panel, so the
		// paths differ per panel.
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Back]     = idolChangeRightObj.transform.FindChild ("UpObject/B_Back").gameObject;
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.F_Title]    = idolChangeLeftObj.transform.FindChild ("UpObject/SubtTitle/F_Title").gameObject;
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.F_SubTitle] = idolChangeLeftObj.transform.FindChild ("UpObject/SubtTitle/F_SubTitle").gameObject;

		// クリックイベント登録
		// 昇順、降順変更ボタン
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Sort1].transform.GetComponent<tk2dUIItem>().OnClick += delegate(){ 
			ButtonClick("sort1"); 
		};
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Sort2].transform.GetComponent<tk2dUIItem>().OnClick += delegate(){ 
			ButtonClick("sort2"); 
		};
		// 戻るボタン
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.B_Back].transform.GetComponent<tk2dUIItem>().OnClick += delegate(){ 
			ButtonClick("back"); 
		};
		// Needs scene objects named Connect and SoundManager, because GameObject.Find returns null
		// when one is missing.
		m_idolUnitUpdateMethodConnect = GameObject.Find ("Connect").GetComponent<idolUnitUpdateMethodConnect>();

		// 読み込んだアイドルアイコンプレファブをm_baseにセット
		m_baseIconObj = (GameObject)Resources.Load ("Prefabs/Icon/PR_IdolS");// アイドルアイコンのベース
		m_baseListObj = (GameObject)Resources.Load ("Prefabs/List/PR_IdolChangeSelect"); // アイドルリストのベース

		// 初期値を与えておく
		m_idolDataList = new List<IdolData>();
		// Null tells the first initData that there are no rows to destroy yet.
		m_listObj = null;

		// ソート用ダイアログ(昇順／降順選択ダイアログ)
		if(m_dialog0203 != null)
			m_sortDialog = m_dialog0203.GetComponent<SortDialog>();

		// SE用
		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
	}
	#endregion

	#region 更新処理
	void Update ()
	{
	}
	#endregion

	#region idolChange画面  ※dataはListで格納
	/// <summary>
	/// Rebuilds the screen for a new idol set. It destroys the old rows, stores the data, slot and
	/// callback, creates one row per array entry, then sorts and draws. Requires Start to have run
	/// and m_dialog0203 to be assigned, since Sort calls m_sortDialog unconditionally.
	/// </summary>
	public void initData(IdolData[] idolDataArr, int unitPosition, onComplete backCallback)
	{
		// Reset on every call, so the sort1 label falls back to the default text until the dialog
		// is confirmed again.
		m_sortDialogOKFlag = false;

		// アイドルリストが読み込まれていたら削除
		if(m_listObj != null)
		{
			DeleteIdolChangeSetting();
			m_listObj = null;
		}

		// ソート用に加工する前のオリジナルデータを保持
		m_baseIdolData = idolDataArr;

		// 編成スロットを格納
		m_unitPostion = unitPosition;

		// 戻るコールバックを格納
		m_callback = backCallback;

		// アイドルチェンジ画面　再読み込みフラグ 初期値:false
		m_reloadFlg = false; 

		// アイドルリスト箇所へのidolデータの格納
		Vector3 nextPos = new Vector3( 0, -0.95f , 0);
		// Row pitch: row j sits at y = -0.95 - 1.26*j, so row 2 is at -3.47. The scroll length set
		// at the end is count*1.26.
		float baseHeight = 1.26f;

		// ローカル座標にアイコンを生成
		m_listObj = new GameObject[idolDataArr.Length];
		for (int j=0; j < idolDataArr.Length; ++j)
		{
			// Copy of j for the click delegate. Capturing the for-loop variable itself would make
			// every row report the value j has after the loop.
			int index = j;
			Vector3 nowPos = nextPos;

			// アイドルリストプレハブ読み込み
			m_listObj[j] = GameObject.Instantiate((GameObject)m_baseListObj) as GameObject;
			// Names are 1-based (idolList_1 for j = 0), while the click index stays 0-based.
			m_listObj[j].name = "idolList_" + (j+1);
			// Parenting to Content makes the localPosition set below relative to the scroll
			// content.
			m_listObj[j].transform.parent = m_idolChangeObj[(int)IDOL_CHANGE_OBJ.Content].transform;
			// クリックイベント登録
			m_listObj[j].transform.GetComponent<tk2dUIItem>().OnClick += delegate(){ 
				SelectIdolClick(index); 
			};

			// 次の座標をセット
			nowPos.y -= baseHeight*j;

			// 位置セット
			m_listObj[j].transform.localPosition = nowPos;

			// 子オブジェクトにアイドルアイコン生成
			GameObject iconObj = GameObject.Instantiate((GameObject)m_baseIconObj) as GameObject;
			// Draw and ButtonClick find the icon by the path IdolIcon/PR_IdolS, so this name must
			// match that path.
			iconObj.name = "PR_IdolS";
			iconObj.GetComponent<IdolIconManager>().Init();
			iconObj.transform.parent = m_listObj[j].transform.FindChild("IdolIcon").transform;
			// Iconの座標セット（Listプレハブの子オブジェクトなので相対0座標）
			iconObj.transform.localPosition = new Vector3( 0, 0 , 0);
		}
			
		// ソートExダイアログ用描画
		Sort();

		// Index 2 picks this screen's entries in the shared title and subtitle tables.
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.F_Title].GetComponent<TextMesh>().text = MenuTitleTextData.TitleText[2];
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.F_SubTitle].GetComponent<TextMesh>().text = MenuTitleTextData.SubTitleText[2];
		// Uses the sorted list count: with 10 idols the content length is 12.6.
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = m_idolDataList.Count * baseHeight;
	}
	#endregion

	#region 描画
	/// <summary>
	/// Writes the sorted list into the existing rows by position instead of moving the rows, so a
	/// re-sort only changes texts and sprites. It indexes m_listObj by the list count, so the list
	/// must be no longer than the row array.
	/// </summary>
	private void Draw()
	{
		// Idol用パラメータ計算クラス
		IdolStatusSettingManager idolStatusSettingManager = new IdolStatusSettingManager ();

		// For each row it sets the icon load and sort display, and the name looked up by idIi. The
		// rank sprite pads idIr to three digits, so 5 gives IdolRank_005_F. Charm, and appeal plus
		// appealBond, are read from the one shared calculator after DataSet for that row. It also
		// sets the skill value idIsv with a percent sign.
		for (int i = 0; i < m_idolDataList.Count; ++i)
		{
			// アイドルアイコンのロード開始
			m_listObj[i].transform.FindChild("IdolIcon/PR_IdolS").GetComponent<IdolIconManager>().LoadIcon(m_idolDataList [i], null);
			m_listObj[i].transform.FindChild("IdolIcon/PR_IdolS").GetComponent<IdolIconManager>().DrawSortType(m_sortType, 0);

		    // アイドル名
			m_listObj[i].transform.FindChild("F_IdolName").GetComponent<TextMesh>().text
				= IdolNameTextData.IdolName[m_idolDataList[i].idIi];

			// アイドルランクタイプをセット
			GlobalManager.Instance.setTk2dSprite( m_listObj[i].transform.FindChild("F_IdolRank").GetComponent<tk2dSprite>(),
				                                 "IdolRank_" + m_idolDataList[i].idIr.ToString("d3") + "_F",
				                                 string.Empty);

			// 計算クラスに値を与える
			idolStatusSettingManager.DataSet (m_idolDataList[i],0);
			// アイドルチャームセット　変換が必要
			m_listObj[i].transform.FindChild("Info/F_CharmBonusNum").GetComponent<tk2dTextMesh>().text
				= "" + idolStatusSettingManager.charm;
			
			// アイドルアピールセット　変換が公開のみ
			m_listObj[i].transform.FindChild("Info/F_IdolAppealNum").GetComponent<tk2dTextMesh>().text
			= "" + (idolStatusSettingManager.appeal + idolStatusSettingManager.appealBond);
			
			// アイドルスキルタイプセット　変換が必要
			int maxSkilllevel = 0;
			for(int j=0; j < m_idolDataList [i].idIap.Length ;j++)
			{
				if(j > 0)
				{
					int totalSkillLv1 = (m_idolDataList [i].idIap[j] + m_idolDataList [i].idIabp[j] + m_idolDataList [i].idIalp[j]);
					int totalSkillLv2 = (m_idolDataList [i].idIap[maxSkilllevel - 1] + m_idolDataList [i].idIabp[maxSkilllevel - 1] + m_idolDataList [i].idIalp[maxSkilllevel - 1]);

					if(totalSkillLv1 > totalSkillLv2)
						maxSkilllevel = j + 1;
				}
				else
					maxSkilllevel = j + 1;

			}
			// The skill type sprite pads idIst to three digits the same way, so 12 gives
			// Guest_IdolSkillType_012.
			m_listObj[i].transform.FindChild("Info/W_IdolSkillBase").GetComponent<tk2dSlicedSprite>().SetSprite(string.Format("Guest_IdolSkillType_{0:D3}",m_idolDataList [i].idIst));
			
			// アイドルスキルセット
			m_listObj[i].transform.FindChild("Info/F_IdolSkillNum").GetComponent<tk2dTextMesh>().text = "" + m_idolDataList[i].idIsv + "%";
		}
	}

	#endregion

	#region フラグとり処理
	public bool LoadCheck()
	{
		bool retval = true;
		return retval;
	}
	/// <summary>
	/// True only after SelectIdolClick has run since the last initData.
	/// </summary>
	public bool GetReloadFlg()
	{
		return m_reloadFlg;
	}
	#endregion

	#region アイドルリストアイコン削除処理

	/// <summary>
	/// Destroys every row object, and the child icons with it, then drops the array. Until initData
	/// rebuilds it, anything indexing m_listObj would fail.
	/// </summary>
	private void DeleteIdolChangeSetting ()
	{
		for (int i = 0; i < m_listObj.Length; ++i)
		{
			DestroyObject (m_listObj[i]);
			m_listObj[i] = null;
		}
		m_listObj = null;
	}

	#endregion

	#region ボタン関連処理
	/// <summary>
	/// Dispatches on the string that the Start delegates pass. Any other name does nothing.
	/// </summary>
	private void ButtonClick(string name)
	{
		// ソート昇順指定ボタン
		if(name == "sort1")
		{
			// 読み込みが終わるまでソート切り替えを行わない
			bool flag = true;
			// A single icon that has not finished loading cancels the click entirely, with no
			// sound.
			for(int i=0; i < m_idolDataList.Count; i++) //全てのアイドルリストのチェック
			{
				if(!m_listObj[i].transform.FindChild("IdolIcon/PR_IdolS").GetComponent<IdolIconManager>().GetLoadFlg())
					flag = false;
			}

			if(flag)
			{  
				m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (2), false, 100, 0);
				// Opens the dialog in idol-list mode. Only on OK does the callback mark the dialog
				// as used and re-sort, and from then on the sort1 label shows the chosen type.
				m_sortDialog.Draw((int)SortDialog.DRAW_TYPE.IDOL_LIST,delegate(){
							SortDialogOKEvent();
							Sort();
				},0);
			}
		}
		else if(name == "sort2")
		{
			// 読み込みが終わるまでソート切り替えを行わない
			bool flag = true;
			for(int i=0; i < m_idolDataList.Count; i++) //全てのアイドルリストのチェック
			{
				if(!m_listObj[i].transform.FindChild("IdolIcon/PR_IdolS").GetComponent<IdolIconManager>().GetLoadFlg())
					flag = false;
			}
			if(flag)
			{  
				m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (2), false, 100, 0);
				// Toggles the order inside the dialog and re-sorts at once, without opening the
				// dialog.
				m_sortDialog.ChangeUpDown((int)SortDialog.DRAW_TYPE.IDOL_LIST);
				Sort();
			}
		}
		// 戻るボタンが押されたら
		else if(name == "back")
		{
			m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (3), false, 100, 0);

			// Y座標初期化のため、先頭スクロールにしておく
			m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0,0,-0.1f);
			// Scroll reset before MoveOut, which resets it again and then disables the scroll
			// component.
			m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0f);
			MoveOut();
			// Deletion and the callback run inside the delegate given to CallWaitSec rather than
			// right away, with deletion first.
			StartCoroutine(GlobalManager.Instance.CallWaitSec(300,delegate() {
				DeleteIdolChangeSetting ();
				m_callback();
			}));
		}
	}

	/// <summary>
	/// index is the row position, so the idol sent is whichever one the current sort placed on that
	/// row.
	/// </summary>
	private void SelectIdolClick(int index)
	{
		Debug.Log ("SelectIdolClick = " + index);
		// サウンド
		m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (2), false, 100, 0);
		// Set before the request is sent, so GetReloadFlg reports true from here on.
		m_reloadFlg = true;
		m_idolUnitUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_idolUnitUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_idolUnitUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		// 配列1番はプレゼントに依存する値の為常に0でセットしておく
		m_idolUnitUpdateMethodConnect.m_data.ireqIi = 0;
		m_idolUnitUpdateMethodConnect.m_data.iureqIi = m_idolDataList[index].idIi;
		m_idolUnitUpdateMethodConnect.m_data.iureqUp = m_unitPostion;
		// On completion, IdolUnitUpdateMethodConnectEnd hands MoveOut and the stored callback to
		// CallMove.
		m_idolUnitUpdateMethodConnect.connect(IdolUnitUpdateMethodConnectEnd,true);
	}
	private void IdolUnitUpdateMethodConnectEnd()
	{
		StartCoroutine(GlobalManager.Instance.CallMove(300,delegate()
		                                               {
			MoveOut();
		},null, null, 
		                                               delegate() 
		                                               {
			m_callback();
		},null));
	}
	#endregion

	/// <summary>
	/// All three panels play the same clip. The scroll area is re-enabled here because MoveOut
	/// disables it.
	/// </summary>
	public void MoveIn()
	{
		// 左と右は動きが逆
		idolChangeCenterObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
		idolChangeLeftObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
		idolChangeRightObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().enabled = true;
	}
	/// <summary>
	/// Resets the scroll to the top before disabling the scroll component, so the next MoveIn
	/// starts at the first row.
	/// </summary>
	public void MoveOut()
	{
		idolChangeCenterObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
		idolChangeLeftObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
		idolChangeRightObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
		// Y座標初期化のため、先頭スクロールにしておく
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0,0,-0.1f);
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0f);
		m_idolChangeObj[(int)IDOL_CHANGE_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().enabled = false;
	}


	#region ソートしたアイドル情報をインスタンス変数に格納
	/// <summary>
	/// Always sorts from m_baseIdolData with the dialog's index-1 order and type, then redraws and
	/// updates both button labels. The type label stays at SortType1[0] until the dialog has been
	/// confirmed once.
	/// </summary>
	private void Sort()
	{
		m_idolDataList.Clear ();
		// initで保持したオリジナルデータをもとにダイアログの値に応じてソートしたアイドル情報を返す
		m_idolDataList = m_sortDialog.SortIdolData(m_baseIdolData, m_sortDialog.GetUpDown(1));


		// ダイアログから取得した値でDraw
		m_sortType = m_sortDialog.GetSortType (1);
		
		Draw (); // 描画処理
		
		// ソートExの文字列表示を変更
		string text1 = SortTextData.SortType1 [m_sortDialog.GetSortType (1)];  // ExBtnにSortType値を表示
		// GetSortType(1) and GetUpDown(1) index these label tables directly, so their values must
		// stay within SortType1 and UpDown.
		string text2 = SortTextData.UpDown [m_sortDialog.GetUpDown (1)];       // ExBtnに昇順or降順の文字列表示
		
		// 初回表示時(SortExボタンを1回も押された事がない時は表示を変更しないため常に)
		if(!m_sortDialogOKFlag) 
			text1 = SortTextData.SortType1[0];
		
		m_idolChangeObj [(int)IDOL_CHANGE_OBJ.B_Sort1].transform.FindChild ("F_Status").GetComponent<TextMesh> ().text = text1;
		m_idolChangeObj [(int)IDOL_CHANGE_OBJ.B_Sort2].transform.FindChild ("F_Status").GetComponent<TextMesh> ().text = text2;
	}
	#endregion
	
	#region ソートダイアログのOK時一度でもクリックされたかどうかの保存用
	// ソートダイアログのOK時一度でもクリックされたかどうかの保存用
	private void SortDialogOKEvent()
	{
		// One-way within a session: only initData sets it back to false.
		if(!m_sortDialogOKFlag)
			m_sortDialogOKFlag = true;
	}
	#endregion
}
