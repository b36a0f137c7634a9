using UnityEngine;

/// <summary>
/// コーディネート(着せ替え)画面.
/// CoordinateDraw で対象のアイドルとモデルを受け取って画面を用意し、MoveIn で表示する。戻るボタンで閉じて onComplete を呼ぶ.
/// </summary>
public class CoordinateScript : MonoBehaviour {
	public delegate void onComplete();

	public GameObject m_baseObj;			// 画面
	public tk2dUIItem m_backButton;			// 戻るボタン

	private onComplete m_callback;

	private bool m_loadFlg = false;			// 画面の準備完了
	private bool m_reloadFlg = false;		// 衣装を変更したか(戻った画面でモデルを読み直す)
	private ModelData m_homeModelData = null;	// 変更後のモデル(ホーム用)

	void Awake() {
		m_backButton.OnClick += BackButtonClick;
	}

	// 画面の準備
	public void CoordinateDraw(Load3dCharAdapter load3dCharAdapter, IdolAllData idolData, onComplete callback) {
		m_callback = callback;
		m_reloadFlg = false;
		m_homeModelData = null;
		m_baseObj.SetActive(false);
		m_loadFlg = true;
	}

	public bool LoadCheck() {
		return m_loadFlg;
	}

	// 表示
	public void MoveIn() {
		m_baseObj.SetActive(true);
	}

	public bool GetReloadFlg() {
		return m_reloadFlg;
	}

	public ModelData GetHomeModelData() {
		return m_homeModelData;
	}

	// 戻る
	private void BackButtonClick() {
		if(!m_loadFlg) {
			return;
		}
		m_loadFlg = false;
		m_baseObj.SetActive(false);
		if(m_callback != null) {
			onComplete callback = m_callback;
			m_callback = null;
			callback();
		}
	}
}
