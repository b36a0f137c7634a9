/*
 * Drives one dialog that shows one of three result panels (idol rank-up, dress improvement or
 * player rank-up), fills it from a server response, and on OK closes it and runs a caller's
 * callback. Start has to run first, because it looks up every panel and field that the draw
 * methods write to. Each draw method plays SE 8, marks the dialog open, increments the global
 * dialog count, plays the open animation, switches panels through DialogTypeChange, fills the text
 * and stores the callback. The player rank-up path also starts an asset bundle load for a title
 * icon. OK clicks are ignored until TitleImageDownloadEvent reports that load finished.
 * ButtonClick then undoes the open count once and closes the dialog.
 */
using UnityEngine;

public class RankUpDialog : MonoBehaviour
{
	/// <summary>
	/// Callback with no arguments; it runs when OK closes the dialog.
	/// </summary>
	public delegate void onComplete();
	
	onComplete m_callback;
	
	/// <summary>
	/// Kept as an int in m_dialogType. NON shows no panel.
	/// </summary>
	enum DialogType {
		NON = 0,
		IDOL_RANK_UP,
		DRESS_IMPROVE,
		PLAYER_RANK_UP,
	}

	/// <summary>
	/// Index into m_dialogObj; MAX gives the array length.
	/// </summary>
	enum DialogObj {
		B_DialogOK = 0,
		MAX,
	};

	/// <summary>
	/// Indices into m_idolRankUpObj; MAX is its length.
	/// </summary>
	enum IdolRankUpObj {
		Rank = 0,
		BondsBonus,
		IdolSkill,
		Titlebase,
		MAX,
	};

	/// <summary>
	/// Indices into m_dressImprovementObj; MAX is its length.
	/// </summary>
	enum DressImprovementObj {
		Level = 0,
		Appeal,
		CharmBonus,
		Titlebase,
		MAX,
	};

	/// <summary>
	/// Indices into m_playerRankObj; GetTitle is index 1, which the title icon code uses directly.
	/// </summary>
	enum PlayerRankObj {
		Rank = 0,
		GetTitle,
		Titlebase,
		MAX,
	};

	/// <summary>
	/// Changed only through DialogTypeChange.
	/// </summary>
	int m_dialogType;

	GameObject[] m_dialogObj;

	GameObject m_idolRankObjBase;
	GameObject[] m_idolRankUpObj;

	GameObject m_dressImproveBaseObj;
	GameObject[] m_dressImprovementObj;

	GameObject m_playerRankBaseObj;
	GameObject[] m_playerRankObj;

	AssetBundleManager m_assetBundleManager;
	/// <summary>
	/// Handle of the pending title icon load. TitleImageDownloadEvent reads its asset and id when
	/// the load completes.
	/// </summary>
	AssetBundleData m_assetBundleData;

	bool m_dialogOpenFlg;				// 確認ダイアログを開いているかどうか(他のオブジェクトのタッチを禁止)
	/// <summary>
	/// True from the start of a title icon load until its completion callback runs; while true,
	/// ButtonClick ignores every click.
	/// </summary>
	bool m_assetLoadFlg;
	BGMEffectManager m_soundManager;	// サウンドマネージャ


	// Use this for initialization
	void Start () {
		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager>();
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		
		// No panel is chosen until a draw method runs.
		m_dialogType = (int)DialogType.NON;
		m_dialogObj = new GameObject[(int)DialogObj.MAX];
		m_idolRankUpObj = new GameObject[(int)IdolRankUpObj.MAX];
		m_dressImprovementObj = new GameObject[(int)DressImprovementObj.MAX];
		m_playerRankObj = new GameObject[(int)PlayerRankObj.MAX];
		
		// アイドルランクアップダイアログ
		// OKボタン
		m_dialogObj[(int)DialogObj.B_DialogOK]   = transform.FindChild("W_Dialog/B_DialogOK").gameObject;
		// ダイアログベース
		m_idolRankObjBase = transform.FindChild ("W_Dialog/IdolRankUp").gameObject;
		// 各ダイアログObj取得
		m_idolRankUpObj[(int)IdolRankUpObj.Rank]       = m_idolRankObjBase.transform.FindChild("Rank").gameObject;
		m_idolRankUpObj[(int)IdolRankUpObj.BondsBonus] = m_idolRankObjBase.transform.FindChild("BondsBonus").gameObject;
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill]  = m_idolRankObjBase.transform.FindChild("IdolSkill").gameObject;
		m_idolRankUpObj [(int)IdolRankUpObj.Titlebase] = m_idolRankObjBase.transform.FindChild ("Titlebase").gameObject;

		
		// アピール向上ダイアログ
		// ダイアログベース
		m_dressImproveBaseObj = transform.FindChild ("W_Dialog/DressImprovement").gameObject;
		// 各ダイアログObj取得
		m_dressImprovementObj[(int)DressImprovementObj.Level]      = m_dressImproveBaseObj.transform.FindChild("Level").gameObject;
		m_dressImprovementObj[(int)DressImprovementObj.Appeal]     = m_dressImproveBaseObj.transform.FindChild("Appeal").gameObject;
		m_dressImprovementObj[(int)DressImprovementObj.CharmBonus] = m_dressImproveBaseObj.transform.FindChild("CharmBonus").gameObject;
		m_dressImprovementObj [(int)DressImprovementObj.Titlebase] = m_dressImproveBaseObj.transform.FindChild ("Titlebase").gameObject;

		
		// Pランクアップダイアログ
		// ダイアログベース
		m_playerRankBaseObj = transform.FindChild ("W_Dialog/PlayerRankUp").gameObject;
		// 各ダイアログObj取得
		m_playerRankObj[(int)PlayerRankObj.Rank]      = m_playerRankBaseObj.transform.FindChild("Rank").gameObject;
		m_playerRankObj [(int)PlayerRankObj.GetTitle] = m_playerRankBaseObj.transform.FindChild ("GetTitle").gameObject;
		m_playerRankObj [(int)PlayerRankObj.Titlebase] = m_playerRankBaseObj.transform.FindChild ("Titlebase").gameObject;

		// 各ボタンオブジェクトのタッチイベント設定
		m_dialogObj[(int)DialogObj.B_DialogOK].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("ok"); };
	}
	
	/// <summary>
	/// All three panels are hidden first, so only the requested one ends up visible. NON or any
	/// other value leaves every panel hidden.
	/// </summary>
	void DialogTypeChange(int type) {
		m_dialogType = type;
		m_idolRankObjBase.SetActive(false);
		m_dressImproveBaseObj.SetActive (false);
		m_playerRankBaseObj.SetActive (false);
		
		switch (m_dialogType) {
		case (int)DialogType.IDOL_RANK_UP:
			m_idolRankObjBase.SetActive(true);
			break;
		case (int)DialogType.DRESS_IMPROVE:
			m_dressImproveBaseObj.SetActive(true);
			break;
		case (int)DialogType.PLAYER_RANK_UP:
			m_playerRankBaseObj.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// In the response arrays, index 0 holds the value before the rank-up and index 1 the value
	/// after it.
	/// </summary>
	public void DrawIdolRankUpDialog(IdolRankupUpdateResponse rankupData, onComplete callback) {
		m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(8), false, 100, 0);
		m_dialogOpenFlg = true;
		GlobalManager.Instance.g_dialogOpenCount++;
		// ダイアログを開く
		transform.GetComponent<Animator> ().Play ("DialogIn_AN");
		
		// 表示タイプの変更処理
		DialogTypeChange((int)DialogType.IDOL_RANK_UP);
		
		// 各テキスト入力
		m_idolRankUpObj[(int)IdolRankUpObj.Rank].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[19];
		m_idolRankUpObj[(int)IdolRankUpObj.BondsBonus].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[15];
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[20];
		
		// ランクアップ説明文
		m_idolRankObjBase.transform.FindChild("F_DialogText1").GetComponent<TextMesh>().text = "" + string.Format(DialogTextData.TextData[42], IdolNameTextData.IdolName[rankupData.ideuresIl], GlobalManager.Instance.getRankString(rankupData.ideuresIsl[1]) );
		// Cleared every time, so text from an earlier opening does not remain. It is filled only
		// when ideuresRsn is 1.
		m_idolRankObjBase.transform.FindChild("F_DialogText2").GetComponent<TextMesh>().text = "";
		if (rankupData.ideuresRsn == 1) {
			m_idolRankObjBase.transform.FindChild("F_DialogText2").GetComponent<TextMesh>().text =  "" + string.Format(DialogTextData.TextData[44],IdolNameTextData.IdolName[rankupData.ideuresIl]);
		}
		// The left field shows the before rank and the right field the after rank, both formatted
		// by getRankString.
		m_idolRankUpObj[(int)IdolRankUpObj.Rank].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + GlobalManager.Instance.getRankString(rankupData.ideuresIsl[0]);
		m_idolRankUpObj[(int)IdolRankUpObj.Rank].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + GlobalManager.Instance.getRankString(rankupData.ideuresIsl[1]);
		
		// 絆ボーナス
		m_idolRankUpObj[(int)IdolRankUpObj.BondsBonus].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + rankupData.ideuresIlv[0] / 100f + "%";
		// The raw value is divided by 100 and followed by a percent sign: 1250 shows as "12.5%".
		m_idolRankUpObj[(int)IdolRankUpObj.BondsBonus].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + rankupData.ideuresIlv[1] / 100f + "%";
		
		// アイドルスキル
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill].transform.FindChild("F_IdolSkillBefore").GetComponent<TextMesh>().text = rankupData.ideuresIst[0];
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill].transform.FindChild("F_IdolSkillAfter").GetComponent<TextMesh>().text = rankupData.ideuresIst[1];
		// This row shows the same ideuresIsl values as the rank row, but as plain numbers instead
		// of through getRankString.
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + rankupData.ideuresIsl[0];
		m_idolRankUpObj[(int)IdolRankUpObj.IdolSkill].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + rankupData.ideuresIsl[1];
		
		// Stored last. Opening the dialog again before OK replaces the earlier callback, and only
		// the latest one runs.
		m_callback = callback;
	}

	public void DrawDressImproveDialog(IdolDressImprovementResponse dressImprove, onComplete callback) {
		m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(8), false, 100, 0);
		m_dialogOpenFlg = true;
		GlobalManager.Instance.g_dialogOpenCount++;
		// ダイアログを開く
		transform.GetComponent<Animator> ().Play ("DialogIn_AN");
		
		// The panel switch happens before the fields are filled, so only the dress panel is
		// visible while they change.
		DialogTypeChange((int)DialogType.DRESS_IMPROVE);
		
		m_dressImprovementObj[(int)DressImprovementObj.Level].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[8];
		m_dressImprovementObj[(int)DressImprovementObj.Appeal].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[16];
		m_dressImprovementObj[(int)DressImprovementObj.CharmBonus].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[17];
		
		// As on the rank panel, index 0 is the level before and index 1 the level after.
		m_dressImprovementObj[(int)DressImprovementObj.Level].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + dressImprove.idiresLv[0];
		m_dressImprovementObj[(int)DressImprovementObj.Level].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + dressImprove.idiresLv[1];
		
		// The gain is after minus before. Appeal values 120 and 150 show as "150(30)" followed by
		// TextData[18].
		int up = dressImprove.idiresAp[1]-dressImprove.idiresAp[0];
		m_dressImprovementObj[(int)DressImprovementObj.Appeal].transform.FindChild("F_Number").GetComponent<TextMesh>().text = "" + dressImprove.idiresAp[1] + "(" + up + ")" + CommonTextData.TextData[18];
		
		// The charm bonus uses the same format as appeal, after value first and then the gain in
		// brackets.
		up = dressImprove.idiresCh[1]-dressImprove.idiresCh[0];
		m_dressImprovementObj[(int)DressImprovementObj.CharmBonus].transform.FindChild("F_Number").GetComponent<TextMesh>().text = "" + dressImprove.idiresCh[1] + "(" + up + ")" +  CommonTextData.TextData[18];
		
		string str = string.Format(DialogTextData.TextData[93], IdolNameTextData.IdolName[dressImprove.idiresIi], dressImprove.idiresDn);
		m_dressImproveBaseObj.transform.FindChild ("F_DialogText1").GetComponent<TextMesh> ().text = str;
		// The two extra lines and the max mark are reset on every opening and filled only when
		// idiresMf is 1.
		m_dressImproveBaseObj.transform.FindChild ("F_DialogText2").GetComponent<TextMesh> ().text = "";
		m_dressImproveBaseObj.transform.FindChild ("F_DialogText3").GetComponent<TextMesh> ().text = "";
		m_dressImproveBaseObj.transform.FindChild ("S_Max").gameObject.SetActive (false);
		if (dressImprove.idiresMf == 1) {
			str = DialogTextData.TextData[94];
			m_dressImproveBaseObj.transform.FindChild ("F_DialogText2").GetComponent<TextMesh> ().text = str;
			// The attribute text is chosen by idiresDa and combined with idiresMfp in format
			// string 95.
			str = string.Format(DialogTextData.TextData[95],CommonTextData.AttTextData[dressImprove.idiresDa], dressImprove.idiresMfp);
			m_dressImproveBaseObj.transform.FindChild ("F_DialogText3").GetComponent<TextMesh> ().text = str;
			m_dressImproveBaseObj.transform.FindChild ("S_Max").gameObject.SetActive (true);
		}
		
		m_callback = callback;
	}

	/// <summary>
	/// Reuses the idol rank-up response type but reads its player fields: ideuresPl, ideuresFf,
	/// ideuresGtn and ideuresGt.
	/// </summary>
	public void PlayerRankUpDialog(IdolRankupUpdateResponse rankupData, onComplete callback) {
		m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(8), false, 100, 0);
		m_dialogOpenFlg = true;
		GlobalManager.Instance.g_dialogOpenCount++;
		// ダイアログを開く
		transform.GetComponent<Animator> ().Play ("DialogIn_AN");
		
		DialogTypeChange((int)DialogType.PLAYER_RANK_UP);
		
		// 各テキスト入力
		m_playerRankObj [(int)PlayerRankObj.Rank].transform.FindChild ("F_SubName").GetComponent<TextMesh> ().text = CommonTextData.TextData [19];
		m_playerRankObj [(int)PlayerRankObj.GetTitle].transform.FindChild ("F_SubName").GetComponent<TextMesh> ().text = CommonTextData.TextData [21];
		
		// ランクアップ説明文
		m_playerRankBaseObj.transform.FindChild("F_DialogText1").GetComponent<TextMesh>().text = "" + DialogTextData.TextData[96];
		m_playerRankBaseObj.transform.FindChild("F_DialogText2").GetComponent<TextMesh>().text = "";
		
		// The second line appears only when ideuresFf is 1 and stays empty otherwise.
		if (rankupData.ideuresFf == 1) {
			m_playerRankBaseObj.transform.FindChild("F_DialogText2").GetComponent<TextMesh>().text = "" + DialogTextData.TextData[97];
		}
		
		m_playerRankObj[(int)PlayerRankObj.Rank].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = "" + GlobalManager.Instance.getRankString(rankupData.ideuresPl[0] );
		m_playerRankObj[(int)PlayerRankObj.Rank].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = "" + GlobalManager.Instance.getRankString(rankupData.ideuresPl[1] );
		
		// Only the first entry of the title name array is shown, and its id is used for the icon
		// below.
		m_playerRankObj[(int)PlayerRankObj.GetTitle].transform.FindChild("F_TitleName").GetComponent<TextMesh>().text = "" + rankupData.ideuresGtn[0];
		
		// Unity's bool conversion is false for a missing component. A SpriteRenderer is added in
		// that case so the load callback always has one to write to.
		if (!(bool)m_playerRankObj[1].transform.FindChild("Title").GetComponent<SpriteRenderer>()) {
			m_playerRankObj[1].transform.FindChild("Title").gameObject.AddComponent<SpriteRenderer>();
		}
		// Starts loading the title icon. Its URL and file name come from the first title id, and
		// the prefab name is taken from the same id. The completion delegate looks up the Title
		// renderer again when it runs and hands it to TitleImageDownloadEvent.
		m_assetBundleData = m_assetBundleManager.BeginLoad(
			GlobalManager.Instance.assetUrl +
			GlobalManager.Instance.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.TITLE_ICON, rankupData.ideuresGt[0]),
			GlobalManager.Instance.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.TITLE_ICON, rankupData.ideuresGt[0]),
			1,
			delegate() {
			TitleImageDownloadEvent(
				m_playerRankObj[1].transform.FindChild("Title").gameObject.GetComponent<SpriteRenderer>());
		});
		// Blocks OK until the icon load callback clears this flag.
		m_assetLoadFlg = true;
		
		m_callback = callback;
	}

	void TitleImageDownloadEvent(SpriteRenderer spRender) {
		// The sprite covers the whole texture with a centre pivot. A failed load sets no sprite;
		// the asset is removed from the manager either way.
		Texture2D tex = m_assetBundleData._asset as Texture2D;
		if (tex != null) {
			spRender.sprite = Sprite.Create(tex,
			                                new Rect(0, 0, tex.width, tex.height),
			                                new Vector2(0.5f, 0.5f));
		}
		// The loaded asset is removed from the manager using the id of the current handle.
		m_assetBundleManager.RemoveAsset(m_assetBundleData._id);
		
		// Lets the OK button close the dialog again.
		m_assetLoadFlg = false;
	}

	/// <summary>
	/// Lets other code see whether this dialog is currently open.
	/// </summary>
	public bool GetDialogOpenFlg() {
		return m_dialogOpenFlg;
	}
	
	// ボタンイベント検知
	void ButtonClick (string name)
	{
		// Clicks are ignored while the title icon is loading, so the dialog cannot close before
		// its sprite is set.
		if (m_assetLoadFlg) {
			return;
		}
		
		if (name == "ok")
		{
			// The open check stops a repeated OK from decrementing the global dialog count twice.
			if (!m_dialogOpenFlg) {
				return;
			}
			// 開いているウィンドウを消す
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
			m_dialogOpenFlg = false;
			// Balances the increment done by whichever draw method opened the dialog.
			GlobalManager.Instance.g_dialogOpenCount--;
			// ダイアログを閉じる
			transform.GetComponent<Animator> ().Play ("DialogOut_AN");
			// The callback runs after the close animation has been started and the open state
			// cleared.
			if(m_callback != null) {
				m_callback();
			}
		}
	}
}
