/*
 * Shows the items won from a gacha draw in up to ten fixed icon slots and closes on OK. Start
 * finds the slots and puts both an item icon and a dress icon inside each one. Draw needs Start to
 * have run; it picks which of the two icons to show for each item and plays the in animation.
 * ButtonClick hides the slots and plays the out animation.
 */
using UnityEngine;

/*
 * @brief ガチャ画面のダイアログ
 */ 
public class GachaGetDialog : MonoBehaviour
{
	private enum DIALOG_OBJ { F_TitleText, B_DialogOK, F_DialogText, MAX };

	private GameObject[] m_dialogObj = null;

	/// <summary>
	/// Slot count; the hierarchy needs children I_ItemIcon1 through I_ItemIcon10 under
	/// W_Dialog/ItemObject.
	/// </summary>
	private int ITEM_MAX = 10;

	private GameObject[] m_itemIconObj = null;

	// Use this for initialization
	void Start()
	{
		m_dialogObj = new GameObject[(int)DIALOG_OBJ.MAX];

		m_dialogObj[(int)DIALOG_OBJ.F_TitleText] = this.transform.FindChild("W_Dialog/F_TitleText").gameObject;
		m_dialogObj[(int)DIALOG_OBJ.B_DialogOK] = this.transform.FindChild("W_Dialog/B_DialogOK").gameObject;
		m_dialogObj[(int)DIALOG_OBJ.F_DialogText] = this.transform.FindChild("W_Dialog/F_DialogText").gameObject;

		m_dialogObj[(int)DIALOG_OBJ.B_DialogOK].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick("ok");
		};

		GameObject itemIcon = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		GameObject itemIconDress = (GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon");

		m_itemIconObj = new GameObject[ITEM_MAX];
		for(int i = 0; i < ITEM_MAX; i++) {
			// Slot names are one-based, so i = 0 finds I_ItemIcon1.
			m_itemIconObj[i] = this.transform.FindChild("W_Dialog/ItemObject/I_ItemIcon" + (i+1)).gameObject;

			// Both icon kinds live in every slot under the fixed names ItemIcon and PR_DressIcon,
			// which Draw looks up.
			GameObject Icon = GameObject.Instantiate(itemIcon) as GameObject;
			Icon.name = "ItemIcon";
			Icon.transform.SetParent(m_itemIconObj[i].transform);
			Icon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			Icon = GameObject.Instantiate(itemIconDress) as GameObject;
			Icon.name = "PR_DressIcon";
			Icon.transform.SetParent(m_itemIconObj[i].transform);
			Icon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}

	public void Draw(ItemData[] itemData) {

		// Every slot is hidden first, and only the first itemData.Length slots are shown again, so
		// items past the tenth are not displayed. itemData must not be null, since its Length is
		// read.
		for(int i = 0; i < ITEM_MAX; i++) {
			m_itemIconObj[i].SetActive (false);

			if(i < itemData.Length) {
				Debug.Log ("i = " + i);

				m_itemIconObj[i].SetActive (true);

				m_itemIconObj[i].transform.FindChild("ItemIcon").gameObject.SetActive(false);
				m_itemIconObj[i].transform.FindChild("PR_DressIcon").gameObject.SetActive(false);

				// An idIt of 3 shows the dress icon; any other value shows the plain item icon.
				if( itemData[i].idIt == 3 ) {
					GameObject _icon_Obj = m_itemIconObj[i].transform.FindChild("PR_DressIcon").gameObject;
					_icon_Obj.SetActive(true);

					_icon_Obj.GetComponent<DressIconManager>().Init(itemData[i]);
					_icon_Obj.GetComponent<DressIconManager>().LoadStartItemData();
					_icon_Obj.GetComponent<DressIconManager>().DrawItem(true);
					_icon_Obj.GetComponent<DressIconManager>().HoldButtonSetting((int)DressIconManager.HoldButtonType.DIALOG);

				} else {
					GameObject _icon_Obj = m_itemIconObj[i].transform.FindChild("ItemIcon").gameObject;
					_icon_Obj.SetActive(true);

					_icon_Obj.GetComponent<ItemIconManager>().Init (false);
					_icon_Obj.GetComponent<ItemIconManager>().LoadIcon(itemData[i], null,false);
					_icon_Obj.GetComponent<ItemIconManager>().HoldButtonSetting(ItemIconManager.HoldButtonType.DIALOG_ICON);
				}
			}
		}
		this.transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void ButtonClick(string name)
	{
		if( name == "ok" ) {
			// Hiding every slot on close leaves nothing shown until the next Draw.
			for(int i = 0; i < ITEM_MAX; i++) {
				m_itemIconObj[i].SetActive (false);
			}
			this.transform.GetComponent<Animator>().Play("DialogOut_AN");
		}
	}
}
