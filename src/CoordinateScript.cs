/*
 * Runs the dress-change screen for one idol. CoordinateDraw stores the model adapter, the idol and
 * the callback, hides the screen and requests the idol's dresses; the reply fills the shared dress
 * list and sets the loaded flag. LoadCheck reports when the reply and all icons have arrived,
 * after which MoveIn shows the screen. Picking a dress sends an update request; its reply writes
 * the new part into the idol's model data and swaps that part on the shown character. Closing
 * clears the loaded flag and runs the completion callback once.
 */
using UnityEngine;

/// <summary>
/// コーディネート(着せ替え)画面.
/// CoordinateDraw で対象のアイドルのドレスを取得してドレス一覧(DressListScript)に並べ、MoveIn で表示する。
/// 選んだドレスは idolDressUpdateMethodConnect で送り、渡された Load3dCharAdapter のアイドルに着せる。戻るボタンで閉じて onComplete を呼ぶ.
/// </summary>
public class CoordinateScript : MonoBehaviour {
	public delegate void onComplete();

	/// <summary>
	/// Passed to DressListScript.InitDraw. In that mode the list keeps only this idol's dresses,
	/// and a tap calls DressSelect.
	/// </summary>
	private const int DRESS_LIST_MODE = 1;	// ドレス一覧のコーディネート表示

	public GameObject m_baseObj;			// 画面
	public tk2dUIItem m_backButton;			// 戻るボタン

	private onComplete m_callback;
	private Load3dCharAdapter m_load3dCharAdapter;
	private IdolAllData m_idolData;
	private DressListScript m_dressList;
	private idolDressMethodConnect m_idolDressMethodConnect;
	private idolDressUpdateMethodConnect m_idolDressUpdateMethodConnect;

	private bool m_loadFlg = false;			// 画面の準備完了
	private bool m_reloadFlg = false;		// 衣装を変更したか(戻った画面でモデルを読み直す)
	private ModelData m_homeModelData = null;	// 変更後のモデル(ホーム用)

	void Awake() {
		m_backButton.OnClick += BackButtonClick;
		// These objects are found by name, so they must exist in the scene when Awake runs.
		m_dressList = GameObject.Find("DressListScript").GetComponent<DressListScript>();
		m_idolDressMethodConnect = GameObject.Find("Connect").GetComponent<idolDressMethodConnect>();
		m_idolDressUpdateMethodConnect = m_idolDressMethodConnect.GetComponent<idolDressUpdateMethodConnect>();
	}

	// 画面の準備(アイドルのドレスを取得)
	public void CoordinateDraw(Load3dCharAdapter load3dCharAdapter, IdolAllData idolData, onComplete callback) {
		m_callback = callback;
		m_load3dCharAdapter = load3dCharAdapter;
		m_idolData = idolData;
		// Reset on every opening so that a change made in an earlier session is not reported
		// again.
		m_reloadFlg = false;
		m_homeModelData = null;
		m_baseObj.SetActive(false);
		m_loadFlg = false;
		m_idolDressMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_idolDressMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_idolDressMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_idolDressMethodConnect.m_data.ireqIi = idolData.idIi;
		m_idolDressMethodConnect.m_data.idreqDgt = 1;
		m_idolDressMethodConnect.connect(IdolDressMethodCallback, true);
	}

	private void IdolDressMethodCallback() {
		IdolDressResponse response = new IdolDressResponse();
		response.setData(m_idolDressMethodConnect.resultData);
		// Close is also given as the list's back callback, so the list's own back button closes
		// this screen.
		m_dressList.InitDraw(DRESS_LIST_MODE, response, Close, 0, m_idolData, DressSelect);
		m_loadFlg = true;
	}

	public bool LoadCheck() {
		// Both the dress reply and every icon texture must have arrived.
		return m_loadFlg && m_dressList.IconLoadCheck();
	}

	// 表示
	public void MoveIn() {
		m_baseObj.SetActive(true);
		m_dressList.MoveIn();
		m_load3dCharAdapter.getGameCharacterManager().SetVisible(true);
		m_load3dCharAdapter.getGameCharacterManager().SetAlpha(1.0f);
	}

	public bool GetReloadFlg() {
		return m_reloadFlg;
	}

	public ModelData GetHomeModelData() {
		return m_homeModelData;
	}

	// ドレスを選んだ：変更を送る
	private void DressSelect() {
		DressData dress = m_dressList.GetSelectDress();
		m_idolDressUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_idolDressUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_idolDressUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_idolDressUpdateMethodConnect.m_data.ireqIi = m_idolData.idIi;
		m_idolDressUpdateMethodConnect.m_data.idreqDpt = dress.ddPt;
		m_idolDressUpdateMethodConnect.m_data.idreqDi = dress.ddDi;
		m_idolDressUpdateMethodConnect.connect(DressUpdateEnd, true);
	}

	// 変更済み：モデルの部位(ddPt 1～4 が mdDi の 0～3)を差し替えてアイドルに着せる
	private void DressUpdateEnd() {
		DressData dress = m_dressList.GetSelectDress();
		// ddPt is 1-based. For example, part type 2 writes slot 1 of mdDi and mdDst.
		m_idolData.idMd.mdDi[dress.ddPt - 1] = dress.ddDi;
		m_idolData.idMd.mdDst[dress.ddPt - 1] = dress.ddPst;
		CharacterPartsData parts = new CharacterPartsData();
		parts.Initialize(dress.ddPt - 1, dress.ddDi, dress.ddPst);
		m_load3dCharAdapter.getGameCharacterManager().GetCharacterEditor().ChangeParts(dress.ddPt - 1, parts, null);
		// The caller reads these through GetReloadFlg and GetHomeModelData after the screen
		// closes.
		m_reloadFlg = true;
		m_homeModelData = m_idolData.idMd;
	}

	// 戻る
	private void BackButtonClick() {
		// Back is ignored until the dress reply has arrived.
		if(!m_loadFlg) {
			return;
		}
		m_dressList.MoveOut();
		Close();
	}

	private void Close() {
		m_loadFlg = false;
		m_baseObj.SetActive(false);
		if(m_callback != null) {
			// The callback is cleared before it is invoked, so a second Close runs nothing.
			onComplete callback = m_callback;
			m_callback = null;
			callback();
		}
	}
}
