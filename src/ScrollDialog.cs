/*
 * Shows one scrolling list dialog at a time, as titles, items or skins. Title rows are built once
 * by InitPrefabSetting and refilled by each title DrawDialog. Item and skin rows are destroyed and
 * rebuilt by CreateList on every draw. Row clicks come back through TitleSelectEvent,
 * ItemSelectCallbackEvent or the skin row handlers, which store the choice for the getters and
 * then run the stored callback. OpenDialog and CloseDialog keep GlobalManager's open-dialog count
 * in step with m_openFlag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクロールするリストのダイアログ
/// 称号一覧（ScrollDialogTitleListItem）、アイテム一覧（ScrollDialogItemListItem）、スキン一覧を表示する
/// </summary>
public class ScrollDialog : MonoBehaviour
{
	//コールバック
	public delegate void onComplete();

	//ダイアログの種類
	public enum DialogType
	{
		TITLE,
		ITEM,
		CHAR_SKIN,
	}

	//ソートのラジオボタン選択（GlobalManagerで保持）
	public class Sort_Type3
	{
	}

	//リスト1行の高さ
	private const float LIST_MOVE_Y = 1.3f;

	//ダイアログの種類
	public DialogType m_dialogType;

	//リストの行
	private List<GameObject> m_listObj = new List<GameObject>();

	//称号リストの作成済みフラグ
	private bool m_prefabLoadFlag;

	//開いているか
	private bool m_openFlag;

	//閉じるボタン設定済み
	private bool m_closeButtonFlag;

	//選択したリスト番号
	private int m_selectIndex;

	//選択した称号
	private int m_titleNumber;
	/// <summary>
	/// Row position and sprite of the chosen title, filled by TitleSelectEvent and read through the
	/// getters.
	/// </summary>
	private int m_titleIndex;
	private Sprite m_titleSprite;

	//コールバック
	private onComplete m_callback;
	private onComplete m_cancelCallback;

	private BGMEffectManager m_soundManager;

	void Awake()
	{
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	/// <summary>
	/// 状態の初期化
	/// </summary>
	public void InitDialogSetting()
	{
		m_openFlag = false;
		// -1 stands for no row chosen yet.
		m_selectIndex = -1;
		m_titleIndex = 0;
		m_titleNumber = 0;
		m_titleSprite = null;
		m_callback = null;
		m_cancelCallback = null;
	}

	/// <summary>
	/// 称号リストの行を作成する
	/// </summary>
	public void InitPrefabSetting(int count)
	{
		m_dialogType = DialogType.TITLE;
		CreateList("Prefabs/List/PR_TitleList", count);
		m_prefabLoadFlag = true;
	}

	/// <summary>
	/// 閉じるボタンの設定
	/// </summary>
	public void SetCloseButtonTouchEvent()
	{
		// Adds the close handler only once for the life of the component; each item or skin draw
		// calls this again, and += would otherwise stack handlers.
		if(m_closeButtonFlag) {return;}
		m_closeButtonFlag = true;
		transform.FindChild("W_Dialog/B_DialogClose").GetComponent<tk2dUIItem>().OnClick += () => {
			// Ignores clicks while the dialog is not open.
			if(!m_openFlag) {return;}
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			CloseDialog();
			if(m_cancelCallback != null){
				m_cancelCallback();
			}
		};
	}

	/// <summary>
	/// 称号一覧を表示（自分の称号のみ選択できる）
	/// </summary>
	public void DrawDialog(bool myFlag, int titleNumber, int[] titleId, string[] titleName, string[] titleText, onComplete callback)
	{
		m_dialogType = DialogType.TITLE;
		m_callback = callback;
		m_cancelCallback = null;
		m_titleNumber = titleNumber;
		// A null id array hides every row and opens an empty list.
		int count = (titleId != null) ? titleId.Length : 0;
		// Reuses the rows made by InitPrefabSetting; rows past the number of titles are hidden
		// rather than destroyed.
		for(int i = 0; i < m_listObj.Count; i++){
			m_listObj[i].SetActive(i < count);
			if(i >= count) {continue;}
			ScrollDialogTitleListItem item = m_listObj[i].GetComponent<ScrollDialogTitleListItem>();
			item.m_myFlag = myFlag;
			item.m_indexNumber = i;
			item.m_titleTm.text = titleName[i];
			item.m_titleDetailTm.text = titleText[i];
			item.m_cleckMarkObj.SetActive(titleId[i] == titleNumber);
			// The row whose id equals the current title becomes the selected index. If none
			// matches, m_titleIndex keeps its earlier value.
			if(titleId[i] == titleNumber){
				m_titleIndex = i;
			}
			item.SetIconImageDownload(titleId[i]);
		}
		OpenDialog(count);
	}

	/// <summary>
	/// アイテム一覧を表示
	/// </summary>
	public void DrawDialog(ItemData[] itemData, onComplete cancelCallback, onComplete selectCallback)
	{
		m_dialogType = DialogType.ITEM;
		m_callback = selectCallback;
		m_cancelCallback = cancelCallback;
		m_selectIndex = -1;
		// itemData must be non-null, because its length sets the row count.
		CreateList("Prefabs/List/PR_ItemList", itemData.Length);
		for(int i = 0; i < itemData.Length; i++){
			m_listObj[i].GetComponent<ScrollDialogItemListItem>().LoadItemIcon(i, itemData[i], this);
		}
		SetCloseButtonTouchEvent();
		OpenDialog(itemData.Length);
	}

	/// <summary>
	/// スキン一覧を表示（選択中のスキンにチェック）
	/// </summary>
	public void DrawDialog(int selectSkin, int[] skinId, string[] skinName, onComplete callback)
	{
		m_callback = callback;
		m_cancelCallback = null;
		m_selectIndex = -1;
		int count = (skinId != null) ? skinId.Length : 0;
		CreateList("Prefabs/List/PR_SkinList", count);
		for(int i = 0; i < count; i++){
			// A per-row copy, so each handler records its own row. CreateList has just made these
			// rows, so handlers never pile up on one row.
			int index = i;
			m_listObj[i].transform.FindChild("F_Title").GetComponent<TextMesh>().text = skinName[i];
			m_listObj[i].transform.FindChild("S_CheckMark").gameObject.SetActive(skinId[i] == selectSkin);
			m_listObj[i].GetComponent<tk2dUIItem>().OnClick += () => {
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
				m_selectIndex = index;
				CloseDialog();
				if(m_callback != null){
					m_callback();
				}
			};
		}
		SetCloseButtonTouchEvent();
		OpenDialog(count);
	}

	/// <summary>
	/// 称号を選択した（ScrollDialogTitleListItemから）
	/// </summary>
	public void TitleSelectEvent(int index, int titleNumber)
	{
		m_titleIndex = index;
		m_titleNumber = titleNumber;
		ScrollDialogTitleListItem selectItem = m_listObj[index].GetComponent<ScrollDialogTitleListItem>();
		m_titleSprite = selectItem.m_titleSp;
		// Moves the check mark to the chosen row only. Every row must carry
		// ScrollDialogTitleListItem, so this path is for title lists.
		for(int i = 0; i < m_listObj.Count; i++){
			m_listObj[i].GetComponent<ScrollDialogTitleListItem>().m_cleckMarkObj.SetActive(i == index);
		}
		CloseDialog();
		if(m_callback != null){
			m_callback();
		}
	}

	/// <summary>
	/// アイテムを選択した（ScrollDialogItemListItemから）
	/// </summary>
	public void ItemSelectCallbackEvent(int index)
	{
		// Unlike the title and skin paths, this does not close the dialog; ItemListDialogClose
		// does that.
		m_selectIndex = index;
		if(m_callback != null){
			m_callback();
		}
	}

	/// <summary>
	/// アイテム一覧を閉じる
	/// </summary>
	public void ItemListDialogClose()
	{
		CloseDialog();
	}

	public int GetSelectUseItemIndexNumber()
	{
		return m_selectIndex;
	}

	public bool GetPrefabLoadFlag()
	{
		return m_prefabLoadFlag;
	}

	public bool GetOpenFlag()
	{
		return m_openFlag;
	}

	public int GetTitleNumber()
	{
		return m_titleNumber;
	}

	public int GetTitleIndex()
	{
		return m_titleIndex;
	}

	public Sprite GetTitleSprite()
	{
		return m_titleSprite;
	}

	//リストの行を作り直す
	private void CreateList(string prefabPath, int count)
	{
		for(int i = 0; i < m_listObj.Count; i++){
			// Destroy takes effect at the end of the frame, so the old rows still exist this frame
			// while the new ones are added.
			Destroy(m_listObj[i]);
		}
		m_listObj.Clear();
		GameObject prefab = (GameObject)Resources.Load(prefabPath);
		Transform content = transform.FindChild("W_Dialog/ScrollArea/Content");
		for(int i = 0; i < count; i++){
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.name = prefab.name + (i + 1);
			obj.transform.SetParent(content);
			// Rows stack downward 1.3 units apart, so row 3 sits at y = -3.9.
			obj.transform.localPosition = new Vector3(0, -LIST_MOVE_Y * i, -0.1f);
			obj.transform.localScale = Vector3.one;
			m_listObj.Add(obj);
		}
	}

	//開く
	private void OpenDialog(int count)
	{
		// Counts only a change from closed to open, so redrawing an open dialog does not raise the
		// count twice.
		if(!m_openFlag){
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		}
		m_openFlag = true;
		tk2dUIScrollableArea scrollArea = transform.FindChild("W_Dialog/ScrollArea").GetComponent<tk2dUIScrollableArea>();
		// Scroll length matches the rows (5 rows give 6.5), and the list is put back at the top.
		scrollArea.ContentLength = LIST_MOVE_Y * count;
		scrollArea.contentContainer.transform.localPosition = new Vector3(0, 0, -0.1f);
		scrollArea.scrollBar.SetScrollPercentWithoutEvent(0);
		GetComponent<Animator>().Play("DialogIn_AN");
	}

	//閉じる
	private void CloseDialog()
	{
		// Returns early when the dialog is already closed, so the shared count drops once per
		// open.
		if(!m_openFlag) {return;}
		m_openFlag = false;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
		GetComponent<Animator>().Play("DialogOut_AN");
	}
}
