/*
 * Base for pooled scroll dialogs. Init builds a fixed pool of m_scrollObjMax row objects under the
 * dialog's ScrollArea/Content, spaced downward by m_moveListY. Draw then sets the title and
 * empty-list texts, shows the first len rows and resizes the scroll area. Subclasses must set
 * m_listObj, m_listBasePos and m_moveListY before calling Init. Init must run before Draw or
 * Close, because both index m_list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollParent : MonoBehaviour {

	/// <summary>
	/// コンポーネント
	/// </summary>
	protected GameObject m_baseObj;
	protected GameObject m_listObj;

	/// <summary>
	/// List, size is this.m_scrollObjMax
	/// </summary>
	protected List<GameObject> m_list;

	/// <summary>
	/// 位置調整params
	/// </summary>
	protected Vector3 m_listBasePos;
	protected float m_moveListY;

	/// <summary>
	/// リストの最大数
	/// </summary>
	protected int m_scrollObjMax = 100;

	/// <summary>
	/// ダイアログのタイトルに表示するテキスト
	/// </summary>
	protected string m_titleText = "タイトル";

	/// <summary>
	/// リストが空だった時のテキスト
	/// </summary>
	protected string m_noListText = "情報がありません";

	/// <summary>
	/// Init the specified baseObj.
	/// </summary>
	/// <param name="baseObj">Base object.</param>
	protected void Init (GameObject baseObj){
		this.m_baseObj = baseObj;
		this.m_list = new List<GameObject>();

		// Row a is placed m_moveListY * a below m_listBasePos, so with a spacing of 1.3 row 2 sits
		// 2.6 below the base. All rows start inactive.
		for (int a = 0; a < this.m_scrollObjMax; a++) {
			Vector3 tmpPos = this.m_listBasePos;
			tmpPos.y -= (this.m_moveListY * a);
			GameObject tmpObj = Instantiate(this.m_listObj) as GameObject;
			tmpObj.transform.SetParent(this.m_baseObj.transform.FindChild("W_Dialog/ScrollArea/Content"));
			tmpObj.transform.localPosition = tmpPos;
			tmpObj.SetActive(false);
			this.m_list.Add(tmpObj);
		}
	}

	/// <summary>
	/// Draws the list. len is the number of entries to show.
	/// </summary>
	/// <param name="len">Length.</param>
	protected void Draw (int len) {
		this.m_baseObj.transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = this.m_titleText;
		this.m_baseObj.transform.FindChild("W_Dialog/Hide/F_HideText").GetComponent<TextMesh>().text = this.m_noListText;

		// The notice is hidden first and shown again only when len is zero or negative.
		this.m_baseObj.transform.FindChild("W_Dialog/Hide").gameObject.SetActive(false);
		if (len <= 0) {
			this.m_baseObj.transform.FindChild("W_Dialog/Hide").gameObject.SetActive(true);
		}
		for (int a = 0; a < this.m_scrollObjMax; a++) {
			this.m_list[a].SetActive(false);
			// Rows from position len onward stay inactive, which hides rows left over from an
			// earlier, longer list.
			if (a < len) {
				this.m_list[a].SetActive(true);
			}
		}

		GameObject tmpNotice = this.m_baseObj.transform.FindChild("W_Dialog/ScrollArea").gameObject;
		// The content length covers len rows plus half a row: 3 rows at spacing 1.3 gives 3.9 +
		// 0.65 = 4.55. The content position and scroll bar are then reset to the top without
		// firing the scroll event.
		tmpNotice.GetComponent<tk2dUIScrollableArea>().ContentLength = (len * this.m_moveListY) + (this.m_moveListY / 2.0f);
		tmpNotice.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
		tmpNotice.GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0.0f);
	}

	/// <summary>
	/// 全てのリストのアクティブをfalseにする
	/// </summary>
	protected void Close () {
		for (int a = 0; a < this.m_scrollObjMax; a++) {
			this.m_list[a].SetActive(false);
		}
	}
}
