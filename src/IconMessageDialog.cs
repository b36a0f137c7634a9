/*
 * Shows a modal dialog with one item or dress icon and its texts, and runs a caller's callback
 * when OK is pressed. Start finds the child objects, wires OK and Cancel to ButtonClick and
 * creates both icons, so it must have run before any Draw method or the fields are still null.
 * Each Draw method plays the in-animation, shows one of the two icons, fills the text meshes and
 * stores the callback. DrawUserItemDialog and DrawReward call the string overload of
 * DrawIconItemData first and then change its layout. ButtonClick closes the dialog once per Draw
 * and lowers the global open-dialog count.
 */
using UnityEngine;

public class IconMessageDialog : MonoBehaviour {
	/// <summary>
	/// Numbering starts at 1, so SCORE is 1 and BATTLE_RANK is 4; DrawReward compares its int
	/// against these, and any other value leaves the title format empty and takes the medal branch.
	/// </summary>
	public enum REWARD_TYPE{
		SCORE =1,
		COMBO,
		CLEAR,
		BATTLE_RANK
	};
	/// <summary>
	/// These values index m_titleImgName directly, so both lists must keep the same order.
	/// </summary>
	public enum TITLE_DRAW_TYPE{
		NON = 0,
		PRESENT_GET,
		IPIC_PRESENT_GET,
		LIVESTORY_REWARD_GET,
		RANKUP_REWARD_GET,
		RIVAL_REWARD_GET,
		SPECIALLIVE_REWARD_GET,
		STORY_ATTAIN_GET
	}
	public delegate void onComplete();
	/// <summary>
	/// Set by every Draw method and invoked only on OK, never on Cancel; it is not cleared
	/// afterwards, only replaced by the next Draw call.
	/// </summary>
	private onComplete m_callback;
	private GameObject m_ItemIcon;
	private GameObject m_dressIcon;
	private GameObject m_titleObj;
	private GameObject m_imgTitleObj;
	private GameObject m_itemObj;
	private GameObject m_okButton;
	private GameObject m_canselButton;
	private BGMEffectManager m_soundManager;
	/// <summary>
	/// Set by each Draw call and cleared by the first button press, so a second press during the
	/// out-animation does nothing.
	/// </summary>
	private bool m_isOpen;
	/// <summary>
	/// Indexed by titleDrawType in the int overload of DrawIconItemData; NON at 0 maps to an empty
	/// sprite name, and a value outside 0 to 7 throws IndexOutOfRangeException.
	/// </summary>
	private string[] m_titleImgName = new string[]{
		string.Empty,
		"Dialog_TitlePresentGet_F",
		"Dialog_TitleIpicPresent_F",
		"Dialog_TitleLiveStoryReward_F",
		"Dialog_TitleRankupReward_F",
		"Dialog_TitleRivalReward_F",
		"Dialog_TitleSpecialLiveReward_F",
		"Dialog_TitleStoryAttain_F"
	};

	/// <summary>
	/// OK sits in the centre when Cancel is hidden; the right position leaves room for Cancel at
	/// the same height and depth.
	/// </summary>
	Vector3 m_okButtonCenter = new Vector3(0f,-1.32f,-1);
	Vector3 m_okButtonRight = new Vector3(1.26f,-1.32f,-1);
	// Use this for initialization
	void Start () {
		//共通部分のボタンの参照を取得
		m_okButton = transform.FindChild("W_Dialog/B_DialogOK").gameObject;
		m_canselButton = transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
		// The lambdas turn each click into the name that ButtonClick compares against.
		m_okButton.GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("ok"); };
		m_canselButton.GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("cansel"); };
		GameObject IconPrefab = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		GameObject DressPrefab = (GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon");
		// Both icons are placed at the same local origin under one Icon node and overlap, so the
		// Draw methods keep only one of them active.
		m_ItemIcon = GameObject.Instantiate(IconPrefab) as GameObject;
		m_ItemIcon.name = "ItemIcon";
		m_ItemIcon.transform.SetParent(transform.FindChild("W_Dialog/ItemObject/Icon").transform);
        m_ItemIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_ItemIcon.transform.localScale = new Vector3(1f, 1f, 1f);

		// Only the item icon is initialised here; the dress icon gets Init with its data on each
		// Draw call.
		m_ItemIcon.GetComponent<ItemIconManager>().Init(false);

		m_dressIcon = GameObject.Instantiate(DressPrefab) as GameObject;
		m_dressIcon.name = "PR_DressIcon";
		m_dressIcon.transform.SetParent(transform.FindChild("W_Dialog/ItemObject/Icon").transform);
        m_dressIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_dressIcon.transform.localScale = new Vector3(1f, 1f, 1f);

		m_titleObj = transform.FindChild("W_Dialog/TitleObject").gameObject;
		m_itemObj = transform.FindChild("W_Dialog/ItemObject").gameObject;
		m_imgTitleObj = transform.FindChild("W_Dialog/F_Title").gameObject;

		// Looked up once by object name; ButtonClick plays its sound effects through it.
		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the item icon by id and type and hides the dress icon and Cancel; the title objects
	/// and the OK position stay as the previous Draw call left them.
	/// </summary>
	public void DrawItemIcon(string text,int itemId,int itemType,onComplete callback = null){
		// Each Draw call adds one to the open-dialog count and ButtonClick removes one on the first
		// OK or Cancel press after it; further presses are ignored until the next Draw.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		GetComponent<Animator>().Play("DialogIn_AN");
		m_ItemIcon.SetActive(true);
        m_dressIcon.SetActive(false);
        m_canselButton.SetActive(false);
		transform.FindChild("W_Dialog/ItemObject/F_DialogText").GetComponent<TextMesh>().text = text;

		m_ItemIcon.GetComponent<ItemIconManager>().LoadIcon(itemId, itemType, null);
		m_callback = callback;
	}
	/// <summary>
	/// Init must run before DefaultDraw and LoadStart, since both draw from the data it stores.
	/// </summary>
	public void DrwaDressIcon(string text,DressData dressData,onComplete callback = null){
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		GetComponent<Animator>().Play("DialogIn_AN");
		m_ItemIcon.SetActive(false);
		m_dressIcon.SetActive(true);
		m_canselButton.SetActive(false);
		transform.FindChild("W_Dialog/ItemObject/F_DialogText").GetComponent<TextMesh>().text = text;
		m_dressIcon.GetComponent<DressIconManager>().Init(dressData);
		m_dressIcon.GetComponent<DressIconManager>().DefaultDraw(0, false);
		m_dressIcon.GetComponent<DressIconManager>().LoadStart (null);

		m_callback = callback;
	}

	/// <summary>
	/// Resets the whole layout (titles and Cancel hidden, OK and item object centred), so callers
	/// can adjust it afterwards.
	/// </summary>
	public void DrawIconItemData(string text, ItemData itemData, onComplete callback = null){
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		GetComponent<Animator>().Play("DialogIn_AN");
        m_ItemIcon.SetActive(false);
		m_dressIcon.SetActive(false);
		m_titleObj.SetActive(false);
		m_canselButton.SetActive(false);
		m_imgTitleObj.SetActive (false);
		m_okButton.transform.localPosition = m_okButtonCenter;

		string itemName = itemData.idIn;
		string infoText = itemData.idId;

		// An idIt of 3 shows the item through the dress icon; any other value uses the item icon.
		if (itemData.idIt == 3)
		{
			m_dressIcon.SetActive(true);
			m_dressIcon.GetComponent<DressIconManager>().Init(itemData);
			m_dressIcon.GetComponent<DressIconManager>().DrawItem(false);
			m_dressIcon.GetComponent<DressIconManager>().LoadStartItemData(null);
			
		}
		else
		{
			m_ItemIcon.SetActive(true);
			m_ItemIcon.GetComponent<ItemIconManager>().LoadIcon(itemData, null, false);
		}

		// Concatenates the idIgu count with the unit name from GlobalManager, so an idIgu of 3
		// gives "3" followed by that unit name.
		string restMoneyText = string.Empty + itemData.idIgu + SingletonMonoBehaviour<GlobalManager>.Instance.GetUnitName(itemData);
        transform.FindChild("W_Dialog/ItemObject/F_ItemName").GetComponent<TextMesh>().text = itemName;
		transform.FindChild("W_Dialog/ItemObject/F_InfoText").GetComponent<TextMesh>().text = infoText;
		transform.FindChild("W_Dialog/ItemObject/F_ItemNumer").GetComponent<TextMesh>().text = restMoneyText;
		
		m_itemObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		// Cleared first so text from an earlier dialog never carries over; the fixed entry
		// replaces it only when idIgf is 2.
		transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = string.Empty;
		if (itemData.idIgf == 2){
			transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[106];
		}

		m_callback = callback;
	}

	/// <summary>
	/// Must call DrawIconItemData first, because it hides Cancel, centres OK and writes the count;
	/// the lines after it undo those and show idInu instead of idIgu.
	/// </summary>
	public void DrawUserItemDialog(string text, ItemData itemData, onComplete callback = null){
		Debug.Log ("DrawUserItemDialog start");
		m_imgTitleObj.SetActive(false);
		DrawIconItemData(text, itemData, callback);
		m_canselButton.SetActive(true);	//キャンセルのオン
		m_okButton.transform.localPosition = m_okButtonRight;
		string lastMoneyText = string.Empty + itemData.idInu + SingletonMonoBehaviour<GlobalManager>.Instance.GetUnitName(itemData);
        transform.FindChild("W_Dialog/ItemObject/F_ItemNumer").GetComponent<TextMesh>().text = lastMoneyText;

		Debug.Log ("DrawUserItemDialog end");
	}

	/// <summary>
	/// Shows the title image instead of the text title, takes the unit suffix from CommonTextData
	/// (entry 7 for the dress case, 5 otherwise), and passes the info text through
	/// TextInputEnterString with 17.
	/// </summary>
	public void DrawIconItemData(int titleDrawType, ItemData itemData, onComplete callback = null){
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		GetComponent<Animator>().Play("DialogIn_AN");
		m_ItemIcon.SetActive(false);
		m_dressIcon.SetActive(false);
		m_titleObj.SetActive(false);
		m_canselButton.SetActive(false);
		m_imgTitleObj.SetActive (true);

		string itemName = itemData.idIn;
		string infoText = itemData.idId;

		string restMoneyText;
		if (itemData.idIt == 3)
		{
			m_dressIcon.SetActive(true);
			m_dressIcon.GetComponent<DressIconManager>().Init(itemData);
			m_dressIcon.GetComponent<DressIconManager>().DrawItem(false);
			m_dressIcon.GetComponent<DressIconManager>().LoadStartItemData(null);
			restMoneyText = string.Empty + itemData.idIgu + CommonTextData.TextData[7];

		}
		else
		{
			m_ItemIcon.SetActive(true);
			m_ItemIcon.GetComponent<ItemIconManager>().LoadIcon(itemData, null, false);
			restMoneyText = string.Empty + itemData.idIgu + CommonTextData.TextData[5];
		}

        transform.FindChild("W_Dialog/ItemObject/F_ItemName").GetComponent<TextMesh>().text = itemName;
        transform.FindChild("W_Dialog/ItemObject/F_InfoText").GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(infoText, 17);
        transform.FindChild("W_Dialog/ItemObject/F_ItemNumer").GetComponent<TextMesh>().text = restMoneyText;

		m_itemObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		// A titleDrawType of 2 (IPIC_PRESENT_GET) selects "Dialog_TitleIpicPresent_F".
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_imgTitleObj.transform.GetComponent<tk2dSprite>(), m_titleImgName[titleDrawType],string.Empty);
		
		transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = string.Empty;
		if (itemData.idIgf == 2){
			transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[106];
		}

		m_callback = callback;
	}

	/// <summary>
	/// The string.Empty argument picks the string overload, which hides the title object and
	/// centres the item object; this method then shows the text title and lowers the item object by
	/// 0.39 to make room.
	/// </summary>
	public void DrawReward(ItemData itemData,int rewardType,int rewardRankType,onComplete callback = null){

		Debug.Log ("rewardType = "+rewardType + " rewardRankType = "+rewardRankType);
		DrawIconItemData(string.Empty, itemData, callback);
		string titleText = string.Empty;
		if (rewardType == (int)REWARD_TYPE.SCORE){
			titleText = DialogTextData.TextData[45];
		} else if (rewardType == (int)REWARD_TYPE.COMBO){
			titleText = DialogTextData.TextData[46];
		} else if (rewardType == (int)REWARD_TYPE.CLEAR){
			titleText = DialogTextData.TextData[47];
		} else if (rewardType == (int)REWARD_TYPE.BATTLE_RANK){
			titleText = DialogTextData.TextData[164];
		}
		m_itemObj.transform.localPosition = new Vector3 (0f,-0.39f,0f);
		m_titleObj.SetActive(true);
		Debug.Log ("title = " + titleText);
		// Battle rank fills the format with getRankString; every other type uses
		// getMusicRewardRankString.
		if (rewardType == (int)REWARD_TYPE.BATTLE_RANK){
			titleText = string.Format(titleText,SingletonMonoBehaviour<GlobalManager>.Instance.getRankString(rewardRankType));
		} else {
			titleText = string.Format(titleText,SingletonMonoBehaviour<GlobalManager>.Instance.getMusicRewardRankString(rewardRankType));
		}
		m_titleObj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = titleText;
		if (rewardType == (int)REWARD_TYPE.BATTLE_RANK){
			m_titleObj.transform.FindChild("I_VSRank").gameObject.SetActive(true);
			m_titleObj.transform.FindChild("I_VSRank/Bonus").gameObject.SetActive(false);
			m_titleObj.transform.FindChild("S_Medal").gameObject.SetActive(false);
			// The rank is zero-padded to three digits, so rank 5 loads "VersusRankBig_005_I"; the
			// Bonus child and the medal are hidden.
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_titleObj.transform.FindChild("I_VSRank").GetComponent<tk2dSprite>(),string.Format("VersusRankBig_{0:D3}_I",rewardRankType),string.Empty);
		} else {
			m_titleObj.transform.FindChild("I_VSRank").gameObject.SetActive(false);
			m_titleObj.transform.FindChild("S_Medal").gameObject.SetActive(true);
			// The medal sprite uses the same padding, so rank 12 loads "Remuneration_Medal_012".
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_titleObj.transform.FindChild("S_Medal").GetComponent<tk2dSprite>(),string.Format("Remuneration_Medal_{0:D3}",rewardRankType),string.Empty);
		}
	}
	private void ButtonClick(string name){
		if (!m_isOpen){
			return;
		}
		m_isOpen = false;
        if (name == "ok") {
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			// OK plays sound effect 2 and starts the out-animation before the callback runs, so
			// the callback may open another dialog while this one fades.
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			GetComponent<Animator>().Play("DialogOut_AN");
			if (m_callback != null){
				m_callback();
			}
        }else if(name == "cansel"){
			// Cancel lowers the count and plays sound effect 3 with the same animation, but never
			// runs the callback.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			GetComponent<Animator>().Play("DialogOut_AN");
		}
    }
}
