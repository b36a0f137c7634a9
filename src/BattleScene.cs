/*
 * Runs the battle top screen as a chain of server requests, each started from the completion
 * callback of the one before. Start wires the buttons, takes any result JSON left by the Result
 * scene, and sends the battle request; its completion starts the unit request, and UnitEnd fills
 * the unit panel before showing the rank-change and bond dialogs. Search runs the matching request
 * and then the enemy request, and B_Start is shown only once the enemy has arrived. BattleStart
 * passes the enemy and the unit to GlobalManager and loads BattleGame2, while Ranking and Reward
 * each send one request and fill numbered Item rows.
 */
using UnityEngine;
using LitJson;

public class BattleScene : MonoBehaviour
{
	//通信インターフェイス
	private battleMethodConnect m_battleMethodConnect;
	private battleUnitMethodConnect m_battleUnitMethodConnect;
	private battleMatchingMethodConnect m_battleMatchingMethodConnect;
	private battleEnemyMethodConnect m_battleEnemyMethodConnect;
	private battleRankingMethodConnect m_battleRankingMethodConnect;
	private battleRewardMethodConnect m_battleRewardMethodConnect;

	//レスポンスデータ
	private BattleUnitResponse m_battleUnitResponse;
	private BattleResultResponse m_battleResultResponse;

	//対戦相手
	private UserLiveProfileData m_enemy;

	private GameObject m_baseObj;
	private BattleRankChangeDialog m_rankChangeDialog;
	private BondLevelDialog m_bondLevelDialog;

	void Start()
	{
		// Fixed hierarchy paths: if any of them is missing, Find returns null and the GetComponent
		// call that follows throws.
		m_baseObj = GameObject.Find("UICamera/Anchor/Battle");
		m_rankChangeDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0410").GetComponent<BattleRankChangeDialog>();
		// The bond dialog is added at runtime and given the Dialog root to build on.
		m_bondLevelDialog = gameObject.AddComponent<BondLevelDialog>();
		m_bondLevelDialog.init(GameObject.Find("UICamera/Anchor/Dialog"));

		// All six request components are expected on the single object named Connect.
		GameObject connect = GameObject.Find("Connect");
		m_battleMethodConnect = connect.GetComponent<battleMethodConnect>();
		m_battleUnitMethodConnect = connect.GetComponent<battleUnitMethodConnect>();
		m_battleMatchingMethodConnect = connect.GetComponent<battleMatchingMethodConnect>();
		m_battleEnemyMethodConnect = connect.GetComponent<battleEnemyMethodConnect>();
		m_battleRankingMethodConnect = connect.GetComponent<battleRankingMethodConnect>();
		m_battleRewardMethodConnect = connect.GetComponent<battleRewardMethodConnect>();

		// BattleStart reads m_enemy and m_battleUnitResponse, which only EnemyEnd and UnitEnd set,
		// so B_Start is hidden in UnitEnd and shown again in EnemyEnd.
		m_baseObj.transform.FindChild("B_Search").GetComponent<tk2dUIItem>().OnClick += () => { MatchingConnect(); };
		m_baseObj.transform.FindChild("B_Start").GetComponent<tk2dUIItem>().OnClick += () => { BattleStart(); };
		m_baseObj.transform.FindChild("B_Ranking").GetComponent<tk2dUIItem>().OnClick += () => { RankingConnect(); };
		m_baseObj.transform.FindChild("B_Reward").GetComponent<tk2dUIItem>().OnClick += () => { RewardConnect(); };

		//対戦の結果（ランク変動・絆）：リザルトから戻ったときだけ
		JsonData result = GlobalManager.Instance.g_jsonData;
		// Used only when coming back from Result with a brresBru key; g_jsonData is cleared so the
		// same result is not shown a second time.
		if(GlobalManager.Instance.g_prevSceneName == "Result" && result != null && result.ContainsKey("brresBru"))
		{
			GlobalManager.Instance.g_jsonData = null;
			m_battleResultResponse = new BattleResultResponse();
			m_battleResultResponse.setData(result);
		}

		// Every request carries the user, session and world ids from GlobalManager.
		m_battleMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_battleMethodConnect.connect(BattleMethodEnd, true);
	}

	//バトルトップ
	private void BattleMethodEnd()
	{
		// The battle response is not read here; this step only moves the chain on to the unit
		// request.
		m_battleUnitMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleUnitMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleUnitMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_battleUnitMethodConnect.connect(UnitEnd, true);
	}

	//ユニット表示
	private void UnitEnd()
	{
		m_battleUnitResponse = new BattleUnitResponse();
		// The unit response is stored because BattleStart later sends its buresUd to the next
		// scene.
		m_battleUnitResponse.setData(m_battleUnitMethodConnect.resultData);

		MenuUI menuUi = GameObject.Find("UIScripts").GetComponent<MenuUI>();
		menuUi.init(4);
		menuUi.SetMenuFlg(m_battleUnitResponse.gcresUd.udMnf);

		m_baseObj.transform.FindChild("Unit/F_UnitName").GetComponent<TextMesh>().text = m_battleUnitResponse.buresUd.udUn[0];
		// Shows udBp and buresBa separated by a slash, so 12 and 30 display as 12/30.
		m_baseObj.transform.FindChild("Unit/F_BattlePoint").GetComponent<TextMesh>().text = m_battleUnitResponse.gcresUd.udBp + "/" + m_battleUnitResponse.buresBa;
		// Stays hidden until EnemyEnd has set an opponent.
		m_baseObj.transform.FindChild("B_Start").gameObject.SetActive(false);

		// Cleared here once the unit panel is filled; BattleStart sets it back to true.
		FadeInOut.SceneChangeWaitFlagSetting(false);

		//ランク変動があればダイアログ
		if(m_battleResultResponse != null && m_battleResultResponse.brresBru[0] != m_battleResultResponse.brresBru[1])
		{
			// Runs only when the two brresBru values differ; 3 then 5 passes type 1 and rank 5, 5
			// then 3 passes type 2 and rank 3, and BondCheck is handed over so the bond dialog
			// follows.
			m_rankChangeDialog.DrawBattleRankChangeDialog(m_battleResultResponse.brresBru[1] > m_battleResultResponse.brresBru[0] ? 1 : 2, m_battleResultResponse.brresBru[1], BondCheck);
		}
		else
		{
			BondCheck();
		}
	}

	//絆レベルアップ
	private void BondCheck()
	{
		// Shown only for a stored result with a nonzero brresBrf; the level drawn is idIl plus the
		// first irdIlf entry, so 4 plus 1 draws 5.
		if(m_battleResultResponse != null && m_battleResultResponse.brresBrf != 0)
		{
			IdolAllData idol = m_battleResultResponse.grresUd.udId[0];
			m_bondLevelDialog.draw(idol.idIi, idol.idIl + m_battleResultResponse.grresIrd[0].irdIlf[0], m_battleResultResponse.grresIrd[0].irdIlp);
		}
	}

	//対戦相手を探す
	private void MatchingConnect()
	{
		m_battleMatchingMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleMatchingMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleMatchingMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		// The unit type from GlobalManager goes into both the matching request and the enemy
		// request that follows.
		m_battleMatchingMethodConnect.m_data.bmreqUt = GlobalManager.Instance.g_battleUnitType;
		m_battleMatchingMethodConnect.connect(MatchingEnd, true);
	}

	private void MatchingEnd()
	{
		BattleMatchingResponse response = new BattleMatchingResponse();
		response.setData(m_battleMatchingMethodConnect.resultData);
		// Only the first name in bmresUn is shown; the enemy request is then sent straight away.
		m_baseObj.transform.FindChild("Enemy/F_UnitName").GetComponent<TextMesh>().text = response.bmresUn[0];

		m_battleEnemyMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleEnemyMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleEnemyMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_battleEnemyMethodConnect.m_data.brreqUt = GlobalManager.Instance.g_battleUnitType;
		m_battleEnemyMethodConnect.connect(EnemyEnd, true);
	}

	private void EnemyEnd()
	{
		BattleEnemyResponse response = new BattleEnemyResponse();
		response.setData(m_battleEnemyMethodConnect.resultData);
		// Only the first entry of beresEl is kept, and it becomes the opponent that BattleStart
		// uses.
		m_enemy = response.beresEl[0];
		m_baseObj.transform.FindChild("Enemy/F_UserName").GetComponent<TextMesh>().text = m_enemy.updUn;
		m_baseObj.transform.FindChild("B_Start").gameObject.SetActive(true);
	}

	//バトル開始
	private void BattleStart()
	{
		// Writes the opponent id, a new BattleStartRaidData and a one-unit array to GlobalManager
		// for the next scene, then fades to BattleGame2 over 0.5 in white.
		GlobalManager.Instance.g_battleUserId = m_enemy.updUi;
		GlobalManager.Instance.g_battleStartRaidData = new GlobalManager.BattleStartRaidData();
		GlobalManager.Instance.g_unitData = new UnitData[] { m_battleUnitResponse.buresUd };
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("BattleGame2", 0.5f, Color.white);
	}

	//ランキング
	private void RankingConnect()
	{
		m_battleRankingMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleRankingMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleRankingMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_battleRankingMethodConnect.connect(RankingEnd, true);
	}

	private void RankingEnd()
	{
		BattleRankingResponse response = new BattleRankingResponse();
		response.setData(m_battleRankingMethodConnect.resultData);
		// One row per ranking entry, so the Ranking hierarchy needs Item0 up to ItemN-1 for N
		// entries, or FindChild returns null and the next call throws.
		for(int i = 0; i < response.brresRl.Length; i++)
		{
			m_baseObj.transform.FindChild("Ranking/Item" + i + "/F_UserName").GetComponent<TextMesh>().text = response.brresRl[i].updUn;
			m_baseObj.transform.FindChild("Ranking/Item" + i + "/F_Score").GetComponent<TextMesh>().text = string.Empty + response.brresRsl[i];
		}
	}

	//報酬
	private void RewardConnect()
	{
		m_battleRewardMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_battleRewardMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_battleRewardMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_battleRewardMethodConnect.connect(RewardEnd, true);
	}

	private void RewardEnd()
	{
		BattleRewardResponse response = new BattleRewardResponse();
		response.setData(m_battleRewardMethodConnect.resultData);
		// For each rank i, the non-null cells of row i of brresRrl are joined with line breaks, so
		// two rewards show as A x2, a line break, then B x1.
		for(int i = 0; i < response.brresBr.Length; i++)
		{
			string items = string.Empty;
			for(int ii = 0; ii < response.brresRrl.GetLength(1); ii++)
			{
				if(response.brresRrl[i, ii] != null)
					items += (items.Length > 0 ? "\n" : string.Empty) + response.brresRrl[i, ii].idIn + " x" + response.brresRrl[i, ii].idIgu;
			}
			// The rank label is the DIALOG_RANK text formatted with brresBr[i].
			m_baseObj.transform.FindChild("Reward/Item" + i + "/F_Rank").GetComponent<TextMesh>().text = string.Format(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_RANK], response.brresBr[i]);
			m_baseObj.transform.FindChild("Reward/Item" + i + "/F_ItemName").GetComponent<TextMesh>().text = items;
		}
	}
}
