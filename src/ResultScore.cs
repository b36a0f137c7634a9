/*
 * Runs the live-clear result screen. Start caches the UI objects under Result1 and the dialog
 * objects, Init stores the GameResultResponse, and Draw shows the character, event points and
 * jacket before starting the ResultTopAnime coroutine. That coroutine counts up the score, then
 * reveals the counts, full combo and rank on fixed timers, and finally calls HiscoreEffect. A
 * mouse press while m_animeFlg is set stops the coroutine, and Skip shows the same final state at
 * once. HiscoreEffect either plays the high-score cut-in, whose OK button leads to ButtonClick, or
 * goes straight to DialogDraw, which shows pending dialogs one after another before raising the OK
 * button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResultScore : MonoBehaviour
{

	private GameResultResponse m_gameResultResponse;

	private GameObject m_centerBaseObj;

	/// <summary>
	/// Indexed by RESULT_OBJ; Start sizes it 18, which equals RESULT_OBJ.MAX.
	/// </summary>
	private GameObject[] m_resultObj;

	/// <summary>
	/// Holds the five rank animators, RankAnime_1 to RankAnime_5; rank n plays element n - 1.
	/// </summary>
	private GameObject[] m_resultRankObj;

	private GameObject m_2DcharObj;

	private enum RESULT_ASSET_NUM
	{
		CHAR,
		ALBUM,
		MAX
	}

	public GameObject m_resouceManager;

	/// <summary>
	/// AlbumLoadEnd reads its first entry as the jacket texture.
	/// </summary>
	private List<AssetBundleData> m_assetBundleDataList;

	private AssetBundleData[] m_bannerAssetData;

	/// <summary>
	/// Set by AlbumLoadEnd; LoadCheck waits for it.
	/// </summary>
	private bool m_albmuLoad = false;
	
	/// <summary>
	/// Set once LoadCheck sees both the character and the album ready; Init clears it.
	/// </summary>
	private bool m_loadCheck = false;
	
	/// <summary>
	/// Paired with m_indexArr: element i holds the starting local position of the number field
	/// whose RESULT_OBJ index is m_indexArr[i].
	/// </summary>
	private Vector3[] m_VecArr;
	
	private int[] m_indexArr;

	/// <summary>
	/// True while ResultTopAnime runs its timed steps. Update allows skipping only while it is set,
	/// and both Skip and the end of the coroutine clear it.
	/// </summary>
	private bool m_animeFlg = false;

	private BGMEffectManager m_soundManager;

	/// <summary>
	/// Set while a dialog from DialogDraw is open. DialogClose clears it 0.33 s after the dialog's
	/// callback, which lets DialogDraw move on.
	/// </summary>
	private bool m_dialogFlg = false;
	private GameObject m_dialog0415;
	private GameObject m_dialog0412;
	private GameObject m_dialog0411;
	private GameObject m_dialog0902;

	/// <summary>
	/// Matches the five RankAnime objects found in Start.
	/// </summary>
	private const int MAX_RANK = 5;

	private enum RESULT_OBJ
	{
		Character2D, 
		LiveClear,
		F_ScoreNumber,
		F_MaxCombo,
		F_PerfectNumber,
		F_GoodNumber,
		F_BadNumber,
		F_MissNumber,
		F_BestScoreNumber,
		F_BestComboNumber,
		NewRecordAnime,
		FullCombo,
		CDJacket,
		B_OK,
		ResultNumber,
		HighScoreCutIn,

		F_EventPoint,

		F_EventText,

		MAX
	}

	private void Start()
	{
		m_dialogFlg = false;
		m_animeFlg = false;
		this.m_centerBaseObj = GameObject.Find("UICamera/Anchor/Result/Result1").gameObject;
		this.m_resultObj = new GameObject[18];
		this.m_resultObj[(int)RESULT_OBJ.Character2D] = m_centerBaseObj.transform.FindChild("2DCharacter").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.LiveClear] = m_centerBaseObj.transform.FindChild("LiveClear").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_ScoreNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_ScoreNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_MaxCombo] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_MaxCombo").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_PerfectNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_PerfectNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_GoodNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_GoodNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_BadNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_BadNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_MissNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_MissNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_BestScoreNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_BestScoreNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_BestComboNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_BestComboNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.NewRecordAnime] = m_centerBaseObj.transform.FindChild("LiveClear/NewRecordAnime").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.FullCombo] = m_centerBaseObj.transform.FindChild("LiveClear/FullCombo").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.CDJacket] = m_centerBaseObj.transform.FindChild("LiveClear/CDJacket").gameObject;
		// B_OK and HighScoreCutIn sit beside Result1 under Result, so they are found by absolute
		// path rather than relative to m_centerBaseObj.
		this.m_resultObj[(int)RESULT_OBJ.B_OK] = GameObject.Find("UICamera/Anchor/Result/B_OK").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.ResultNumber] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.HighScoreCutIn] = GameObject.Find("UICamera/Anchor/Result/HighScoreCutIn");
		this.m_resultObj[(int)RESULT_OBJ.F_EventPoint] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_EventPoint").gameObject;
		this.m_resultObj[(int)RESULT_OBJ.F_EventText] = m_centerBaseObj.transform.FindChild("LiveClear/ResultNumber/F_EventText").gameObject;
		// The cut-in's own OK button is wired once here; its click continues the flow in
		// ButtonClick.
		this.m_resultObj[(int)RESULT_OBJ.HighScoreCutIn].transform.FindChild("B_OK").GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("hiscoreOk");
		};

		this.m_resultRankObj = new GameObject[5];
		for (var i = 0; i < this.m_resultRankObj.Length; ++i)
		{
			this.m_resultRankObj[i] = m_centerBaseObj.transform.FindChild("LiveClear/RankAnime_" + (i + 1)).gameObject;
		}

		// Full combo starts hidden and is shown only when maxCombo equals fullCombo.
		this.m_resultObj[(int)RESULT_OBJ.FullCombo].SetActive(false);
		
		this.m_assetBundleDataList = new List<AssetBundleData>();
		this.m_VecArr = new Vector3[7];
		this.m_indexArr = new int[7];
		this.m_VecArr[0] = this.m_resultObj[(int)RESULT_OBJ.F_PerfectNumber].transform.localPosition;
		this.m_VecArr[1] = this.m_resultObj[(int)RESULT_OBJ.F_GoodNumber].transform.localPosition;
		this.m_VecArr[2] = this.m_resultObj[(int)RESULT_OBJ.F_BadNumber].transform.localPosition;
		this.m_VecArr[3] = this.m_resultObj[(int)RESULT_OBJ.F_MissNumber].transform.localPosition;
		this.m_VecArr[4] = this.m_resultObj[(int)RESULT_OBJ.F_BestScoreNumber].transform.localPosition;
		this.m_VecArr[5] = this.m_resultObj[(int)RESULT_OBJ.F_BestComboNumber].transform.localPosition;
		this.m_VecArr[6] = this.m_resultObj[(int)RESULT_OBJ.F_MaxCombo].transform.localPosition;
		this.m_indexArr[0] = (int)RESULT_OBJ.F_PerfectNumber;
		this.m_indexArr[1] = (int)RESULT_OBJ.F_GoodNumber;
		this.m_indexArr[2] = (int)RESULT_OBJ.F_BadNumber;
		this.m_indexArr[3] = (int)RESULT_OBJ.F_MissNumber;
		this.m_indexArr[4] = (int)RESULT_OBJ.F_BestScoreNumber;
		this.m_indexArr[5] = (int)RESULT_OBJ.F_BestComboNumber;
		this.m_indexArr[6] = (int)RESULT_OBJ.F_MaxCombo;

		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		// The four dialogs are found once here and are used by DialogDraw in a fixed order.
		m_dialog0415 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0415").gameObject;
		m_dialog0412 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0412").gameObject;
		m_dialog0411 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0411").gameObject;
		m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902").gameObject;
	}
	
	private void Update()
	{
		// Any left-click during the animation skips it; once m_animeFlg is cleared, clicks here do
		// nothing.
		if (m_animeFlg && Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Stopped first so the coroutine cannot later overwrite the values or call
			// HiscoreEffect a second time after Skip has.
			StopCoroutine("ResultTopAnime");
			Skip();
		}
	}
	
	/// <summary>
	/// Only stores the response and resets the load flags. Draw must come after this call, since
	/// Draw and every later step read m_gameResultResponse.
	/// </summary>
	public void Init(GameResultResponse gameResultResponse)
	{
		Debug.Log("init start");
		m_albmuLoad = false;
		m_loadCheck = false;
		m_gameResultResponse = gameResultResponse;
		Debug.Log("init end");
	}
	
	public void Draw (GameObject charObj, Sprite albumSprite)
	{
		//UI出す
		this.m_centerBaseObj.transform.FindChild("LiveClear").gameObject.SetActive(true);
		this.m_centerBaseObj.transform.FindChild("BattleResult").gameObject.SetActive(false);
		
		//キャラ表示
		m_2DcharObj = charObj;
		// The passed character is reparented under the Character2D frame at z 0.1 and then
		// activated.
		m_2DcharObj.transform.parent = this.m_resultObj[(int)RESULT_OBJ.Character2D].transform;
		m_2DcharObj.transform.localPosition = new Vector3(0, 0, 0.1f);
		
		m_2DcharObj.SetActive(true);
		
		GameObject liveLoopBGObj = this.m_centerBaseObj.transform.FindChild("LiveClear/LoopBG/EventObject").gameObject;
		liveLoopBGObj.SetActive(false);
		this.m_resultObj[(int)RESULT_OBJ.F_EventPoint].transform.GetComponent<tk2dTextMesh>().text = "";
		this.m_resultObj[(int)RESULT_OBJ.F_EventText].transform.GetComponent<TextMesh>().text = "";
		// Event points appear only when udEl is nonzero and points were gained. Otherwise the
		// texts stay empty and the event background stays hidden.
		if(m_gameResultResponse.gcresUd.udEl != 0 && m_gameResultResponse.grresEgi > 0)
		{
			liveLoopBGObj.SetActive(true);
			this.m_resultObj[(int)RESULT_OBJ.F_EventPoint].transform.GetComponent<tk2dTextMesh>().text = ""+m_gameResultResponse.grresEi+"(+"+m_gameResultResponse.grresEgi+")";
			this.m_resultObj[(int)RESULT_OBJ.F_EventText].transform.GetComponent<TextMesh>().text = ""+m_gameResultResponse.grresEin;
		}
		
		//CD表示
		this.m_resultObj[(int)RESULT_OBJ.CDJacket].transform.GetComponent<SpriteRenderer>().sprite = albumSprite;
		
		
		// Started by name rather than by IEnumerator so that Update's
		// StopCoroutine("ResultTopAnime") can stop it.
		this.StartCoroutine("ResultTopAnime");

	}
	
	private void Skip()
	{
		// Sets the final state of ResultTopAnime in one frame. Best score and combo come from
		// grresHs and grresHc, and a rankNum of 0 is treated as 1 so the rank index below is not
		// negative.
		GlobalManager.ResultTopData tmpResultData = GlobalManager.Instance.g_resultTopData;
		tmpResultData.bestScore = m_gameResultResponse.grresHs;
		tmpResultData.bestCombo = m_gameResultResponse.grresHc;
		if(tmpResultData.rankNum==0)tmpResultData.rankNum = 1;
		

		//数値表示
		this.m_resultObj[(int)RESULT_OBJ.F_ScoreNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.nowScoreNum;
		this.m_resultObj[(int)RESULT_OBJ.F_PerfectNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.perfectNum;
		this.m_resultObj[(int)RESULT_OBJ.F_GoodNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.goodNum;
		this.m_resultObj[(int)RESULT_OBJ.F_BadNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.badNum;
		this.m_resultObj[(int)RESULT_OBJ.F_MissNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.missNum;
		this.m_resultObj[(int)RESULT_OBJ.F_BestScoreNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.bestScore;
		this.m_resultObj[(int)RESULT_OBJ.F_BestComboNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.bestCombo;
		this.m_resultObj[(int)RESULT_OBJ.F_MaxCombo].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.maxCombo;

		//エフェクト表示
		this.m_resultObj[(int)RESULT_OBJ.ResultNumber].GetComponent<Animator>().Play("ResultFullNumberIn_AN");

		if(tmpResultData.maxCombo == tmpResultData.fullCombo)
		{
			m_resultObj[(int)RESULT_OBJ.FullCombo].SetActive(true);
			m_resultObj[(int)RESULT_OBJ.FullCombo].transform.GetComponent<Animator>().Play("ResultFullCombo_AN");
		}
		// rankNum must be 1 to 5 here; a value above 5 would index past m_resultRankObj.
		m_resultRankObj[tmpResultData.rankNum - 1].transform.GetComponent<Animator>().Play("ResultRankEvalu_AN");
		
		m_animeFlg = false;

		// Skip calls HiscoreEffect directly because the coroutine that would have called it was
		// stopped.
		HiscoreEffect();
	}

	private void HiscoreEffect()
	{
		//ハイスコアの演出を出したい場合ここを変える
		if(m_gameResultResponse.grresFs > m_gameResultResponse.grresHs)
		{
			// Reached only when grresFs is strictly greater than grresHs; equal values take the
			// dialog path. The cut-in shows grresFs and waits for its own OK button, which calls
			// ButtonClick.
			this.m_resultObj[(int)RESULT_OBJ.HighScoreCutIn].transform.FindChild("F_Score").GetComponent<tk2dTextMesh>().text
				= "" + m_gameResultResponse.grresFs;

		   this.m_resultObj[(int)RESULT_OBJ.HighScoreCutIn].GetComponent<Animator>().Play("ResultHighScoreCutIn_AN");
		
		}else{
			// Without the cut-in, dialogs start at once, and the OK button is raised now as well
			// as again at the end of DialogDraw.
			this.StartCoroutine("DialogDraw");
			
			this.m_resultObj[(int)RESULT_OBJ.B_OK].transform.GetComponent<Animator>().Play("ResultButtonUp_AN");
		}
		// The voice plays on both paths, with the first udId entry's idIi and 46 plus grresCr as
		// its arguments.
		SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager, m_gameResultResponse.grresUd.udId[0].idIi, 46 + m_gameResultResponse.grresCr);
	}


	/************************
		非同期処理
	************************/

	private IEnumerator LoadCheck()
	{
		// Polls once per frame until the character's Char2DManager reports m_settingFlag, then
		// until AlbumLoadEnd has run; m_loadCheck is set only after both.
		while(!m_2DcharObj.GetComponent<Char2DManager>().m_settingFlag)
		{
			yield return 0;
		}
			
		while(!this.m_albmuLoad)
		{
			yield return 0;
		}
		
		this.m_loadCheck = true;
	}

	private void AlbumLoadEnd()
	{
		this.m_albmuLoad = true;
		// Expects the first list entry to hold a Texture2D. The sprite covers the whole texture
		// with a centred pivot and replaces the jacket set in Draw.
		Texture2D texture = (Texture2D)m_assetBundleDataList[0]._asset;
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		this.m_resultObj[(int)RESULT_OBJ.CDJacket].transform.GetComponent<SpriteRenderer>().sprite = sprite;
	}
	
	/// <summary>
	/// The timed steps are a 400 ms wait, the score count-up, a 400 ms wait, the counts and full
	/// combo, a 670 ms wait, the rank, a 900 ms wait, and then HiscoreEffect.
	/// </summary>
	private IEnumerator ResultTopAnime()
	{
		//アニメフラグたて
		m_animeFlg = true;
		
		//タイマー
		int time = 0;
		
		//終了時の時間
		int endTime = 400;

		//仮に作ったResultData
		GlobalManager.ResultTopData tmpResultData = GlobalManager.Instance.g_resultTopData;
		tmpResultData.bestScore = m_gameResultResponse.grresHs;
		tmpResultData.bestCombo = m_gameResultResponse.grresHc;
		if(tmpResultData.rankNum==0)tmpResultData.rankNum = 1;

		
		//LIVE CLEAR アニメ
		this.m_resultObj[(int)RESULT_OBJ.LiveClear].GetComponent<Animator>().Play("Result_LiveClear_AN");
		
		//フレーム感覚で経過時間を足しながらタイマー終了まで進める

		while (time <= endTime)
		{			
			//フレーム間隔で時間を足します			
			time  += (int)(Time.deltaTime * 1000);
			// Each frame adds the elapsed time truncated to whole milliseconds, and the loop ends
			// once the total passes endTime. At 60 fps about 16 ms is added per frame, so 26
			// frames (416 ms) pass before the next step.
			yield return 0;
		}
		
		//数値を変化させる
		int tmpNum = 0;
		while(tmpNum <= tmpResultData.nowScoreNum)
		{
			// Adds a random 1000 to 2000 per frame until the shown value passes nowScoreNum; with
			// nowScoreNum 2500, the text might show 1500, then 2800, and the loop ends.
			tmpNum += 1000+(int)(UnityEngine.Random.value*1000);
			this.m_resultObj[(int)RESULT_OBJ.F_ScoreNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpNum;
			yield return 0;
		}
		
		//アニメが飛ばれた場合にセットする
		if(tmpNum >= tmpResultData.nowScoreNum)
		{
			// The loop always exits with tmpNum above nowScoreNum, so this replaces the overshoot
			// with the exact score, 2500 in the example. A score of 0 still shows one overshoot
			// frame before being reset to 0.
			tmpNum = tmpResultData.nowScoreNum;
			this.m_resultObj[(int)RESULT_OBJ.F_ScoreNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpNum;
		}
		
		//タイマーイニシャライズ
		time = 0;
		endTime = 400;
		
		while (time <= endTime)
		{			
			//フレーム間隔で時間を足します
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		//PERFECT数
		this.m_resultObj[(int)RESULT_OBJ.F_PerfectNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.perfectNum;
		this.m_resultObj[(int)RESULT_OBJ.F_GoodNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.goodNum;
		this.m_resultObj[(int)RESULT_OBJ.F_BadNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.badNum;
		this.m_resultObj[(int)RESULT_OBJ.F_MissNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.missNum;
		this.m_resultObj[(int)RESULT_OBJ.F_BestScoreNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.bestScore;
		this.m_resultObj[(int)RESULT_OBJ.F_BestComboNumber].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.bestCombo;
		this.m_resultObj[(int)RESULT_OBJ.F_MaxCombo].transform.GetComponent<tk2dTextMesh>().text = "" + tmpResultData.maxCombo;

		this.m_resultObj[(int)RESULT_OBJ.ResultNumber].GetComponent<Animator>().Play("ResultFullNumberIn_AN");
		
		if(tmpResultData.maxCombo == tmpResultData.fullCombo)
		{
			m_resultObj[(int)RESULT_OBJ.FullCombo].SetActive(true);
			m_resultObj[(int)RESULT_OBJ.FullCombo].transform.GetComponent<Animator>().Play("ResultFullCombo_AN");
		}
		
		//タイマーイニシャライズ
		time = 0;
		endTime = 670;

		while (time <= endTime)
		{			
			//フレーム間隔で時間を足します
			time  += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		// Uses the same 1 to 5 rank indexing as Skip.
		m_resultRankObj[tmpResultData.rankNum - 1].transform.GetComponent<Animator>().Play("ResultRankEvalu_AN");
		// The rank sound effect is skipped for rankNum 1, including a rankNum of 0 that was turned
		// into 1 above.
		if (tmpResultData.rankNum != 1) {
			//効果音
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(6), false, 100, 0);
		}
		
		//タイマーイニシャライズ
		time = 0;
		endTime = 900;

		while (time <= endTime)
		{            
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		//アニメフラグ折る
		m_animeFlg = false;
		// Because m_animeFlg is cleared first, clicks during the high-score stage no longer reach
		// Skip.
		this.HiscoreEffect();
	}

	/// <summary>
	/// Only the cut-in's OK button calls this, passing "hiscoreOk"; any other name does nothing.
	/// </summary>
	private void ButtonClick(string name)
	{
		if (name == "hiscoreOk")
		{
			//ファンファーレ
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			
			this.m_resultObj[(int)RESULT_OBJ.HighScoreCutIn].GetComponent<Animator>().Play("ResultHighScoreCutOff_AN");
			
			this.m_resultObj[(int)RESULT_OBJ.NewRecordAnime].transform.GetComponent<Animator>().Play("ResultNewRecord_AN");
			
			
			
			this.m_resultObj[(int)RESULT_OBJ.B_OK].transform.GetComponent<Animator>().Play("ResultButtonUp_AN");
			// DialogDraw plays ResultButtonUp_AN on B_OK again after its dialogs.
			this.StartCoroutine("DialogDraw");
		}

	}

	private IEnumerator DialogDraw()
	{
		int index = 0;
		// Dialogs run strictly one after another: each sets m_dialogFlg, hands CallBackDialog to
		// the dialog, and waits here until DialogClose clears the flag. A null or empty grresErrl
		// skips this first dialog.
		if (m_gameResultResponse.grresErrl != null && m_gameResultResponse.grresErrl.Length > 0)
		{
			m_dialogFlg = true;
			m_dialog0415.GetComponent<EventGetItemDialog>().Draw
				(m_gameResultResponse.grresErrl, CallBackDialog);
			while (m_dialogFlg)
			{
				yield return 0;
			}
		}

		// A grresEsf of zero means no story dialog is shown.
		if(m_gameResultResponse.grresEsf != 0)
		{
			m_dialogFlg = true;
			m_dialog0412.GetComponent<UnitStoryUnlockDialog>().DrawEventStory(m_gameResultResponse.grresEsf, CallBackDialog);
			while (m_dialogFlg)
			{
				yield return 0;
			}
		}
		//新曲開放ダイアログ
		if(m_gameResultResponse.grresRscf != 0)
		{
			// The music unlock dialog receives grresMi, grresMd and grresMn copied into a
			// MusicNameData.
			MusicNameData tmpData = new MusicNameData();
			tmpData.mndMi = m_gameResultResponse.grresMi;
			tmpData.mndMd = m_gameResultResponse.grresMd;
			tmpData.mndMn = m_gameResultResponse.grresMn;
			m_dialogFlg = true;
			m_dialog0411.GetComponent<MusicUnlockDialog>().Draw(2, tmpData, CallBackDialog);
			while(m_dialogFlg)
			{
				yield return 0;
			}

			// The tutorial dialog is considered only after a music unlock, only when
			// g_tutorialState is 0, and only if its bit in g_tutorialDialogFlg is not yet set.
			if(GlobalManager.Instance.g_tutorialState==0)
			{
				Debug.Log("ランクS");
				//まだ見ていなければ出す
				if(!GlobalManager.Instance.BitFlgCheck(GlobalManager.Instance.g_tutorialDialogFlg,
				                                       TutorialDialogTextData.BitFlgBase[(int)TutorialDialogTextData.FlgType.TUTORIAL_S_RANK_MUSIC]))
				{
					m_dialogFlg = true;
					m_dialog0902.GetComponent<TutorialDialog>().Draw
						((int)TutorialDialogTextData.FlgType.TUTORIAL_S_RANK_MUSIC, CallBackDialog);
					while (m_dialogFlg)
					{
						yield return 0;
					}
				}
			}
		}
		
		//バナー表示
		this.m_resultObj[(int)RESULT_OBJ.B_OK].transform.GetComponent<Animator>().Play("ResultButtonUp_AN");
	}

	private void CallBackDialog()
	{
		Debug.Log("DialogClose");
		// The flag is cleared after a delay rather than here.
		StartCoroutine(DialogClose());
	}

	private IEnumerator DialogClose()
	{
		//指定した秒数待ちます
		yield return new WaitForSeconds(0.33f);

		// Clearing the flag releases the wait loop in DialogDraw on its next frame.
		m_dialogFlg = false;
	}
}
