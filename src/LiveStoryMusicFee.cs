/*
 * Runs a dialog that shows one song's score, combo and clear medal status and lets the player open
 * reward details for each medal. Start looks up child objects under W_Dialog once and caches them
 * in lists whose order follows ObjectType, so the rest of the class reads them with enum casts.
 * DrawDialog takes a LiveRewardResponse, plays the opening animation, raises the global
 * open-dialog count and fills the texts and earned markers from the response arrays. A medal
 * button click plays a sound and passes one cell of the stored response to
 * IconMessageDialog.DrawReward. The close button calls CloseDialog, which lowers the count and
 * plays the closing animation only while the dialog is marked open.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs an Animator on the same object and a W_Dialog child that holds the twelve medal buttons,
/// the close button and the text meshes. Start must run before DrawDialog, because DrawDialog uses
/// the animator and lists that Start fills.
/// </summary>
public class LiveStoryMusicFee : MonoBehaviour {

	/// <summary>
	/// Each value is cast to int and used as an index into m_animationTypeStr, so this enum and
	/// that array must stay in the same order. Only IN and OUT are played in this class.
	/// </summary>
	public enum AnimationType
	{
		WAIT,
		IN,
		OUT,
		WAIT2,
	}

	// ダイアログで使っているオブジェクトの種類
	public enum ObjectType
	{
		/// <summary>
		/// Values 0 to 11 index both m_clearObj and m_numberTkTm, because both Init methods add the
		/// medal entries in this same C, B, A, S order for score, combo and clear. Values 12 to 14
		/// index only m_numberTkTm. DIALOG_CLOSE (15) is only a button id for ButtonClick.
		/// Inserting or reordering values would shift every one of these lookups.
		/// </summary>
		SCORE_C,
		SCORE_B,
		SCORE_A,
		SCORE_S,
		COMBO_C,
		COMBO_B,
		COMBO_A,
		COMBO_S,
		CLEAR_C,
		CLEAR_B,
		CLEAR_A,
		CLEAR_S,
		/// <summary>
		/// MY_SCORE, MY_COMBO and MY_CLEAR are 12, 13 and 14. They line up with the thirteenth to
		/// fifteenth text meshes added after the twelve medal numbers.
		/// </summary>
		MY_SCORE,
		MY_COMBO,
		MY_CLEAR,
		DIALOG_CLOSE,
	}

	/// <summary>
	/// These values are the row index i used with lrresHp, lrresRp and lrresRcf in DrawDialog.
	/// Their order, SCORE then COMBO then CLEAR, matches the first index of lrresRrl in
	/// ButtonClick.
	/// </summary>
	public enum KindInfoType
	{
		SCORE,
		COMBO,
		CLEAR,
	}

	// アニメーション名
	private string[] m_animationTypeStr =
	{
		"DialogWait_AN",
		"DialogIn_AN",
		"DialogOut_AN",
		"DialogWait2_AN",
	};

	// 自身のAnimatorコンポーネント
	private Animator m_animator;

	// クリアリストのオブジェクト
	private List<GameObject> m_clearObj;

	// 数値が表示されるtk2dTextMesh
	private List<tk2dTextMesh> m_numberTkTm;
	/// <summary>
	/// Unity TextMesh components rather than tk2dTextMesh. They hold the dialog heading (text entry
	/// 48 plus the difficulty text) and the album or song name.
	/// </summary>
	private TextMesh m_title;
	private TextMesh m_musicTitle;

	// アイコンダイアログのスクリプト
	private IconMessageDialog m_dialog;
	
	// 開いている事を判断するフラグ
	bool m_openFlag = false;

	// 選択した曲リザルト
	private LiveRewardResponse m_liveRewardResponse;

	// SEを鳴らすクラス
	private BGMEffectManager m_soundManager;
	
	//---------------------------------------
	// 初期化処理
	//---------------------------------------
	void Start ()
	{
		// ボタンの初期化
		InitButtonSetting();
		// オブジェクトの初期化
		InitGameObjectSetting();
		// テキストメッシュの初期化
		InitTextMeshSetting();
		// アイコンダイアログのスクリプト取得
		m_dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0004").GetComponent<IconMessageDialog>();
		// Animatorコンポーネントの取得
		m_animator = GetComponent<Animator>();

		// Found by absolute scene name each time Start runs. ButtonClick uses it to play a sound
		// effect before every action.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	//------------------------------------
	// ボタンコールバック初期化
	//------------------------------------
	void InitButtonSetting()
	{
		// Wダイアログのボタン
		//スコアメダルC
		transform.FindChild("W_Dialog/B_MedalScoreC").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.SCORE_C);
		//スコアメダルB
		transform.FindChild("W_Dialog/B_MedalScoreB").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.SCORE_B);
		//スコアメダルA
		transform.FindChild("W_Dialog/B_MedalScoreA").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.SCORE_A);
		//スコアメダルS
		transform.FindChild("W_Dialog/B_MedalScoreS").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.SCORE_S);
		//コンボメダルC
		transform.FindChild("W_Dialog/B_MedalComboC").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.COMBO_C);
		//コンボメダルB
		transform.FindChild("W_Dialog/B_MedalComboB").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.COMBO_B);
		//コンボメダルA
		transform.FindChild("W_Dialog/B_MedalComboA").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.COMBO_A);
		//コンボメダルS
		transform.FindChild("W_Dialog/B_MedalComboS").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.COMBO_S);
		//クリアメダルC
		transform.FindChild("W_Dialog/B_MedalClearC").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.CLEAR_C);
		//クリアメダルB
		transform.FindChild("W_Dialog/B_MedalClearB").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.CLEAR_B);
		//クリアメダルA
		transform.FindChild("W_Dialog/B_MedalClearA").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.CLEAR_A);
		//クリアメダルS
		transform.FindChild("W_Dialog/B_MedalClearS").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.CLEAR_S);
		//閉じる
		transform.FindChild("W_Dialog/B_DialogClose").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick((int)ObjectType.DIALOG_CLOSE);
	}

	//------------------------------
	// オブジェクト初期化
	//------------------------------
	void InitGameObjectSetting()
	{
		// リストインスタンス化
		m_clearObj = new List<GameObject>();
		// リストクリア
		m_clearObj.Clear();
		// 各メダルの獲得表示オブジェクト
		// スコアメダルC
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalScoreC/S_Clear").gameObject);
		// スコアメダルB
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalScoreB/S_Clear").gameObject);
		// スコアメダルA
		m_clearObj.Add (transform.FindChild("W_Dialog/B_MedalScoreA/S_Clear").gameObject);
		// スコアメダルS
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalScoreS/S_Clear").gameObject);
		// コンボメダルC
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalComboC/S_Clear").gameObject);
		// コンボメダルB
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalComboB/S_Clear").gameObject);
		// コンボメダルA
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalComboA/S_Clear").gameObject);
		// コンボメダルS
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalComboS/S_Clear").gameObject);
		// クリアメダルC
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalClearC/S_Clear").gameObject);
		// クリアメダルB
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalClearB/S_Clear").gameObject);
		// クリアメダルA
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalClearA/S_Clear").gameObject);
		// クリアメダルS
		m_clearObj.Add(transform.FindChild("W_Dialog/B_MedalClearS/S_Clear").gameObject);
	}

	//------------------------------
	// テキストメッシュ初期化
	//------------------------------
	void InitTextMeshSetting()
	{
		// リストインスタンス化
		m_numberTkTm = new List<tk2dTextMesh>();
		// リストクリア
		m_numberTkTm.Clear();
		// 数値変数
		// スコアメダルC
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalScoreC/S_MyNum").GetComponent<tk2dTextMesh>());
		// スコアメダルB
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalScoreB/S_MyNum").GetComponent<tk2dTextMesh>());
		// スコアメダルA
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalScoreA/S_MyNum").GetComponent<tk2dTextMesh>());
		// スコアメダルS
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalScoreS/S_MyNum").GetComponent<tk2dTextMesh>());
		// コンボメダルC
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalComboC/S_MyNum").GetComponent<tk2dTextMesh>());
		// コンボメダルB
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalComboB/S_MyNum").GetComponent<tk2dTextMesh>());
		// コンボメダルA
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalComboA/S_MyNum").GetComponent<tk2dTextMesh>());
		// コンボメダルS
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalComboS/S_MyNum").GetComponent<tk2dTextMesh>());
		// クリアメダルC
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalClearC/S_MyNum").GetComponent<tk2dTextMesh>());
		// クリアメダルB
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalClearB/S_MyNum").GetComponent<tk2dTextMesh>());
		// クリアメダルA
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalClearA/S_MyNum").GetComponent<tk2dTextMesh>());
		// クリアメダルS
		m_numberTkTm.Add(transform.FindChild("W_Dialog/B_MedalClearS/S_MyNum").GetComponent<tk2dTextMesh>());
		// マイスコアの数値
		m_numberTkTm.Add(transform.FindChild("W_Dialog/F_MyHiScore").GetComponent<tk2dTextMesh>());
		// マイコンボの数値
		m_numberTkTm.Add(transform.FindChild("W_Dialog/F_MyMaxCombo").GetComponent<tk2dTextMesh>());
		// マイクリアの数値
		m_numberTkTm.Add(transform.FindChild("W_Dialog/F_MyClear").GetComponent<tk2dTextMesh>());

		// This heading and the music title are kept outside m_numberTkTm, so they have no
		// ObjectType index and are set directly in DrawDialog.
		m_title = transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>();

		m_musicTitle = transform.FindChild ("W_Dialog/F_MusicTitle").GetComponent<TextMesh> ();
	}

	// フレーム毎に行う処理
	void Update ()
	{
	}


	//---------------------------------------------------
	// ダイアログの描画
	// ダイアログを開いたときに呼ばれる処理                     
	// argDifficulty 	: 選択した難易度
	// argAlbumName		: 選択した曲／アルバム名
	// argResponse		: 結果ステータス群
	//---------------------------------------------------
	public void DrawDialog(int argDifficulty, string argAlbumName, LiveRewardResponse argResponse)
	{
		// ダイアログが開いているカウントを１増やす
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		// リザルトに渡します
		m_liveRewardResponse = argResponse;
		// ダイアログを開きます
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
		// ダイアログが開いているようにしておく
		m_openFlag = true;

		// By this point the open count has been raised and m_openFlag set, before any text is
		// filled. Each DrawDialog call adds one to the count.
		Debug.Log ("[DrawDialog]  : " + argAlbumName);

		// 難易度の文字の設定
		string strDifficulty = string.Empty;
		// Difficulty 0 to 3 maps to consecutive text entries 49 to 52. Any other value leaves
		// strDifficulty empty, so the heading becomes entry 48 followed by two spaces.
		switch(argDifficulty)
		{
		case 0:
			strDifficulty = DialogTextData.TextData[49];
			break;
		case 1:
			strDifficulty = DialogTextData.TextData[50];
			break;
		case 2:
			strDifficulty = DialogTextData.TextData[51];
			break;
		case 3:
			strDifficulty = DialogTextData.TextData[52];
			break;
		}

		//タイトルの設定
		m_title.text = DialogTextData.TextData[48]+"  "+strDifficulty;
		// アルバムタイトルの設定
		m_musicTitle.text = argAlbumName;

		// argResponseから各ステータスの格納＆表示
		for(int i = 0; i < argResponse.lrresHp.Length; i++)
		{
			// The loop runs once per element of lrresHp, and i selects the category. Rows 0, 1 and
			// 2 fill the score, combo and clear sections. Any further rows match no case and are
			// ignored. If lrresHp has fewer than three elements, the sections that are not reached
			// keep whatever text and markers they showed before. Each case expects lrresRp and
			// lrresRcf to have at least four columns in that row.
			switch(i)
			{
			// Row 0 sets the personal best from lrresHp[0] and the four medal numbers from
			// lrresRp[0,0..3]. Each S_Clear marker is shown when the matching lrresRcf[0,n] is
			// nonzero and hidden when it is zero. For example, lrresRcf[0,2] = 1 turns on the
			// marker under B_MedalScoreA.
			case (int)KindInfoType.SCORE:	// スコアがあるか
				// マイスコアを表示
				m_numberTkTm[(int)ObjectType.MY_SCORE].text = "" + argResponse.lrresHp[i];
				// 各メダルのが表示
				m_numberTkTm[(int)ObjectType.SCORE_C].text = "" + argResponse.lrresRp[i,0];
				// The "" + value concatenation turns the number into a string for the text mesh,
				// so no format is applied.
				m_numberTkTm [(int)ObjectType.SCORE_B].text = "" + argResponse.lrresRp [i, 1];
				m_numberTkTm[(int)ObjectType.SCORE_A].text = "" + argResponse.lrresRp[i,2];
				m_numberTkTm[(int)ObjectType.SCORE_S].text = "" + argResponse.lrresRp[i,3];
				// Cメダルを獲得しているかの表示の判定
				if(argResponse.lrresRcf[i,0] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.SCORE_C].SetActive(false);
				}
				// 獲得していた場合
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.SCORE_C].SetActive(true);
				}
				// Bメダルを獲得しているかの表示の判定
				if(argResponse.lrresRcf[i,1] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.SCORE_B].SetActive(false);
				}
				// 獲得していた場合
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.SCORE_B].SetActive(true);
				}
				// スコアメダルAの表示の判定
				if(argResponse.lrresRcf[i,2] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.SCORE_A].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.SCORE_A].SetActive(true);
				}
				// スコアメダルSの表示の判定
				if(argResponse.lrresRcf[i,3] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.SCORE_S].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.SCORE_S].SetActive(true);
				}
				// The break keeps row 0 from running into the combo case. Every row writes only
				// its own section.
				break;
			// Row 1 follows the same pattern as row 0. It writes into the COMBO_* and MY_COMBO
			// entries, which sit four and one places later in the lists.
			case (int)KindInfoType.COMBO:	// コンボがあるか
				// マイコンボを表示
				m_numberTkTm[(int)ObjectType.MY_COMBO].text = "" + argResponse.lrresHp[i];
				// 各メダルのが表示
				m_numberTkTm[(int)ObjectType.COMBO_C].text = "" + argResponse.lrresRp[i,0];
				// 各メダルのが表示
				m_numberTkTm[(int)ObjectType.COMBO_B].text = "" + argResponse.lrresRp[i,1];
				m_numberTkTm[(int)ObjectType.COMBO_A].text = "" + argResponse.lrresRp[i,2];
				m_numberTkTm[(int)ObjectType.COMBO_S].text = "" + argResponse.lrresRp[i,3];
				// コンボメダルC表示の判定
				if(argResponse.lrresRcf[i,0] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.COMBO_C].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.COMBO_C].SetActive(true);
				}
				// コンボメダルB表示の判定
				if(argResponse.lrresRcf[i,1] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.COMBO_B].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.COMBO_B].SetActive(true);
				}
				// コンボメダルAの表示の判定
				if(argResponse.lrresRcf[i,2] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.COMBO_A].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.COMBO_A].SetActive(true);
				}
				// コンボメダルSの表示の判定
				if(argResponse.lrresRcf[i,3] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.COMBO_S].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.COMBO_S].SetActive(true);
				}
				// After row 1 the combo markers are set in both directions, so a marker left on by
				// an earlier response is turned off when the new flag is zero.
				break;
			// Row 2 fills the clear section from the same three arrays. It writes CLEAR_* (8 to
			// 11) and MY_CLEAR (14).
			case (int)KindInfoType.CLEAR:	// クリアがあるか
				// マイクリアを表示
				m_numberTkTm[(int)ObjectType.MY_CLEAR].text = "" + argResponse.lrresHp[i];
				// 各メダルのが表示
				m_numberTkTm[(int)ObjectType.CLEAR_C].text = "" + argResponse.lrresRp[i,0];
				// 各メダルのが表示
				m_numberTkTm[(int)ObjectType.CLEAR_B].text = "" + argResponse.lrresRp[i,1];
				// Columns 2 and 3 of each row are the A and S medals, matching the C, B, A, S
				// column order used in every case.
				m_numberTkTm[(int)ObjectType.CLEAR_A].text = "" + argResponse.lrresRp[i,2];
				m_numberTkTm[(int)ObjectType.CLEAR_S].text = "" + argResponse.lrresRp[i,3];

				// クリアメダルCの表示の判定
				if(argResponse.lrresRcf[i,0] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.CLEAR_C].SetActive(false);
				}
				// 獲得していた場合
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.CLEAR_C].SetActive(true);
				}
				// クリアメダルBの表示の判定
				if(argResponse.lrresRcf[i,1] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.CLEAR_B].SetActive(false);
				}
				// 獲得していた場合
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.CLEAR_B].SetActive(true);
				}
				// クリアメダルAの表示の判定
				if(argResponse.lrresRcf[i,2] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.CLEAR_A].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.CLEAR_A].SetActive(true);
				}
				// クリアメダルSの表示の判定
				if(argResponse.lrresRcf[i,3] == 0)
				{
					// 表示を消す
					m_clearObj[(int)ObjectType.CLEAR_S].SetActive(false);
				}
				// 獲得していた場合表示
				else 
				{
					// 表示する
					m_clearObj[(int)ObjectType.CLEAR_S].SetActive(true);
				}
				// Only rows 0 to 2 have a case. A response whose arrays hold more rows still
				// updates just these three sections.
				break;
			}
		}
	}

	//---------------------------------------------------
	// ダイアログ終了のメソッド
	//---------------------------------------------------
	public void CloseDialog()
	{	
		// m_openFlagがtrueの時処理を行う
		if(m_openFlag)
		{
			// ダイアログが開いているカウントを１減らす
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			// ダイアログを閉じる
			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
			// ダイアログが閉じているフラグにする
			m_openFlag = false;
		}
	}

	//----------------------------
	// ボタンコールバック
	//----------------------------
	void ButtonClick(int argObjectType)
	{

		// The argument is the ObjectType value bound when InitButtonSetting registered each
		// OnClick lambda. Every value from 0 to 11 and 15 has a case here. The medal cases read
		// m_liveRewardResponse, so they depend on DrawDialog having stored a response first.
		switch(argObjectType)
		{
		case (int)ObjectType.SCORE_C:	// スコアメダルCボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			// Each medal case passes lrresRrl[row, column] using zero-based indexes, followed by
			// one-based category and grade numbers. For example, COMBO_A reads lrresRrl[1,2] and
			// passes 2 and 3, while CLEAR_S reads lrresRrl[2,3] and passes 3 and 4.
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[0,0], 1, 1, null);
			break;
		case (int)ObjectType.SCORE_B:	// スコアメダルBボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[0,1], 1, 2, null);
			break;
		case (int)ObjectType.SCORE_A:	// スコアメダルAボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[0,2], 1, 3, null);
			break;
		case (int)ObjectType.SCORE_S:	// スコアメダルSボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[0,3], 1, 4, null);
			break;
		case (int)ObjectType.COMBO_C:	// コンボメダルCボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			// Combo buttons use row 1 of lrresRrl and category number 2.
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[1,0], 2, 1, null);
			break;
		case (int)ObjectType.COMBO_B:	// コンボメダルBボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[1,1], 2, 2, null);
			break;
		case (int)ObjectType.COMBO_A:	// コンボメダルAボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[1,2], 2, 3, null);
			break;
		case (int)ObjectType.COMBO_S:	// コンボメダルSボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[1,3], 2, 4, null);
			break;
		case (int)ObjectType.CLEAR_C:	// クリアメダルCボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			// Clear buttons use row 2 of lrresRrl and category number 3.
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[2,0], 3, 1, null);
			break;
		case (int)ObjectType.CLEAR_B:	// クリアメダルBボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[2,1], 3, 2, null);
			break;
		case (int)ObjectType.CLEAR_A:	// クリアメダルAボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[2,2], 3, 3, null);
			break;
		case (int)ObjectType.CLEAR_S:	// クリアメダルSボタン
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			m_dialog.DrawReward(m_liveRewardResponse.lrresRrl[2,3], 3, 4, null);
			break;
		case (int)ObjectType.DIALOG_CLOSE:// 閉じるボタン
			// The close button plays SE_003 instead of the SE_002 used by the medal buttons.
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_003), false, 100, (int)BGMEffectManager.EffectAudioPlayType.SE);
			// CloseDialog acts only while m_openFlag is true. A second close click therefore does
			// not lower the global open count again or replay the closing animation.
			CloseDialog();
			break;
		}
	}

	/// <summary>
	/// Returns m_openFlag, which DrawDialog sets to true and CloseDialog sets to false. The value
	/// switches as soon as those methods run and does not wait for the in or out animation to
	/// finish.
	/// </summary>
	public bool GetOpenFlag()
	{
		return m_openFlag;
	}
}
