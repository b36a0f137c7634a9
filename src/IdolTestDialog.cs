/*
 * Shows an idol rank-up confirmation dialog. Start finds the parts under W_Dialog, wires the OK
 * and cancel buttons, builds a Character2D holder and three item icon slots, and adds the request
 * component. Draw must come after Start: it raises the shared open-dialog count, plays the in
 * animation, and fills the rank sprites, skill texts, coin cost and required items from the given
 * data. OK fills the request with the user, world and session ids plus the idol id and connects;
 * the connect callback stores the result JSON globally, lowers the count and fades to the IdolTest
 * scene. Cancel lowers the count and plays the out animation.
 */
using UnityEngine;

public class IdolTestDialog : MonoBehaviour {

	/// <summary>
	/// Indexed by IDOL_TEST_OBJ and sized MAX; Start fills every slot.
	/// </summary>
	private GameObject[]	m_idolTestObj;
	private GameObject		m_2DcharObj;

	/// <summary>
	/// These values index m_idolTestObj, and MAX gives its size. A new entry must go before MAX and
	/// must also be looked up in Start.
	/// </summary>
	private enum IDOL_TEST_OBJ {
		CharacterSprite,
		IdolRankBefore_F,
		IdolRankAfter_F,
		F_NeedCoin,
		IdolSkillBefore_F,
		IdolSkillAfter_F,
		B_DialogCancel,
		B_DialogOK,
		F_TitleText,
		F_DialogText,
		MAX
	}

	/// <summary>
	/// One per item slot: the Icon holder, two number labels, and the ItemIconManager of the prefab
	/// clone placed under Icon.
	/// </summary>
	private class ItemIconSetObj {
		public GameObject Icon;
		public GameObject F_ItemNumberLeft;
		public GameObject F_ItemNumberRight;
		public ItemIconManager m_itemIconManager;
	}
	/// <summary>
	/// Draw reads irdIi[i] and irdIn[i] for i from 0 to 2, so those arrays need at least three
	/// entries. W_Dialog also needs children ItemIcon1 to ItemIcon3.
	/// </summary>
	private const int 		ICON_MAX		= 3;
	private ItemIconSetObj[]	m_itemIconObj;
	private idolRankupUpdateMethodConnect	m_idolRankupUpdateMethod;

	private IdolRankupData	m_idolRankupData = null;
	private BGMEffectManager	m_soundManager;
	/// <summary>
	/// Set by Draw and cleared on close. Cancel checks it so that a repeated cancel does not lower
	/// g_dialogOpenCount twice.
	/// </summary>
	private bool		m_isOpen;

	// Use this for initialization
	void Start()
	{
		m_idolTestObj = new GameObject[(int)IDOL_TEST_OBJ.MAX];
		m_idolTestObj[(int)IDOL_TEST_OBJ.CharacterSprite]	= transform.FindChild("W_Dialog/CharacterSprite").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolRankBefore_F]	= transform.FindChild("W_Dialog/IdolRankBefore_F").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolRankAfter_F]	= transform.FindChild("W_Dialog/IdolRankAfter_F").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.F_NeedCoin]		= transform.FindChild("W_Dialog/F_NeedCoin").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolSkillBefore_F]	= transform.FindChild("W_Dialog/IdolSkillBefore_F").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolSkillAfter_F]	= transform.FindChild("W_Dialog/IdolSkillAfter_F").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.B_DialogCancel]	= transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.B_DialogOK]		= transform.FindChild("W_Dialog/B_DialogOK").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.F_TitleText]		= transform.FindChild("W_Dialog/F_TitleText").gameObject;
		m_idolTestObj[(int)IDOL_TEST_OBJ.F_DialogText]		= transform.FindChild("W_Dialog/F_DialogText").gameObject;

		// The cancel button sends "cansel", the exact string ButtonClick compares against.
		m_idolTestObj[(int)IDOL_TEST_OBJ.B_DialogCancel].transform.GetComponent<tk2dUIItem>().OnClick += delegate {
			ButtonClick("cansel");
		};
		
		m_idolTestObj[(int)IDOL_TEST_OBJ.B_DialogOK].transform.GetComponent<tk2dUIItem>().OnClick += delegate {
			ButtonClick("ok");
		};

		// An empty object placed at CharacterSprite's origin on the UI layer. Its Char2DManager is
		// initialised per idol in Draw.
		m_2DcharObj = new GameObject();
		m_2DcharObj.transform.parent = m_idolTestObj[(int)IDOL_TEST_OBJ.CharacterSprite].transform;
		m_2DcharObj.transform.localPosition = Vector3.zero;

		m_2DcharObj.layer = LayerMask.NameToLayer("UI");
		m_2DcharObj.name = "Character2D";
		m_2DcharObj.AddComponent<Char2DManager>();

		GameObject itemIconBase = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		m_itemIconObj = new ItemIconSetObj[ICON_MAX];
		for( int i=0; i<m_itemIconObj.Length; i++ ) {
			Debug.Log("i = " + i + " name = W_Dialog/ItemIcon" + (i+1) + "/Icon");
			m_itemIconObj[i] = new ItemIconSetObj();
			// Slot i maps to the child ItemIcon(i+1), so slot 0 uses W_Dialog/ItemIcon1.
			m_itemIconObj[i].Icon = transform.FindChild("W_Dialog/ItemIcon"+(i+1)+"/Icon").gameObject;
			m_itemIconObj[i].F_ItemNumberLeft  = transform.FindChild("W_Dialog/ItemIcon"+(i+1)+"/F_ItemNumberLeft").gameObject;
			m_itemIconObj[i].F_ItemNumberRight = transform.FindChild("W_Dialog/ItemIcon"+(i+1)+"/F_ItemNumberRight").gameObject;
			GameObject itemIconObj = Instantiate(itemIconBase) as GameObject;
			itemIconObj.name = "PR_ItemIcon";
			itemIconObj.transform.SetParent(m_itemIconObj[i].Icon.transform);
			itemIconObj.transform.localPosition	= new Vector3(0f, 0f, 0f);
			itemIconObj.transform.localScale	= new Vector3(1f, 1f, 1f);
			m_itemIconObj[i].m_itemIconManager = m_itemIconObj[i].Icon.transform.FindChild("PR_ItemIcon").GetComponent<ItemIconManager>();
			m_itemIconObj[i].m_itemIconManager.Init(false);
			
		}

		// The component is added here, and ButtonClick fills its m_data before each connect.
		gameObject.AddComponent<idolRankupUpdateMethodConnect>();
		m_idolRankupUpdateMethod = GetComponent("idolRankupUpdateMethodConnect") as idolRankupUpdateMethodConnect;

		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	public void Draw(IdolRankupData idolRankupData, ItemData[] itemDataArr) {
		
		// Each Draw must be matched by exactly one decrement. That comes either from cancel or
		// from IdolRankUpUpdateMethodEnd after OK.
		GlobalManager.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		
		m_idolRankupData = idolRankupData;

		GetComponent<Animator>().Play("DialogIn_AN");

		m_2DcharObj.GetComponent<Char2DManager>().Init(idolRankupData.idIi, 1, 0);

		m_idolTestObj[(int)IDOL_TEST_OBJ.F_TitleText].GetComponent<TextMesh>().text		= DialogTextData.TextData[38];
		m_idolTestObj[(int)IDOL_TEST_OBJ.F_DialogText].GetComponent<TextMesh>().text		= DialogTextData.TextData[24];

		// D3 pads the rank to three digits. For idIr = 5, the before sprite is IdolRankB_005 and
		// the after sprite is IdolRankB_006.
		GlobalManager.Instance.setTk2dSprite(m_idolTestObj[(int)IDOL_TEST_OBJ.IdolRankBefore_F].GetComponent<tk2dSprite>(), string.Format("IdolRankB_{0:D3}", idolRankupData.idIr), string.Empty);
		GlobalManager.Instance.setTk2dSprite(m_idolTestObj[(int)IDOL_TEST_OBJ.IdolRankAfter_F].GetComponent<tk2dSprite>(),  string.Format("IdolRankB_{0:D3}", idolRankupData.idIr+1), string.Empty);

		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolSkillBefore_F].GetComponent<TextMesh>().text = idolRankupData.iadIst;
		m_idolTestObj[(int)IDOL_TEST_OBJ.IdolSkillAfter_F].GetComponent<TextMesh>().text  = idolRankupData.irdIst;
		m_idolTestObj[(int)IDOL_TEST_OBJ.F_NeedCoin].GetComponent<tk2dTextMesh>().text	  = "" + idolRankupData.irdUc;

		// Slots whose id is 0 are skipped and keep whatever an earlier Draw put there. For a
		// filled slot, the left label shows idInu from the matching itemDataArr entry and the
		// right label shows irdIn[i].
		for(int i=0; i<ICON_MAX; i++) {
			if(idolRankupData.irdIi[i] != 0) {
				ItemData itemdata = IconDataGet(itemDataArr,idolRankupData.irdIi[i]);
				m_itemIconObj[i].m_itemIconManager.LoadIcon(itemdata.idIi, itemdata.idIt, null);
				m_itemIconObj[i].F_ItemNumberLeft.GetComponent<tk2dTextMesh>().text  = "" + itemdata.idInu;
				m_itemIconObj[i].F_ItemNumberRight.GetComponent<tk2dTextMesh>().text = "" + idolRankupData.irdIn[i];
			}
		}
	}

	/// <summary>
	/// Scans the whole array without stopping, so when several entries share the id the last one
	/// wins. Returns null when no entry matches.
	/// </summary>
	private ItemData IconDataGet(ItemData[] itemDataArr, int id ) {
		ItemData ret = null;
		for(int i=0; i<itemDataArr.Length; i++ ) {
			if(id == itemDataArr[i].idIi) {
				ret = itemDataArr[i];
			}
		}
		return ret;
	}

	private void ButtonClick(string name) {
		if( name == "ok" ) {

			//SE
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

			// The ids are copied from GlobalManager just before each connect, so every request
			// carries the current session values.
			m_idolRankupUpdateMethod.m_data.creqUi = GlobalManager.Instance.UserId;
			m_idolRankupUpdateMethod.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_idolRankupUpdateMethod.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_idolRankupUpdateMethod.m_data.ireqIi = m_idolRankupData.idIi;
			m_idolRankupUpdateMethod.connect(IdolRankUpUpdateMethodEnd, true);
		}

		else if( name == "cansel" ) {
			if( !m_isOpen ) {
				return;
			}
			m_isOpen = false;

			GlobalManager.Instance.g_dialogOpenCount--;

			//SE
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);

			GetComponent<Animator>().Play("DialogOut_AN");
		}
	}

	/// <summary>
	/// Runs when the connect finishes. The dialog counts as open while the request is in flight,
	/// and only here are m_isOpen and the count cleared.
	/// </summary>
	private void IdolRankUpUpdateMethodEnd() {

		m_isOpen = false;
		GlobalManager.Instance.g_dialogOpenCount--;
		GlobalManager.Instance.g_jsonData = m_idolRankupUpdateMethod.resultData;
		Debug.Log("jsonData = " + GlobalManager.Instance.g_jsonData["ideuresIl"]);
		// The wait flag is set before the fade to IdolTest starts.
		FadeInOut.SceneChangeWaitFlagSetting(true);

		FadeInOut.LoadSceneFade("IdolTest", 0.5f, Color.white);
	}
}
