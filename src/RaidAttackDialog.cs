/*
 * Shows one raid boss entry from a support-list response in a dialog, counts its remaining time
 * down each frame, and starts a battle with the chosen attack type. Start has to run before Draw,
 * because Draw writes into the list prefab instance that Start creates. Draw copies one row out of
 * the response's parallel arrays, keeps the raid id and remaining time, and sets m_openFlg so that
 * Update begins the countdown. Every button routes through ButtonClick; the attack buttons go on
 * to ConnectStart, which checks time, then stamina, then stores battle data on GlobalManager and
 * fades to the battle scene.
 */
using UnityEngine;

public class RaidAttackDialog : MonoBehaviour
{
	/// <summary>
	/// Indices into m_obj; MAX gives the array length.
	/// </summary>
	enum OBJ_TYPE {
		ListObject = 0,
		B_DialogCancel,
		FirstAttack,
		AttackButton,
		MAX,
	};

	// 受付レスポンス格納変数
	EventRaidSupportResponse m_eventRaidSupportResponse;
	GameObject[]	m_obj;
	GameObject		m_listObjBase;
	GameObject		m_listObj;
	long			m_raidId;
	/// <summary>
	/// Remaining seconds for the shown raid; Update lowers it while open, and ConnectStart refuses
	/// to attack once it is zero or below.
	/// </summary>
	float			m_time;
	/// <summary>
	/// Set by Draw and cleared by the cancel button; Update counts down only while it is true.
	/// </summary>
	bool			m_openFlg;
	BGMEffectManager	m_soundManager;		// サウンドマネージャ
	UserStatus		m_userStatus;
	GameObject m_dialog0002;

	// Use this for initialization
	void Start ()
	{
		// サウンドマネージャ取得
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		// プレハブの読み込み
		m_listObjBase = (GameObject)Resources.Load("Prefabs/List/PR_SupportList");
		m_userStatus = GameObject.Find("UIScripts").transform.GetComponent<UserStatus>();
		m_dialog0002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002");

		// プレハブ用のメモリ確保
		m_obj = new GameObject[(int)OBJ_TYPE.MAX];
		m_obj[(int)OBJ_TYPE.ListObject]		= transform.FindChild("W_Dialog/ListObject").gameObject;
		m_obj[(int)OBJ_TYPE.B_DialogCancel]	= transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
		m_obj[(int)OBJ_TYPE.FirstAttack]	= transform.FindChild("W_Dialog/FirstAttack").gameObject;
		m_obj[(int)OBJ_TYPE.AttackButton]	= transform.FindChild("W_Dialog/AttackButton").gameObject;
		
		// プレハブの生成
		m_listObj = Instantiate(m_listObjBase) as GameObject;
		m_listObj.transform.SetParent(m_obj[(int)OBJ_TYPE.ListObject].transform);
		m_listObj.transform.localPosition = new Vector3(0, 0, -1.0f);
		
		// 各ボタンオブジェクトのタッチイベント設定
		m_obj[(int)OBJ_TYPE.B_DialogCancel].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("B_DialogCancel"); };
		m_obj[(int)OBJ_TYPE.FirstAttack].transform.FindChild("B_FirstAttack").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("B_FirstAttack"); };
		m_obj[(int)OBJ_TYPE.AttackButton].transform.FindChild("B_QuadrupleAttack").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("B_QuadrupleAttack"); };
		m_obj[(int)OBJ_TYPE.AttackButton].transform.FindChild("B_NormalAttack").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("B_NormalAttack"); };

		// Added once here, on the dialog's own GameObject.
		gameObject.AddComponent<battleStartMethodConnect>();

		// テキストの入力
		m_obj[(int)OBJ_TYPE.FirstAttack].transform.FindChild("F_Text2").GetComponent<TextMesh>().text = DialogTextData.TextData[216];

		// Starts closed so Update leaves the list text alone until Draw has filled it.
		m_openFlg = false;
	}

	// Update is called once per frame
	void Update () {
		if(true == m_openFlg) {
			// The countdown stops after the first frame that takes m_time to zero or below. The
			// display truncates toward zero, so 12.7 s shows as 12, and both 0.4 s and -0.01 s
			// show as 0.
			if(0 < m_time) {
				m_time -= Time.deltaTime;
				//残り時間表示
				m_listObj.transform.FindChild("F_TimeLimit").GetComponent<TextMesh>().text = GlobalManager.Instance.getTimeStr((int)m_time);
			}
		}
	}

	// 設定
	public void Draw(EventRaidSupportResponse eventRaidSupportResponse, float time, int index)
	{
		// ダイアログに表示する情報がレスポンスなのでそれを格納する変数に登録
		m_eventRaidSupportResponse = eventRaidSupportResponse;

		// ボス情報の取得
		m_raidId = eventRaidSupportResponse.ersresRi[index];
		// The same index is read from every parallel array, so each of them must hold an entry at
		// that position.
		int raidHp = eventRaidSupportResponse.ersresRhp[index];
		int raidMhp = eventRaidSupportResponse.ersresRmhp[index];
		
		// 残り時間を取得
		m_time = time;
		
		// HP表示
		m_listObj.transform.FindChild("Gauge").GetComponent<tk2dUIProgressBar>().Value = (float)raidHp / (float)raidMhp;
		// The bar and the text show the same numbers: 350 and 1000 give a gauge value of 0.35 and
		// the text "350/1000".
		m_listObj.transform.FindChild("F_HitPoint").GetComponent<tk2dTextMesh>().text = "" + raidHp + "/" + raidMhp;

		m_listObj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = eventRaidSupportResponse.ersresUn[index];
		
		// 残り時間表示
		m_listObj.transform.FindChild("F_TimeLimit").GetComponent<TextMesh>().text = GlobalManager.Instance.getTimeStr((int)m_time);
		
		// 参戦数
		m_listObj.transform.FindChild("F_TotalAttack").GetComponent<TextMesh>().text = "" + eventRaidSupportResponse.ersresAn[index];
		
		// ボスの名称
		m_listObj.transform.FindChild("F_BossCharacter").GetComponent<TextMesh>().text = eventRaidSupportResponse.ersresRn[index];
		
		// サポート処理
		m_listObj.transform.FindChild("S_Support").gameObject.SetActive(false);
		// The support badge is hidden first and then shown only when this entry's status is
		// complete.
		if (eventRaidSupportResponse.ersresUs[index] == (int)GlobalDefine.RaidSupportStatus.RAID_SUPPORT_COMPLETE) {
			m_listObj.transform.FindChild("S_Support").gameObject.SetActive(true);
		}
		// Both button groups are hidden here, and exactly one of them is turned back on below.
		m_obj[(int)OBJ_TYPE.FirstAttack].SetActive(false);
		m_obj[(int)OBJ_TYPE.AttackButton].SetActive(false);
		
		m_listObj.transform.FindChild("S_New").gameObject.SetActive(false);
		// Status NONE shows the new badge and the first-attack button. Any other status shows the
		// normal and quadruple attack buttons.
		if(eventRaidSupportResponse.ersresUs[index] == (int)GlobalDefine.RaidSupportStatus.RAID_SUPPORT_NONE) {
			m_listObj.transform.FindChild("S_New").gameObject.SetActive(true);
			m_obj[(int)OBJ_TYPE.FirstAttack].SetActive(true);
		} else {
			m_obj[(int)OBJ_TYPE.AttackButton].SetActive(true);
		}

		// ダイアログを開く
		transform.GetComponent<Animator> ().Play ("DialogIn_AN");

		m_openFlg = true;
	}
	
	// ボタンイベント検知
	void ButtonClick(string name)
	{
		// Cancel plays SE 3 and stops the countdown. m_time keeps its value until the next Draw.
		if(name == "B_DialogCancel") {
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
			// ダイアログを閉じる
			transform.GetComponent<Animator>().Play("DialogOut_AN");
			m_openFlg = false;
		} else if (name == "B_FirstAttack") {
			// Each button maps to its own battle type, which ConnectStart uses for the stamina
			// cost and stores for the battle.
			ConnectStart((int)GlobalDefine.BattleType.EVENT_RAID_RIP_ALL_BOSS_ATK);
		} else if (name == "B_QuadrupleAttack") {
			ConnectStart((int)GlobalDefine.BattleType.EVENT_RAID_RIP_QUADRUPLE_ATK);
		} else if (name == "B_NormalAttack") {
			ConnectStart((int)GlobalDefine.BattleType.EVENT_RAID_RIP_BOSS_ATK);
		}
	}

	void ConnectStart(int atkType) {
		// The SE plays before any check, so every tap gives feedback, including one that is
		// refused.
		m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

		//残り時間が0秒以下の場合処理を飛ばす
		if (0 >= m_time) {
			// Time has run out, so an error message is shown and no battle starts.
			m_dialog0002.GetComponent<MessageDialog>().DrawDialog(ServerErrorText.GetErrorText((int)GlobalDefine.ErrorMessage.ERROR_MESSAGE_130), null, null);
			return;
		}

		// スタミナ対処
		int useStamina = 0;
		// Normal attack costs 1 point and quadruple costs 3. The first attack falls through with a
		// cost of 0.
		switch(atkType) {
		case (int)GlobalDefine.BattleType.EVENT_RAID_RIP_BOSS_ATK:
			useStamina = 1;
			break;
		case (int)GlobalDefine.BattleType.EVENT_RAID_RIP_QUADRUPLE_ATK:
			useStamina = 3;
			break;
		}
		// For example, with 2 subdue points a normal attack goes ahead, while a quadruple attack
		// sends the player to the stamina shop.
		if (m_userStatus.GetSubduePoint() >= useStamina) {
			// Clears the battle user and unit globals before a raid battle is set up.
			GlobalManager.Instance.g_battleUserId = 0;
			GlobalManager.Instance.g_battleUnitType = 0;
			
			//バトルスタート時に渡したいデータ群
			GlobalManager.BattleStartRaidData tmpData = new GlobalManager.BattleStartRaidData();
			tmpData.m_raidFlg = (int)GlobalDefine.EventRaidList.EVENT_RAID_RIP;
			tmpData.m_raidId = m_raidId;
			tmpData.raidAtkType = atkType;
			
			// The battle parameters travel through GlobalManager because this dialog does not
			// survive the scene change.
			GlobalManager.Instance.g_battleStartRaidData = tmpData;
			// Flags the scene change first, then fades to white over 0.5 s into BattleGame2.
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("BattleGame2", 0.5f, Color.white);
		} else {
			// Not enough points, so the player is moved to the stamina purchase flow and no battle
			// starts.
			m_userStatus.StaminaPlusShopMove();
		}
	}
}
