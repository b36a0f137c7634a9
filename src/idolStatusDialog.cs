/*
 * Shows a dialog with one idol's status and the dress parts it wears, filled from a single
 * IdolAllData record. Start caches the child objects under W_Dialog, builds four dress icons from
 * a prefab and wires the tab and close buttons to ButtonClick, so Start must run before Draw. Draw
 * raises the global open-dialog count, opens on the status tab, plays the intro animation and
 * fills texts, gauges, skill stars and dress slots. The overload with a callback stores it after
 * the base Draw has cleared it. On close, ButtonClick waits until the 3D model has loaded, resets
 * the scroll, lowers the count, plays the out animation, removes the model and runs the stored
 * callback.
 */
using UnityEngine;

public class IdolStatusDialog : MonoBehaviour  {
	/// <summary>
	/// Bounds both the DressSkill array and the lookup of children DressSkill1 to DressSkill4 in
	/// Start, so raising it needs matching objects in the hierarchy.
	/// </summary>
	private static int IDOL_DRESS_SKILLMAX = 4;	//ディラのスキル個数
	/// <summary>
	/// Each skill row is expected to have children Star1 up to Star(this value), which Draw looks
	/// up by name.
	/// </summary>
	private static int IDOL_DRESS_STARMAX = 4;	//スキルの星最大個数
	/// <summary>
	/// Bounds the CoordeParts1 to CoordeParts4 lookups in Start and the idDd indices that Draw
	/// reads.
	/// </summary>
	private static int DRESS_PARTS_NUM = 4;		//ディラの最大数

	public delegate void onComplete();
	/// <summary>
	/// Set only by the two-argument Draw, cleared at the end of the one-argument Draw, and invoked
	/// once when the dialog closes.
	/// </summary>
	private onComplete m_callBack;

	/// <summary>
	/// Holds 1 or 2, matching TAB_STATE, and is written only by ChangeState.
	/// </summary>
	private int m_tabState;
	private GameObject m_statusBaseObj;
	private GameObject m_dressBaseObj;
	private GameObject m_scrollArea;
	/// <summary>
	/// Indexed by the IDOLSTATUS_OBJ values cast to int, so the array length comes from MAX.
	/// </summary>
	private GameObject[] idolStatusObj;
	StatusObj m_statusObj;
	DressObj[] m_dressObj;
	private Load3dCharAdapter m_load3dChar;
	private BGMEffectManager m_soundManager;
	/// <summary>
	/// True from Draw until the first accepted close, so repeated close taps cannot run the close
	/// steps twice.
	/// </summary>
	private bool m_isOpen;
	/// <summary>
	/// Member order gives the array slots in idolStatusObj; MAX must stay last because it sets the
	/// array size.
	/// </summary>
	enum IDOLSTATUS_OBJ{
		F_TitleText,
		B_Status,
		B_Dress,
		B_StatusOn,
		B_DressOn,
		Character2D,
		Character3D,
		B_DialogClose,
		MAX,
	};
	enum TAB_STATE{
		STATUS = 1,	//ステータスタブ選択時
		DRESS = 2,	//ディレスタブ選択時
	};

	//ステータスに表示させる画像類
	class StatusObj
	{
		public GameObject F_IdolRank;
		public GameObject	BondsLevel;
		public GameObject F_BondsLevelNum;
		public GameObject F_AppealPoint;
		/// <summary>
		/// Five entries in the order Cute, Pop, Cool, Pure, Sexy, matched by index to the
		/// attGaugeNum, attNum and attBondNum arrays in Draw.
		/// </summary>
		public GameObject[] AttributeGauge;
		public GameObject F_CharmBonusNum;
		public GameObject IdolSkill;
		public GameObject IdolSkillDetail;
		public GameObject IdolSkillLevel;
		public GameObject[] DressSkill;
		public GameObject F_Profile;
	}
	//ディレスの表示に使う画像類
	class DressObj
	{
		public GameObject PR_DressIcon;
		public GameObject F_PartsName;
		public GameObject F_AppealPoint;
		public GameObject F_CharmBonus;
		public GameObject F_SkillName;
		public GameObject I_Star;
		public GameObject S_SkillBase;
		public GameObject F_Detail;
		public GameObject F_Series;
		public GameObject S_BrandBase;
		public GameObject HideObject;
	};
	// Use this for initialization
	void Start () 
	{
		// Transform.FindChild returns null for a missing path, so any renamed child makes the
		// .gameObject access throw here.
		m_statusBaseObj = transform.FindChild("W_Dialog/StatusObj").gameObject;
		m_dressBaseObj = transform.FindChild("W_Dialog/DressObj").gameObject;

		m_load3dChar = new Load3dCharAdapter();
		m_load3dChar.Init();

		idolStatusObj = new GameObject[(int)IDOLSTATUS_OBJ.MAX];
		idolStatusObj[(int)IDOLSTATUS_OBJ.F_TitleText] = transform.FindChild("W_Dialog/F_TitleText").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_Status] = transform.FindChild("W_Dialog/B_Status").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_Dress] = transform.FindChild("W_Dialog/B_Dress").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_StatusOn] = transform.FindChild("W_Dialog/B_StatusOn").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_DressOn] = transform.FindChild("W_Dialog/B_DressOn").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.Character2D] = transform.FindChild("W_Dialog/2DCharacter").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.Character3D] = transform.FindChild("W_Dialog/3DCharacter").gameObject;
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_DialogClose] = transform.FindChild("W_Dialog/B_DialogClose").gameObject;
		// The loader component is added at runtime so Draw can call Load on the 2D character.
		idolStatusObj[(int)IDOLSTATUS_OBJ.Character2D].AddComponent<LoadAssetSpriteManager>();

		// Each button passes a fixed string that ButtonClick compares against.
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_Status].GetComponent<tk2dUIItem>().OnClick += delegate(){
			ButtonClick("status");
		};

		idolStatusObj[(int)IDOLSTATUS_OBJ.B_Dress].GetComponent<tk2dUIItem>().OnClick += delegate(){
			ButtonClick("dress");
		};
		
		idolStatusObj[(int)IDOLSTATUS_OBJ.B_DialogClose].GetComponent<tk2dUIItem>().OnClick += delegate(){
			ButtonClick("close");
		};

		// Kept so the close branch can reset the scroll content and bar.
		m_scrollArea = m_statusBaseObj.transform.FindChild ("ScrollArea").gameObject;

		m_statusObj = new StatusObj ();
		m_statusObj.F_IdolRank = m_statusBaseObj.transform.FindChild ("F_IdolRank").gameObject;
		m_statusObj.BondsLevel = m_statusBaseObj.transform.FindChild ("BondsLevel").gameObject;
		m_statusObj.F_BondsLevelNum = m_statusBaseObj.transform.FindChild ("BondsLevel/F_BondsLevelNum").gameObject;
		m_statusObj.F_AppealPoint = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/F_AppealPoint").gameObject;
		m_statusObj.AttributeGauge = new GameObject[5];
		m_statusObj.AttributeGauge [0] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/AttributeGauge/CuteGauge").gameObject;
		m_statusObj.AttributeGauge [1] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/AttributeGauge/PopGauge").gameObject;
		m_statusObj.AttributeGauge [2] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/AttributeGauge/CoolGauge").gameObject;
		m_statusObj.AttributeGauge [3] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/AttributeGauge/PureGauge").gameObject;
		m_statusObj.AttributeGauge [4] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/AppealPoint/AttributeGauge/SexyGauge").gameObject;
		m_statusObj.F_CharmBonusNum = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/CharmBornus/F_CharmBonusNum").gameObject;
		m_statusObj.IdolSkill = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/IdolSkill/IdolSkill").gameObject;
		m_statusObj.IdolSkillDetail = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/IdolSkill/IdolSkillDetail").gameObject;
		m_statusObj.IdolSkillLevel = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/IdolSkill/IdolSkillLevel").gameObject;
		m_statusObj.DressSkill = new GameObject[IDOL_DRESS_SKILLMAX];
		for (int i = 0; i < IDOL_DRESS_SKILLMAX; i++)
		{
			m_statusObj.DressSkill [i] = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/DressSkill/DressSkill" + (i+1)).gameObject;
		}
		m_statusObj.F_Profile = m_statusBaseObj.transform.FindChild ("ScrollArea/Content/SimpleProfile/IdolSkill").gameObject;

		//ドレスパーツ初期化
		GameObject singleDressObj = (GameObject)Resources.Load ("Prefabs/Icon/PR_DressIcon");
		m_dressObj = new DressObj[DRESS_PARTS_NUM];
		for (int i = 0; i < DRESS_PARTS_NUM; i++)
		{
			GameObject addDress = (GameObject)Instantiate (singleDressObj);
			// Instantiate names the copy with a "(Clone)" suffix, so it is renamed so that the
			// FindChild path below can find it under its CoordeParts parent.
			addDress.name ="PR_DressIcon";
			addDress.transform.SetParent(m_dressBaseObj.transform.FindChild("CoordeParts" + (i+1)).transform);
			// Set after parenting, so the position is relative to the CoordeParts slot.
			addDress.transform.localPosition = new Vector3(-4.284013f,1.210f,-0.26f);
			m_dressObj[i] = new DressObj();
			m_dressObj[i].PR_DressIcon = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/PR_DressIcon").gameObject;
			m_dressObj[i].F_PartsName = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/F_PartsName").gameObject;
			m_dressObj[i].F_AppealPoint = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo1/F_AppealPoint").gameObject;
			m_dressObj[i].F_CharmBonus = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo1/F_CharmBonus").gameObject;
			m_dressObj[i].F_SkillName = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo1/F_SkillName").gameObject;
			m_dressObj[i].I_Star = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo1/I_Star").gameObject;
			m_dressObj[i].S_SkillBase = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo1/S_SkillBase").gameObject;
			m_dressObj[i].F_Detail = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo2/F_Detail").gameObject;
			m_dressObj[i].F_Series = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo2/F_Series").gameObject;
			m_dressObj[i].S_BrandBase = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/DressInfo2/S_BrandBase").gameObject;
			m_dressObj[i].HideObject = m_dressBaseObj.transform.FindChild("CoordeParts"+(i+1)+"/HideObject").gameObject;
		}
		// Requires an active object named SoundManager in the scene with a BGMEffectManager
		// component.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}
	// Update is called once per frame
	void Update ()
	{
	}

	// 表示データの受取
	public void Draw(IdolAllData idolAllData)
	{
		//ダイアログが開かれている数を増やす
		GlobalManager.Instance.g_dialogOpenCount ++;
		// Set before anything else so the close button is accepted once for this Draw.
		m_isOpen = true;
		// Every Draw starts on the status tab, whichever tab was shown last.
		ChangeState(1);
		transform.GetComponent<Animator>().Play("DialogIn_AN");
		// DataSet fills the appeal, bond, charm and per-attribute arrays read further down.
		IdolStatusSettingManager isetManager = new IdolStatusSettingManager();
		//アイドルのステータスデータを各部位に振り分ける
		isetManager.DataSet((IdolDetailData)idolAllData,0);

		//テキストを反映
		idolStatusObj[(int)IDOLSTATUS_OBJ.F_TitleText].GetComponent<TextMesh>().text = IdolNameTextData.IdolName[idolAllData.idIi];

		//2Dキャラ読み込み用のスプライトレンダラーリセット
		idolStatusObj[(int)IDOLSTATUS_OBJ.Character2D].GetComponent<SpriteRenderer>().sprite = null;
		//2Dキャラ読み込み
		idolStatusObj[(int)IDOLSTATUS_OBJ.Character2D].GetComponent<LoadAssetSpriteManager>()
			.Load(GlobalManager.Instance.GetAssetFileName(22,idolAllData.idIi,idolAllData.idIs),GlobalManager.Instance.GetPrefabFilename(22,idolAllData.idIi,idolAllData.idIs) , 0);

		//3Dキャラ読み込み
		m_load3dChar.Load(idolAllData.idMd, new Vector3(0.0f,0.0f,0.0f), idolStatusObj[(int)IDOLSTATUS_OBJ.Character3D], delegate() {
			// Load3DEnd ignores its argument and only scales the loaded model.
			Load3DEnd(idolAllData.idMd);});

		//星レアリティ表示

		GlobalManager.Instance.setTk2dSprite( m_statusObj.F_IdolRank.transform.GetComponent<tk2dSprite>(),string.Format("IdolRankB_{0:D3}",idolAllData.idIr),string.Empty);
		// The cast happens before the division so that integer division does not round to zero,
		// e.g. 45 gives a bar value of 0.45.
		m_statusObj.BondsLevel.transform.GetComponent<tk2dUIProgressBar> ().Value = (float)idolAllData.iadIle [2] / 100;
		m_statusObj.F_BondsLevelNum.transform.GetComponent<tk2dTextMesh>().text = idolAllData.idIl.ToString();
		// Shows base appeal plus bond appeal as one number, e.g. 1200 and 300 show "1500".
		m_statusObj.F_AppealPoint.transform.GetComponent<tk2dTextMesh>().text = "" + (isetManager.appeal + isetManager.appealBond);
		m_statusObj.F_CharmBonusNum.transform.GetComponent<tk2dTextMesh>().text = isetManager.charm.ToString ();

		m_statusObj.IdolSkill.transform.GetComponent<TextMesh>().text = idolAllData.iadIsn;
		m_statusObj.IdolSkillDetail.transform.GetComponent<TextMesh>().text = idolAllData.iadIst;
		m_statusObj.IdolSkillLevel.transform.GetComponent<TextMesh>().text = "Lv." + idolAllData.iadIsl;
		//パラメータ表示横バー
		for (int i = 0; i < m_statusObj.AttributeGauge.Length; i++)
		{
			m_statusObj.AttributeGauge [i].transform.GetComponent<tk2dUIProgressBar> ().Value = isetManager.attGaugeNum [i];
			// Shows the total followed by the bond part, e.g. attNum 80 and attBondNum 20 show
			// "100(+20)".
			m_statusObj.AttributeGauge [i].transform.FindChild ("Point").GetComponent<tk2dTextMesh> ().text = "" + (isetManager.attNum [i] + isetManager.attBondNum [i])+ "(+" + isetManager.attBondNum [i] + ")";
		}

		// Reads column 7 of this idol's row in the profile table.
		m_statusObj.F_Profile.GetComponent<TextMesh>().text = "" + IdolProfTextData.IdolProfText[idolAllData.idIi,7];

		//選択したアイドルのディレスに基づいてスキルの表示を更新
		for (int i = 0; i < IDOL_DRESS_SKILLMAX; i++)
		{
			// Every slot is hidden first. Only indices below cdDsi.Length are shown again, and a
			// null cdDsi leaves all four hidden.
			m_statusObj.DressSkill [i].SetActive (false);
			if(idolAllData.iddCd.cdDsi != null)
				if (i < idolAllData.iddCd.cdDsi.Length) {
					m_statusObj.DressSkill [i].SetActive (true);
					Debug.Log("dressType = "+idolAllData.iddCd.cdDsi[i]);
					//スキル枠
					GlobalManager.Instance.setTk2dSlicedSprite(m_statusObj.DressSkill [i].transform.FindChild ("S_SkillBase").transform.GetComponent<tk2dSlicedSprite>(),string.Format("Idol_SkillBase_{0:D3}_S",idolAllData.iddCd.cdDsi[i]),string.Empty);

					//スキル名
					m_statusObj.DressSkill[i].transform.FindChild("F_SkillName").transform.GetComponent<TextMesh>().text = ""
						+SkillTextData.SkillNameData[idolAllData.iddCd.cdDsi[i]];

					//スキルの内容
					m_statusObj.DressSkill [i].transform.FindChild ("F_SkillEfficacy").transform.GetComponent<TextMesh> ().text = "" 
						+ idolAllData.iddCd.cdDst [i];
					
					// cdDsl packs two digits: tens are full stars and ones pick the sprite for the
					// next star. For 23, starNum is 2, stars 1 and 2 get sprite 004, star 3 gets
					// 003 and star 4 keeps 000. starNum also selects the level sprite.
					int starNum = idolAllData.iddCd.cdDsl [i] / 10;
					GlobalManager.Instance.setTk2dSprite(m_statusObj.DressSkill [i].transform.FindChild ("F_Level").transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillLevel_{0:D3}_F",starNum),string.Empty);
					//レベル値と星画像表示

					//星の表示
					for (int j = 0; j < IDOL_DRESS_STARMAX; j++) {
						// Resets every star to sprite 000 so that stars from an earlier Draw do
						// not remain on slots past the partial one.
						GlobalManager.Instance.setTk2dSprite(m_statusObj.DressSkill [i].transform.FindChild ("Star" + (j + 1)).transform.GetComponent<tk2dSprite>(),string.Format("Idol_SkillStar_{0:D3}_S",0),string.Empty);
					}
					
					for (int j = 0; j < IDOL_DRESS_STARMAX; j++) {
						if (j < starNum) {
							GlobalManager.Instance.setTk2dSprite(m_statusObj.DressSkill [i].transform.FindChild ("Star" + (j + 1)).transform.GetComponent<tk2dSprite>(),string.Format("Idol_SkillStar_{0:D3}_S",4),string.Empty);
						} else {
							int lastStarNum = (idolAllData.iddCd.cdDsl [i] % 10);
							GlobalManager.Instance.setTk2dSprite(m_statusObj.DressSkill [i].transform.FindChild ("Star" + (j + 1)).transform.GetComponent<tk2dSprite>(),string.Format("Idol_SkillStar_{0:D3}_S",lastStarNum),string.Empty);
							// Only one partial star is drawn; from 40 upward every star is full
							// and this branch is never reached.
							break;
						}
					}
				}
		}

		//ドレスを表示
		for (int i = 0; i < DRESS_PARTS_NUM; i++) {
			//データに内容があれば表示する
			if(idolAllData.iddCd.idDd[i].GetDataCheck()){
				//枠を表示
				m_dressObj[i].HideObject.SetActive(false);
				//アイテムを表示
				m_dressObj[i].PR_DressIcon.SetActive(true);

				//アイテムアイコンを初期化
				DressIconManager drIcon = m_dressObj[i].PR_DressIcon.GetComponent<DressIconManager>();
				// The order is Init with the dress data, then LoadStart for the image, then
				// DefaultDraw.
				drIcon.Init(idolAllData.iddCd.idDd[i]);
				//アイテムアイコンの画像を読み込み
				drIcon.LoadStart();
				drIcon.DefaultDraw(1,false);

				// The fields below are read only when GetDataCheck passed, so empty slots keep
				// their old text hidden under HideObject.
				m_dressObj[i].F_PartsName.GetComponent<TextMesh>().text = idolAllData.iddCd.idDd[i].ddDn;
				m_dressObj[i].F_AppealPoint.GetComponent<tk2dTextMesh>().text = idolAllData.iddCd.idDd[i].ddDap.ToString();
				m_dressObj[i].F_CharmBonus.GetComponent<tk2dTextMesh>().text = idolAllData.iddCd.idDd[i].ddDch.ToString();

				m_dressObj[i].F_SkillName.GetComponent<TextMesh>().text =
					SkillTextData.SkillNameData[idolAllData.iddCd.idDd[i].ddDst];
				GlobalManager.Instance.setTk2dSprite(m_dressObj[i].I_Star.GetComponent<tk2dSprite>(),string.Format("Idol_SkillStar_{0:D3}_S",idolAllData.iddCd.idDd[i].ddSv),string.Empty);
				GlobalManager.Instance.setTk2dSlicedSprite(m_dressObj[i].S_SkillBase.transform.GetComponent<tk2dSlicedSprite>(),string.Format("Idol_SkillBase_{0:D3}_S",idolAllData.iddCd.idDd[i].ddDst),string.Empty);

				m_dressObj[i].F_Detail.GetComponent<TextMesh>().text = idolAllData.iddCd.idDd[i].ddDd;
				// ddDb indexes both the brand name table and the Coorde_Brand sprite name.
				m_dressObj[i].F_Series.GetComponent<TextMesh>().text = BrandTextData.BrandNameData[idolAllData.iddCd.idDd[i].ddDb];
				GlobalManager.Instance.setTk2dSlicedSprite(m_dressObj[i].S_BrandBase.transform.GetComponent<tk2dSlicedSprite>(),string.Format("Coorde_Brand_{0:D3}",idolAllData.iddCd.idDd[i].ddDb),string.Empty);
			}else{
				//データに何もなかったら、枠も何もすべて非表示
				m_dressObj[i].HideObject.SetActive(true);
				//枠が星表示のままだとコルーチンの処理が終わらず引っかかるので
				//ドレスアイコンの方を非表示
				m_dressObj[i].PR_DressIcon.SetActive(false);
			}

		}

		//コールバックの初期化
		m_callBack = null;
	}

	public void Draw(IdolAllData idolAllData,onComplete callback)
	{
		// The base Draw clears m_callBack at its end, so the callback must be stored after it
		// returns.
		Draw( idolAllData );
		//コールバック設定
		m_callBack = callback;
	}

	//タブステート初期化
	private void ChangeState(int state){
		// Hides both panels and both highlight buttons, then shows the pair for the state. Any
		// value other than 1 or 2 leaves everything hidden.
		m_tabState = state;
		m_statusBaseObj.SetActive (false);
		m_dressBaseObj.SetActive (false);
		idolStatusObj [(int)IDOLSTATUS_OBJ.B_StatusOn].SetActive (false);
		idolStatusObj [(int)IDOLSTATUS_OBJ.B_DressOn].SetActive (false);
			if (m_tabState == (int) TAB_STATE.STATUS) {
				m_statusBaseObj.SetActive (true);
				idolStatusObj [(int)IDOLSTATUS_OBJ.B_StatusOn].SetActive (true);
			} else if (m_tabState == (int) TAB_STATE.DRESS) {
				m_dressBaseObj.SetActive (true);
				idolStatusObj [(int)IDOLSTATUS_OBJ.B_DressOn].SetActive (true);
		}
	}

	//ボタン押された時
	private void ButtonClick(string name){
		// Compares against the fixed strings passed by the delegates wired in Start.
		if(name == "status"){
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int) GlobalManager.SE_FILE_NAME.SE_002),false,100);
			ChangeState(1);
		}
		else if (name == "dress") {
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int) GlobalManager.SE_FILE_NAME.SE_002),false,100);
			ChangeState (2);
		} else if (name == "close") {
			//ロード中はクローズさせない
			if(!m_load3dChar.LoadCheck()){
				return;
			}
			// Checked after the load check, so a tap during loading leaves m_isOpen unchanged.
			if(!m_isOpen){
				return;
			}
			m_isOpen = false;
			//ロード終わり処理
			//タブ選択及びスクロールの位置を戻す
			m_scrollArea.GetComponent<tk2dUIScrollableArea> ().contentContainer.transform.localPosition = new Vector3(0.0f,0.0f,-0.1f);
			// Moves the bar to zero without raising its scroll event, so the content position set
			// above is not changed again.
			m_scrollArea.GetComponent<tk2dUIScrollableArea> ().scrollBar.SetScrollPercentWithoutEvent(0.0f);
			// Draw raises this count on every call; only the first close after it lowers it
			// again, later close taps return above.
			GlobalManager.Instance.g_dialogOpenCount --;

			//音の再生
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int) GlobalManager.SE_FILE_NAME.SE_003),false,100);
			// The out animation starts before the model is removed and the callback runs.
			transform.GetComponent<Animator>().Play("DialogOut_AN");
			m_load3dChar.Remove();
			if(m_callBack != null){
				// Runs last, after the count is lowered and the model is removed.
				m_callBack();
			}
		}
	}

	void Load3DEnd(ModelData modeldata)
	{
		// Doubles the model scale on every load. The modeldata parameter is not used.
		m_load3dChar.getGameCharacterManager().SetCharacterScale(new Vector3(2,2,2));
	}

}
