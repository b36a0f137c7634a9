/*
 * Drives the result screen's cut-in panel for rival battles, special lives and fever. Start looks
 * up the panel's child objects, hooks the OK and help buttons and builds the reward icons. The
 * caller then runs setObjData, Init and DrawCheck, and finally Draw. Draw places the characters
 * and shared labels, then starts a coroutine that plays the cut-in chosen by grresCf. The
 * coroutine waits until OK is pressed, then plays any rival or special-live follow-up not already
 * shown. The coroutine, the data-set methods and ButtonClick share m_cutinViewFlg,
 * m_rewardItemData and m_tutoriDialogIndex.
 */
using UnityEngine;
using System.Collections;

public class ResultCutin : MonoBehaviour {

	/// <summary>
	/// The coroutine's switch compares these values against grresCf; any other value, including 0,
	/// matches no case and skips straight to the follow-up checks.
	/// </summary>
	private enum CUTIN_TYPE{
		RIVAL = 1,			// ライバル　戦
		SP_LIVE = 2,		// スペシャルライブ
		FEVER = 3,			// フィーバー
	};
	
	private GameObject m_baseObj;

	/// <summary>
	/// Each value is an index into m_commonObj, and MAX sets the array length, so the enum order
	/// and the array slots must stay in step.
	/// </summary>
	private enum CommonObj{									//	コモンオブジェクト
		F_TImeLimitNumber = 0,
		F_DamageNumber,
		F_RemainingNumber,
		RivalGauge,
		F_UpTitle,
		Reward,
		Remaining,
		F_Reward,
		F_Remaining,
		F_IdolName,
		F_Difficulty,
		F_ItemName,
		F_ItemInfo,
		ClearConditions_F_TImeLimitNumber,
		F_CharaComment,
		FeverInfo_F_TImeLimitNumber,
		F_MusicTitle,
		MAX,
	};
	
	private enum FeverObj{							// フィーバー
		Character2D = 0,
		MAX
	};
	
	private enum RivalObj{							// ライバル戦
		Character2D_Rival = 0,
		F_ResultTitle,
		MAX
	};
	
	private enum SpLiveObj{							// スペシャルライブ
		CDJacket = 0,
		MAX
	};
	
	
	/// <summary>
	/// Number of reward slots, named Icon1 to Icon4 under Reward; each slot holds one item icon and
	/// one dress icon.
	/// </summary>
	private const int ITEM_ICON_MAX = 4;
	
	private GameResultResponse	m_gameResultResponse;			// クリアレスポンスデータ
	
	private GameObject m_ok;
	private GameObject m_help;

	/// <summary>
	/// Set by Init and returned unchanged by DrawCheck.
	/// </summary>
	private bool m_drawCheck;						// true: 表示　,　false: 非表示	
	
	// 2Dキャラ
	private GameObject m_main2DChar;				// メインキャラ
	private GameObject m_rival2dChar;				// ライバルキャラ
	
	// サムネイル画像
	private Sprite m_albumSprite;				// サムネイル画像 C-HK0007-0047-0246
	
	// cutin オブジェクト
	private GameObject[] m_spLiveObj;
	private GameObject[] m_feverObj;
	private GameObject[] m_rivalObj;
	private GameObject[] m_commonObj;
	
	private GameObject m_dialog0004;
	private GameObject m_dialog0902;
	
	/// <summary>
	/// Cleared at the start of each data-set method and filled only when the result type is 3; the
	/// follow-up steps show the reward dialog only when it is non-null.
	/// </summary>
	private ItemData	m_rewardItemData;			// 報酬となるアイテムデータ
	
	// ボタン操作
	private bool m_cutinViewFlg;					// カットイン破棄制御	
	
	// サウンド
	private BGMEffectManager m_soundManager;
	
	// ヘルプチュートリアルダイアログ
	// 0 : 未　1 : チュートリアル実行 
	private int	m_tutoriDialogIndex;					// チュートリアルダイアログのインデックス
	
	private string[] m_RivalTitle = new string[]{
		string.Empty,
		"Result_RivalIn_F",
		"Result_RivalWait_F",
		"Result_RivalRepelSuccess_F",
		"Result_RivalRepelFailure_F"
	};
	
	private string[] m_spLiveTitle = new string[]{
		string.Empty,
		"Result_SpecialLiveIn_F",
		"Result_SpecialLiveWait_F",
		"Result_SpecialLiveClear_F",
	};
	
	private string[] m_feverTitle = new string[]{
		"Result_FeverTimeIn_F",
	};
	
	/// <summary>
	/// スタート
	/// </summary>
	private void Start () {
		
		// The sound manager found here plays every voice line in the coroutine.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		
		m_baseObj = GameObject.Find("UICamera/Anchor/Result/ResultCutIn").gameObject;
		
		// オブジェクト名登録
		// OKボタン
		m_ok = m_baseObj.transform.FindChild("B_OK").gameObject;
		// Both buttons route through ButtonClick, which tells them apart by the string passed in.
		m_ok.GetComponent<tk2dUIItem>().OnClick += (()=>{ ButtonClick("ok"); });
		
		// ヘルプボタン
		m_help = m_baseObj.transform.FindChild("B_Help").gameObject;
		m_help.GetComponent<tk2dUIItem>().OnClick += (()=>{ ButtonClick("help"); });

		// カットインで使用するオブジェクト取得
		// スペシャルライブ――――――――――――――――――――――――
		m_spLiveObj = new GameObject[(int)SpLiveObj.MAX];
		m_spLiveObj[(int)SpLiveObj.CDJacket] = m_baseObj.transform.FindChild("CDJacket").gameObject;
		
		// フィーバー――――――――――――――――――――――――――――
		m_feverObj = new GameObject[(int)FeverObj.MAX];
		m_feverObj[(int)FeverObj.Character2D] = m_baseObj.transform.FindChild("2DCharacter").gameObject;		// 2Dキャラ

		// ライバル戦――――――――――――――――――――――――――――
		m_rivalObj = new GameObject[(int)RivalObj.MAX];
		m_rivalObj[(int)RivalObj.Character2D_Rival] = m_baseObj.transform.FindChild("2DCharacter_Rival").gameObject;					// ライバルの2Dキャラ
		
		// 共通オブジェクト――――――――――――――――――――――――――
		m_commonObj = new GameObject[(int)CommonObj.MAX];
		m_commonObj[(int)CommonObj.F_TImeLimitNumber] = m_baseObj.transform.FindChild("TImeLimit/F_TImeLimitNumber").gameObject;		// 残り時間
		m_commonObj[(int)CommonObj.F_DamageNumber] = m_baseObj.transform.FindChild("Damage/F_DamageNumber").gameObject;	// 与えたダメージ数		
		m_commonObj[(int)CommonObj.F_RemainingNumber] = m_baseObj.transform.FindChild("Remaining/F_RemainingNumber").gameObject;// 残りライバル体力	
		m_commonObj[(int)CommonObj.RivalGauge] = m_baseObj.transform.FindChild("Remaining/RivalGauge").gameObject;				// ゲージ				
		
		m_commonObj[(int)CommonObj.Reward] = m_baseObj.transform.FindChild("Reward").gameObject;
		m_commonObj[(int)CommonObj.Remaining] = m_baseObj.transform.FindChild("Remaining").gameObject;
		m_commonObj[(int)CommonObj.F_Reward] = m_baseObj.transform.FindChild("Reward/F_Reward").gameObject;
		m_commonObj[(int)CommonObj.F_Remaining] = m_baseObj.transform.FindChild("Remaining/F_Remaining").gameObject;
		m_commonObj[(int)CommonObj.ClearConditions_F_TImeLimitNumber] = m_baseObj.transform.FindChild("ClearConditions/F_TImeLimitNumber").gameObject;
		
		m_commonObj[(int)CommonObj.F_IdolName] = m_baseObj.transform.FindChild("TargetName/F_IdolName").gameObject;
		m_commonObj[(int)CommonObj.F_Difficulty] = m_baseObj.transform.FindChild("TargetName/F_Difficulty").gameObject;
		m_commonObj[(int)CommonObj.F_ItemInfo] = m_baseObj.transform.FindChild("Reward/F_ItemInfo").gameObject;		
		m_commonObj[(int)CommonObj.F_ItemName] = m_baseObj.transform.FindChild("Reward/F_ItemName").gameObject;
		m_commonObj[(int)CommonObj.F_CharaComment] = m_baseObj.transform.FindChild("CharaComment/F_CharaComment").gameObject;
		
		m_commonObj[(int)CommonObj.FeverInfo_F_TImeLimitNumber] = m_baseObj.transform.FindChild("FeverInfo/F_TImeLimitNumber").gameObject;
		
		m_commonObj[(int)CommonObj.F_MusicTitle] = m_baseObj.transform.FindChild("TargetName/F_MusicTitle").gameObject;
		
		// Each slot gets both prefabs. LoadItemData later finds them by the paths Icon<n>/ItemIcon
		// and Icon<n>/PR_DressIcon, so the names set here must match those lookups.
		GameObject itemObjeRes = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		GameObject dressObje   = (GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon");
		// アイコン作成
		for(int index = 0 ; index < ITEM_ICON_MAX; ++index)
		{
			GameObject itemObj = (GameObject)Instantiate(itemObjeRes);
			itemObj.name = "ItemIcon";
			itemObj.transform.SetParent(m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1)));
			// A local z of -0.01 puts the icon just in front of its slot, and the 1.2 scale
			// enlarges it inside the slot.
			itemObj.transform.localPosition = new Vector3(0,0,-0.01f);
			itemObj.transform.localScale    = new Vector3(1.2f,1.2f,1);
			
			itemObj = (GameObject)Instantiate(dressObje);
			itemObj.name = "PR_DressIcon";
			itemObj.transform.SetParent(m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1)));
			itemObj.transform.localPosition = new Vector3(0,0,-0.01f);
			itemObj.transform.localScale    = new Vector3(1.2f,1.2f,1);
		}
		
		// The dialog fields stay null when these objects are absent from the scene; the coroutine
		// and ButtonClick call into them without further checks.
		if(GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null){
			// チュートリアルダイアログ取得
			m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");
		}
		
		if(GameObject.Find("UICamera/Anchor/Dialog/Dialog_0004") != null){
			// アイテム獲得時のダイアログ取得
			m_dialog0004 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0004");
		}	
	}

	/// <summary>
	/// アップデート
	/// </summary>
	void Update () {
	}
	
	// set
	// オブジェクトのデータ登録
	public void setObjData(GameObject main2D,GameObject rival2D,Sprite albumSprite)
	{
		// setCutInData reparents these objects, so this must run before Draw.
		m_main2DChar  = main2D;
		m_rival2dChar = rival2D;
		m_albumSprite = albumSprite;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(GameResultResponse gameResultResponse)
	{
		// The cut-in is drawn if any of three values is nonzero. For example, grresCf 0 with
		// grresRd.rdRt 2 returns true from the rival check. All three zero, or null sub-data,
		// leaves m_drawCheck false.
		m_gameResultResponse = gameResultResponse;
			
		// カットイン演出有無
		if(m_gameResultResponse.grresCf != 0)
		{
			m_drawCheck = true;
			return;
		}
		
		// ライバル戦
		if(m_gameResultResponse.grresRd != null && m_gameResultResponse.grresRd.rdRt != 0)
		{
			m_drawCheck = true;
			return;
		}
		
		// スペシャルライブ
		if(m_gameResultResponse.grresSd != null && m_gameResultResponse.grresSd.sdSf != 0)
		{
			m_drawCheck = true;
			return;
		}
		
		m_drawCheck = false;
	}
	
	//------------------------//
	//------------------------//
	//------------------------//
	/// <summary>
	/// カットインの表示
	/// </summary>
	public void Draw()
	{	
		// 準備
		setCutInData();
		
		// The coroutine is started by name, so the string must match the method name exactly.
		StartCoroutine("ResultCutInAnime");
	}
	
	//-------------//
	//--- Check ---//
	//-------------//
	/// <summary>
	/// 描画チェック
	/// </summary> 
	public bool DrawCheck()
	{
		return m_drawCheck;
	}
	
	//---------------//
	//--- カットイン ---//
	//---------------//
	// データ登録
	private void setCutInData()
	{
		// メインキャラ登録
		m_main2DChar.transform.parent = m_feverObj[(int)FeverObj.Character2D].transform;
		m_main2DChar.transform.localPosition = new Vector3(0,0,0.5f);
		m_main2DChar.SetActive(false);
		
		// ライバルキャラ登録
		m_rival2dChar.transform.parent = m_rivalObj[(int)RivalObj.Character2D_Rival].transform;
		m_rival2dChar.transform.localPosition = new Vector3(0,0,0);
		m_rival2dChar.SetActive(false);
		
		
		
		RivalData rivalData = m_gameResultResponse.grresRd;
		// ライバル戦
		if(rivalData != null && rivalData.rdRt != 0)
		{
			// ライバルのセリフ
			m_commonObj[(int)CommonObj.F_CharaComment].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(rivalData.rdRw ,10);
			
			// 与えたダメージ数
			m_commonObj[(int)CommonObj.F_DamageNumber].GetComponent<tk2dTextMesh>().text = rivalData.rdRbl.ToString();			
			// 残りライバル体力
			m_commonObj[(int)CommonObj.F_RemainingNumber].GetComponent<tk2dTextMesh>().text = string.Empty + rivalData.rdRhp + "/" + rivalData.rdRmhp;	
			// The gauge fill is the remaining share of the rival's health. For example, rdRhp 30
			// and rdRmhp 120 give 0.25. Both values are cast to float, so a zero maximum gives NaN
			// or infinity rather than an exception.
			m_commonObj[(int)CommonObj.RivalGauge].GetComponent<tk2dUIProgressBar>().Value = (float)rivalData.rdRhp / (float)rivalData.rdRmhp;
			
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_commonObj[(int)CommonObj.F_Remaining].GetComponent<tk2dSprite>(),"Result_Strength_F",string.Empty);
			
			// リバイバル成功時
			m_commonObj[(int)CommonObj.FeverInfo_F_TImeLimitNumber].GetComponent<TextMesh>().text = string.Format(ResultTextData.TextData[2],m_gameResultResponse.grresMn);
		}

		SpliveData spLiveData = m_gameResultResponse.grresSd;
		// スペシャルライブ
		if(spLiveData != null && spLiveData.sdSf != 0)
		{	
			// アイドルの歌唱力
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_commonObj[(int)CommonObj.F_Difficulty].GetComponent<tk2dSprite>(),string.Format("LiveModeOn_{0:D3}_F",SingletonMonoBehaviour<GlobalManager>.Instance.gameLevel),string.Empty);
			
			// スペシャルライブクリア条件
			m_commonObj[(int)CommonObj.ClearConditions_F_TImeLimitNumber].GetComponent<TextMesh>().text = spLiveData.sdStt;
			// SP楽曲ジャケット画像
			m_spLiveObj[(int)SpLiveObj.CDJacket].GetComponent<SpriteRenderer>().sprite = m_albumSprite;
			
			// リバイバル成功時
			m_commonObj[(int)CommonObj.FeverInfo_F_TImeLimitNumber].GetComponent<TextMesh>().text = string.Format(ResultTextData.TextData[3],m_gameResultResponse.grresMn,CommonTextData.DifficultyTextData[SingletonMonoBehaviour<GlobalManager>.Instance.gameLevel]);
		}
	}
	
	//---------------------//
	//--- ライバルデータ ---//
	//---------------------//
	// ライバル戦
	private void RivalDataSet()
	{	
		// Clearing the reward first keeps an earlier step's reward from being shown again by the
		// follow-up rival cut-in.
		RivalData rivalData = m_gameResultResponse.grresRd;
		m_rewardItemData = null;
		// ライバル戦じゃないなら処理終了
		if(rivalData == null)
			return;
		// ライバル戦じゃないなら処理終了
		if(rivalData.rdRt == 0)
			return;
		
		// 報酬
		if(rivalData.rdRi != null)
		{
			// Every slot is hidden first, then only the slots with an index below rdRi.Length are
			// loaded. With two rewards, Icon3 and Icon4 stay hidden, and any rewards past the
			// fourth are not shown.
			for(int index = 0 ; index < ITEM_ICON_MAX; ++index)
			{
				m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/ItemIcon").gameObject.SetActive(false);
				m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/PR_DressIcon").gameObject.SetActive(false);
				
				if(index < rivalData.rdRi.Length)
				{
					LoadItemData(rivalData.rdRi[index],index);
				}	
			}
						
			// rewardIndex = 3の場合、会話終了後、ダイアログに報酬獲得演出を表示する
			if(rivalData.rdRt == 3){
				// rdRii picks which reward the dialog shows; it indexes rdRi directly.
				m_rewardItemData = rivalData.rdRi[rivalData.rdRii];
			}
		}
		
		// ライバルのキャラ登録
		m_rival2dChar.SetActive(true);
		
		// 楽曲名
		m_commonObj[(int)CommonObj.F_MusicTitle].GetComponent<TextMesh>().text = m_gameResultResponse.grresMn;
		// ライバルの名前
		m_commonObj[(int)CommonObj.F_IdolName].GetComponent<TextMesh>().text = IdolNameTextData.IdolName[rivalData.rdRc];
		// ライバルに勝ったので、残り時間 → m_rivalData.rdRet
		m_commonObj[(int)CommonObj.F_TImeLimitNumber].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeText(m_gameResultResponse.cresSt,rivalData.rdRet);
		
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_commonObj[(int)CommonObj.F_Reward].GetComponent<tk2dSprite>(),"Result_ClearReward_F",string.Empty);
	}
	
	//-------------------------------//
	//--- スペシャルライブあるなら ---//
	//-------------------------------//
	// スペシャルライブ
	private void SpLiveDataSet()
	{	
		// Mirrors RivalDataSet, but it reads sdSr, sdSf and sdRii and does not show a character.
		SpliveData spLiveData = m_gameResultResponse.grresSd;
		m_rewardItemData = null;
		// スペシャルライブじゃないなら処理終了
		if(spLiveData == null)
			return;
		// スペシャルライブじゃないなら処理終了
		if(spLiveData.sdSf == 0)
			return;
		
		// 報酬
		if( spLiveData.sdSr != null)
		{
			for(int index = 0 ; index < ITEM_ICON_MAX; ++index)
			{
				m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/ItemIcon").gameObject.SetActive(false);
				m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/PR_DressIcon").gameObject.SetActive(false);
				
				if(index < spLiveData.sdSr.Length)
				{
					LoadItemData(spLiveData.sdSr[index],index);
				}
			}
			
			// rewardIndex = 3の場合、会話終了後、ダイアログに報酬獲得演出を表示する
			if(spLiveData.sdSf == 3){
				m_rewardItemData = spLiveData.sdSr[spLiveData.sdRii];
			}
		}
		
		// 楽曲名
		m_commonObj[(int)CommonObj.F_MusicTitle].GetComponent<TextMesh>().text = m_gameResultResponse.grresMn;
		// スペシャルライブをクリアしたので、残り時間 → sdSet
		m_commonObj[(int)CommonObj.F_TImeLimitNumber].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeText(m_gameResultResponse.cresSt,spLiveData.sdSet);
		// Both data-set methods use the same reward header sprite.
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_commonObj[(int)CommonObj.F_Reward].GetComponent<tk2dSprite>(),"Result_ClearReward_F",string.Empty);
	}
	
	private void LoadItemData(ItemData itemData,int index)
	{
		
		// A null entry leaves its slot hidden, as the caller's loop left it.
		if(itemData == null)
			return;
		
		// 衣装
		if(itemData.idIt == 3){
			m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/ItemIcon").gameObject.SetActive(false);
			m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/PR_DressIcon").gameObject.SetActive(true);
			
			GameObject dressIcon = m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/PR_DressIcon").gameObject;
			dressIcon.GetComponent<DressIconManager>().Init(itemData);
			dressIcon.GetComponent<DressIconManager>().LoadStartItemData(null);	
			dressIcon.GetComponent<DressIconManager>().DrawItem(true);
		}
		else{
			m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/ItemIcon").gameObject.SetActive(true);
			m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/PR_DressIcon").gameObject.SetActive(false);
			
			GameObject itemIcon = m_commonObj[(int)CommonObj.Reward].transform.FindChild("Icon" + (index + 1) + "/ItemIcon").gameObject;
			itemIcon.GetComponent<ItemIconManager>().Init(false);
			itemIcon.GetComponent<ItemIconManager>().LoadIcon(itemData,null,true);
		}

		// These labels are shared by all slots, so each call overwrites them and the last non-null
		// reward loaded sets the text.
		m_commonObj[(int)CommonObj.F_ItemName].GetComponent<TextMesh>().text = itemData.idIn;
		m_commonObj[(int)CommonObj.F_ItemInfo].GetComponent<TextMesh>().text = ResultTextData.TextData[5];
	}
	
	//-------------//
	//--- Anime ---//
	//-------------//
	// カットインアニメ
	private IEnumerator ResultCutInAnime()
	{
		// カットインタイプ
		switch(m_gameResultResponse.grresCf){
			// In each case the flag is set first, so the wait loop below holds until OK is
			// pressed.
			case (int)CUTIN_TYPE.RIVAL:
				// 表示フラグ
				m_cutinViewFlg = true;
				
				// データセット
				RivalDataSet();
				
				// アニメ再生
				m_baseObj.GetComponent<Animator>().Play("ResultCutIn1_AN");
				
				// ライバルのボイス再生
				m_soundManager.VoiceAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
					SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(46,m_gameResultResponse.grresRd.rdRcvi),
					SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(46,m_gameResultResponse.grresRd.rdRcvi),
					true,false,1);
				
				// チュートリアルダイアログインデックス登録
				m_tutoriDialogIndex = 19;
				
				// チュートリアル中
				if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
				{
					// After the wait the flag is set true again, so an OK press during these
					// seconds does not end the cut-in before the tutorial dialog opens.
					yield return new WaitForSeconds(5.0f);
					
					// 表示フラグ
					m_cutinViewFlg = true;
					
					m_dialog0902.GetComponent<TutorialDialog>().Draw(19,null);
				}
				
				break;
			case (int)CUTIN_TYPE.SP_LIVE:
				// 表示フラグ
				m_cutinViewFlg = true;
				
				// データセット
				SpLiveDataSet();
				
				// アニメ再生
				m_baseObj.GetComponent<Animator>().Play("ResultCutIn2_AN");
				
				// The voice uses the first entry of grresUd.udId with 55; the fever case uses 54
				// and the rival follow-up uses 56.
				SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,m_gameResultResponse.grresUd.udId[0].idIi,55);
				
				// チュートリアルダイアログインデックス登録
				m_tutoriDialogIndex = 21;

				// チュートリアル中
				if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
				{
					yield return new WaitForSeconds(4.0f);
							
					// 表示フラグ
					m_cutinViewFlg = true;
					
					m_dialog0902.GetComponent<TutorialDialog>().Draw(21,null);
				}
		
				break;
			case (int)CUTIN_TYPE.FEVER:
				// 表示フラグ
				m_cutinViewFlg = true;
				
				// メインキャラ表示
				m_main2DChar.SetActive(true);
				
				// アニメ再生
				m_baseObj.GetComponent<Animator>().Play("ResultCutIn3_AN");
				
				SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,m_gameResultResponse.grresUd.udId[0].idIi,54);
				
				// フィーバー時間
				m_commonObj[(int)CommonObj.F_TImeLimitNumber].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeText(m_gameResultResponse.cresSt,m_gameResultResponse.grresFet);
				
				// フィーバー突入情報
				m_commonObj[(int)CommonObj.FeverInfo_F_TImeLimitNumber].GetComponent<TextMesh>().text = ResultTextData.TextData[4];
				// チュートリアルダイアログインデックス登録
				m_tutoriDialogIndex = 20;

				// チュートリアル中
				if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
				{
					yield return new WaitForSeconds(5.0f);
							
					// 表示フラグ
					m_cutinViewFlg = true;
					
					m_dialog0902.GetComponent<TutorialDialog>().Draw(20,null);
				}
				break;
		}
		
		// 表示フラグ中
		while(m_cutinViewFlg){
			yield return null;
		}
		
		// カットインタイプ
		if(m_gameResultResponse.grresCf != (int)CUTIN_TYPE.RIVAL && m_gameResultResponse.grresRd != null && m_gameResultResponse.grresRd.rdRt != 0)
		{
			m_cutinViewFlg = true;
			
			// データセット
			RivalDataSet();

			// アニメ再生
			m_baseObj.GetComponent<Animator>().Play("ResultCutIn1_2_AN");
			// チュートリアルダイアログインデックス登録
			m_tutoriDialogIndex = 19;
			
			// m_rewardItemData is set only when rdRt or sdSf equals 3; each data step clears it first.
			if(m_rewardItemData != null){
				SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,m_gameResultResponse.grresUd.udId[0].idIi,56);
				// The 1.5 second delay comes before the reward dialog opens over the running
				// animation.
				yield return new WaitForSeconds(1.5f);
				// アイテム獲得の演出
				m_dialog0004.GetComponent<IconMessageDialog>().DrawIconItemData(3,m_rewardItemData,null);							
			}
		
			// 表示フラグ中
			while(m_cutinViewFlg){
				yield return null;
			}
		}
		
		// カットインタイプ
		// スペシャルライブに入ってないら
		
		
		if(m_gameResultResponse.grresCf != (int)CUTIN_TYPE.SP_LIVE)
		{
			// スペシャルライブ情報
			if(m_gameResultResponse.grresSd != null && m_gameResultResponse.grresSd.sdSf != 0){
				m_cutinViewFlg = true;
				// データセット
				SpLiveDataSet();
				// アニメ再生
				m_baseObj.GetComponent<Animator>().Play("ResultCutIn2_2_AN");
				
				// チュートリアルダイアログインデックス登録
				m_tutoriDialogIndex = 21;
			
				if(m_rewardItemData != null){
					yield return new WaitForSeconds(1.5f);
					// アイテム獲得時のダイアログ
					m_dialog0004.GetComponent<IconMessageDialog>().DrawIconItemData(3,m_rewardItemData,null);							
				}
				
				// 表示フラグ中
				while(m_cutinViewFlg){
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// ボタンをクリックしたときの処理
	/// </summary>
	/// <param name="name">Name.オブジェクトの名前</param>
	private void ButtonClick(string name)
	{
		// OK releases whichever wait loop is active and plays the animation that clears the panel.
		if(name == "ok"){
			// カットイン終了
			m_cutinViewFlg = false;

			// アニメ再生
			m_baseObj.GetComponent<Animator>().Play("ResultCutNone_AN");
		}
		// チュートリアル
		else if(name == "help"){
			// チュートリアルダイアログ表示
			Debug.Log("tutorialDialogIndex = " + m_tutoriDialogIndex);
			// Index 0 means no cut-in branch has run yet, so help does nothing.
			if(m_tutoriDialogIndex != 0){
				m_dialog0902.GetComponent<TutorialDialog>().DrawNoBit(m_tutoriDialogIndex,null);			
			}
		}
	}
}
