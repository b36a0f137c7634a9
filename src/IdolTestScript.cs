/*
 * Builds and runs a scrollable list of idols that can attempt a rank-up test. setData copies the
 * response's idol entries, creates one row per entry with an idol icon and three item slots, then
 * fills each row with coins, supporter counts, rank sprites and required items. A caller can poll
 * checkLoad until the first few idol icons have loaded, and MoveIn and MoveOut play the panel
 * animations. Clicking a row checks coins, supporters and items and either shows a shortage
 * message or opens the challenge dialog. The back button resets the scroll area and passes
 * MoveOut, row deletion and the stored callback to GlobalManager.CallMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdolTestScript : MonoBehaviour
{
	public delegate void onComplete();

	/// <summary>
	/// Every row has exactly this many item slots, so the row prefab must contain children named
	/// ItemIcon1 to ItemIcon3 for InitIdolTestList and setDraw to find.
	/// </summary>
	private const int ITEM_ICON_MAX = 3;	//アイテムアイコンの数
	/// <summary>
	/// Upper bound on how many idol icons checkLoad polls; setData caps m_iconListCheckNum to it,
	/// so with 6 entries only the first 4 icons are checked.
	/// </summary>
	private const int LOAD_CHECK_MAX = 4;	//一応４アイドルあるので４に固定しておく
    /// <summary>
    /// Indexes into m_idolTestObj; MAX sizes that array.
    /// </summary>
    private enum IDOL_TEST_OBJ
    {
        F_MyCoin,
        ScrollArea,
        B_Back,
        MAX
    }

	/// <summary>
	/// Holds the item icon objects created for one row's slots, one array of ITEM_ICON_MAX per row.
	/// </summary>
	private class ItemIconObj
	{
		public GameObject[] itemIcon;

		public ItemIconObj()
		{
			itemIcon = null;
		}
	}

	private onComplete m_backButtonCallback;
	private IdolRankupResponse m_idolRankupResponse;
	private List<IdolRankupData> m_idolRankupList;

	public GameObject m_idolTestCenter; //載せた時はPublicにしてdrag&drop
	public GameObject m_idolTestLeft; //載せた時はPublicにしてdrag&drop
	public GameObject m_idolTestRight; //載せた時はPublicにしてdrag&drop
	private GameObject[] m_idolTestObj;
	private GameObject[] m_idolTestList;
	private GameObject[] m_idolIcon;
	private ItemIconObj[] m_itemIconObj;
	/// <summary>
	/// Number of icons checkLoad inspects: the entry count from setData, capped at LOAD_CHECK_MAX.
	/// </summary>
	private int m_iconListCheckNum;

	private IdolTestDialog m_idolTestDialog;//挑戦ダイヤログ
	/// <summary>
	/// Stays null when Start does not find this dialog in the scene; InitIdolTestList uses it only
	/// while the tutorial state is 0.
	/// </summary>
	private GameObject m_dialog0902 = null; //挑戦チュートリアル用
	private GameObject m_dialog0002 = null;

	private BGMEffectManager m_soundManager;//サウンドマネージャ

	// Use this for initialization
	void Start ()
    {
        // Caches the coin label, scroll area and back button by path under the center and right
        // panels; setData builds rows into the cached scroll area, so Start must run first.
        m_idolTestObj = new GameObject[(int)IDOL_TEST_OBJ.MAX];
        m_idolTestObj[(int)IDOL_TEST_OBJ.F_MyCoin] = m_idolTestCenter.transform.FindChild("DownObject/F_MyCoin").gameObject;
        m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea] = m_idolTestCenter.transform.FindChild("DownObject/ScrollArea").gameObject;
        m_idolTestObj[(int)IDOL_TEST_OBJ.B_Back] = m_idolTestRight.transform.FindChild("UpObject/B_Back").gameObject;

		// 戻るボタンにコールバックを登録
		m_idolTestObj[(int)IDOL_TEST_OBJ.B_Back].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{ 
			ButtonClick("back");
		};

		// Title and subtitle come from entry 1 of the menu title tables.
		m_idolTestLeft.transform.FindChild ("UpObject/SubtTitle/F_Title").GetComponent<TextMesh> ().text = MenuTitleTextData.TitleText [1];
		m_idolTestLeft.transform.FindChild ("UpObject/SubtTitle/F_SubTitle").GetComponent<TextMesh> ().text = MenuTitleTextData.SubTitleText [1];
		
		m_idolTestList = null;
		
		m_idolTestDialog = UnityEngine.GameObject.Find("UICamera/Anchor/Dialog/Dialog_0207").transform.GetComponent<IdolTestDialog>();//挑戦ダイヤログ

		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();//bgmeffect取得処理
		
		if( GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null )
		{
			m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");
		}
		
		m_dialog0002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002");
    }

	/// <summary>
	/// Rebuilds the entry list from ideresIr, creates that many rows and draws them; an empty
	/// ideresIr gives zero rows and a content length of 0.
	/// </summary>
	public void setData(IdolRankupResponse idolRankupResponse, onComplete backCallback)
    {
		m_iconListCheckNum = 0;

        m_backButtonCallback = backCallback;
        m_idolRankupResponse = idolRankupResponse;

		//挑戦出来るアイドルリスト
		if (m_idolRankupList != null)
		{
			m_idolRankupList.Clear ();
			m_idolRankupList = null;
		}

		//挑戦出来るアイドルリスト　を作成
		m_idolRankupList = new List <IdolRankupData>();
		m_iconListCheckNum = m_idolRankupResponse.ideresIr.Length;
		if (m_iconListCheckNum >= LOAD_CHECK_MAX)
		{
			m_iconListCheckNum = LOAD_CHECK_MAX;
		}
		for (int i = 0; i < m_idolRankupResponse.ideresIr.Length; i++)
		{
			m_idolRankupList.Add (m_idolRankupResponse.ideresIr[i]);
		}
	
		//挑戦出来るアイドルリスト　を3D
		InitIdolTestList (m_idolRankupList.Count);
		
		//挑戦出来るアイドルリスト　で描画
		setDraw ();
    }

	//アイコンの読み込みが完了したかチェック
	public bool checkLoad()
	{
		// Returns true only when each of the first m_iconListCheckNum icons reports loaded,
		// stopping at the first that has not; with zero entries it returns true at once.
		bool flg = true;
		for (int i = 0; i < m_iconListCheckNum; i++)
		{
			if (!m_idolIcon[i].transform.GetComponent <IdolIconManager>().GetLoadFlg())
			{
				flg = false;
				break;
			}
		}
		return flg;
	}

    public void MoveIn()
    {
		// The same in-state is played on all three panels; MoveOut mirrors this with the
		// out-state.
		m_idolTestCenter.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_idolTestLeft.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_idolTestRight.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
    }

    public void MoveOut()
    {
		m_idolTestCenter.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_idolTestLeft.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_idolTestRight.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
    }

	//挑戦アイコンの3D作成
    private void InitIdolTestList(int num)
    {
        // Rows, idol icons and item icons are instantiated from these Resources prefabs and
        // stacked under the scroll area's Content object.
        GameObject idolTestListPre = (GameObject)Resources.Load("Prefabs/List/PR_IdolTestList");
		GameObject iconIdolPre = (GameObject)Resources.Load ("Prefabs/Icon/PR_IdolS");
        GameObject itemIconPre = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");

        m_idolTestList = new GameObject[num];
		m_idolIcon = new GameObject[num];
        m_itemIconObj = new ItemIconObj[num];

        // Row i sits at y = -0.95 - 1.26 * i, so the third row (i = 2) lands at -3.47; the content
        // length set after the loop is num * 1.26, e.g. 5 rows give 6.3.
        Vector3 positionNow = new Vector3(0.0f, -0.95f, 0.0f);
		float length = 1.26f;

        GameObject m_content = m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].transform.FindChild("Content").gameObject;

        for (int i = 0; i < num; i++)
        {
			// Per-iteration copy for the click delegate: a for loop shares one variable i across
			// iterations, so capturing i directly would make every row report num.
			int index = i;

            Vector3 position = positionNow;
            position.y -= length * i;
            m_idolTestList[i] = Instantiate(idolTestListPre) as GameObject;
            m_idolTestList[i].name = "PR_IdolTestList" + (i + 1);
            m_idolTestList[i].transform.SetParent(m_content.transform);
			m_idolTestList[i].transform.localPosition = position;
            
			// コールバックを登録
			m_idolTestList[i].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
			{ 
				IdolListClick(index);
			};
            
			m_idolIcon[i] = Instantiate(iconIdolPre) as GameObject;
			m_idolIcon[i].name = "PR_IdolS";
			// Icons are parented under the row's IdolIcon child and reset to the origin at unit
			// scale so they take the slot's placement.
			m_idolIcon[i].transform.SetParent(m_idolTestList[i].transform.FindChild("IdolIcon").transform);
			m_idolIcon[i].transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			m_idolIcon[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			m_idolIcon[i].transform.GetComponent<IdolIconManager>().Init();

			m_itemIconObj[i] = new ItemIconObj();
			m_itemIconObj[i].itemIcon = new GameObject[ITEM_ICON_MAX];
			for (int ii = 0; ii < ITEM_ICON_MAX; ii++)
			{
				m_itemIconObj[i].itemIcon[ii] = Instantiate(itemIconPre) as GameObject;
				m_itemIconObj[i].itemIcon[ii].name = "PR_ItemIcon";
				m_itemIconObj[i].itemIcon[ii].transform.SetParent(m_idolTestList[i].transform.FindChild("ItemIcon" + (ii + 1)).transform);
				m_itemIconObj[i].itemIcon[ii].transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				m_itemIconObj[i].itemIcon[ii].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				m_itemIconObj[i].itemIcon[ii].transform.GetComponent<ItemIconManager>().Init(false);	//バッジになる場合とまりにするかフラグ
			}
        }

		// リストを生成した時に新しい大きさを登録する
		m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = num * length;

		//挑戦チュートリアル
		if (GlobalManager.Instance.g_tutorialState == 0)
		{
			// Runs each time the list is built while the tutorial state is 0.
			m_dialog0902.GetComponent<TutorialDialog>().Draw(16, null);
		}
    }

	private void setDraw()
    {
		// Re-enables the scroll area that the back button disables, then writes the held coin
		// count udPm into the coin label.
		m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().enabled = true;

		m_idolTestObj[(int)IDOL_TEST_OBJ.F_MyCoin].transform.GetComponent<tk2dTextMesh>().text = m_idolRankupResponse.gcresUd.udPm.ToString();
		
		for (int i = 0; i < m_idolRankupList.Count; i++)
		{
			m_idolIcon[i].transform.GetComponent<IdolIconManager>().LoadIcon((IdolData)m_idolRankupList[i], null);
			m_idolIcon[i].transform.GetComponent<IdolIconManager>().DrawSortType(0,0);

			// Left and right supporter labels show iadIrsn[0] and iadIrsn[1]; IdolListClick treats
			// left below right as a supporter shortage.
			m_idolTestList[i].transform.FindChild("F_SupporterNumLeft").transform.GetComponent<tk2dTextMesh>().text = "" + m_idolRankupList[i].iadIrsn[0];
			m_idolTestList[i].transform.FindChild("F_SupporterNumRight").transform.GetComponent<tk2dTextMesh>().text = "" + m_idolRankupList[i].iadIrsn[1];
			m_idolTestList[i].transform.FindChild("F_NeedCoin").transform.GetComponent<tk2dTextMesh>().text = "" + m_idolRankupList[i].irdUc;

			// Rank sprite names use the current rank and the next one with three-digit padding:
			// idIr 7 gives IdolRank_007_F before and IdolRank_008_F after.
			GlobalManager.Instance.setTk2dSprite( m_idolTestList[i].transform.FindChild("F_IdolRankBefore").GetComponent<tk2dSprite>(), string.Format( "IdolRank_{0:D3}_F", m_idolRankupList[i].idIr ), "" );
			GlobalManager.Instance.setTk2dSprite( m_idolTestList[i].transform.FindChild("F_IdolRankAfter").GetComponent<tk2dSprite>(), string.Format( "IdolRank_{0:D3}_F", m_idolRankupList[i].idIr+1 ), "" );
			// HideObject is hidden only when irdRf is 1; IdolListClick opens the challenge dialog
			// under the same condition.
			if(m_idolRankupList[i].irdRf==1)
			{
				m_idolTestList[i].transform.FindChild("HideObject").gameObject.SetActive(false);
			}
			else
			{
				m_idolTestList[i].transform.FindChild("HideObject").gameObject.SetActive(true);
			}

			//アイテムのアイコンを３つ描画
			for (int ii = 0; ii < ITEM_ICON_MAX; ii++)
			{
				GameObject irdIiObj = m_idolTestList[i].transform.FindChild("ItemIcon"+ (ii + 1)).gameObject;
				// Each slot is hidden first so an item ID of 0 leaves it empty even if an earlier
				// draw showed it.
				irdIiObj.SetActive (false);	//表示かいしの前に一旦非表示
				if (m_idolRankupList[i].irdIi[ii] != 0)
				{
					irdIiObj.SetActive (true);	//表示開始

					//アイテムのアイコンを３つ描画
					ItemData itemData = IconDataGet (m_idolRankupList[i].irdIi[ii]);
					// The right number is the count the entry requires, the left is the held count
					// from the matching ItemData.
					m_itemIconObj[i].itemIcon[ii].transform.GetComponent<ItemIconManager>().LoadIcon(itemData.idIi,itemData.idIt,null);
					irdIiObj.transform.FindChild("F_ItemNumberRight").transform.GetComponent<tk2dTextMesh>().text = "" + m_idolRankupList[i].irdIn[ii];
					irdIiObj.transform.FindChild("F_ItemNumberLeft").transform.GetComponent<tk2dTextMesh>().text = "" + itemData.idInu;
				}
			}
		}
	}

	//アイテムIDに対してアイテムデータを返す
	private ItemData IconDataGet(int id)
	{
		// Scans every ideresRi entry without stopping, so with duplicate IDs the last match wins;
		// returns null when no entry has the ID.
		ItemData itemData = null;
		for (int i = 0; i < m_idolRankupResponse.ideresRi.Length; i++)
		{
			if (id == m_idolRankupResponse.ideresRi[i].idIi)
			{
				itemData = m_idolRankupResponse.ideresRi[i];
			}
		}
		return itemData;
	}

	//挑戦削除
	void DeleteIdolTestSetting()
	{
		// Destroying a row also removes the idol and item icons parented under it; the row array
		// is then dropped so the next setData builds fresh rows.
		for (int i = 0; i < m_idolTestList.Length; i++)
		{
			Destroy(m_idolTestList[i]);
			m_idolTestList[i] = null;
		}
		m_idolTestList = null;
	}

	//挑戦一覧ここから

	private void ButtonClick(string name)
	{
		if (name == "back")
		{
			//システムボタン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.KETTEI), false, 100, 0);
			// Zeroes the content length, returns the content to the top, sets the bar to 0 without
			// firing its event and disables scrolling so the list stays still while the screen
			// leaves.
			m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = 0;//所持コインの移動を止める為
			m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
			m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0.0f);
			m_idolTestObj[(int)IDOL_TEST_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().enabled = false;
			// GlobalManager.CallMove receives 300, MoveOut, DeleteIdolTestSetting and the stored
			// back callback in its argument slots.
			StartCoroutine(GlobalManager.Instance.CallMove(300, () => MoveOut(), () => DeleteIdolTestSetting(), null, () => m_backButtonCallback(), null));
		}
	}

	void IdolListClick(int index)
	{
		//アイドル選択アイコン決定効果音再生
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.LIST), false, 100, 0);
		
		// Set by whichever check fails; only one shortage message can appear because the coin,
		// supporter and item checks form an if/else chain.
		bool bNg = false;

		Debug.Log ("m_idolTestDialog = " + m_idolTestDialog);

		//挑戦出来る条件が揃っているかを確認

		//ピニーが足りない
		if (m_idolRankupResponse.gcresUd.udPm < m_idolRankupList[index].irdUc)
		{
			bNg = true;
			m_dialog0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[156], null, null);
		}
		//サポーターが足りない
		else if (m_idolRankupList[index].iadIrsn[0] < m_idolRankupList[index].iadIrsn[1])
		{
			bNg = true;
			m_dialog0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[158], null, null);
		}
		else
		{
			//アイテムが足りない
			for (int i = 0; i < ITEM_ICON_MAX; i++)
			{
				if (m_idolRankupList[index].irdIi[i] != 0)
				{
					ItemData itemData = IconDataGet (m_idolRankupList[index].irdIi[i]);
					// Any non-zero slot whose required count irdIn exceeds the held count idInu
					// marks a shortage; all three slots are checked before the single message 157.
					if (m_idolRankupList[index].irdIn[i] > itemData.idInu)
					{
						bNg = true;
					}
				}
			}
			if (bNg)
			{
				m_dialog0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[157], null, null);
			}
		}

		//挑戦出来るアイドルなら、ダイヤログを表示
		if ((m_idolRankupList[index].irdRf == 1) && !bNg)
		{
			m_idolTestDialog.Draw(m_idolRankupList[index],m_idolRankupResponse.ideresRi);
		}
	}
}
