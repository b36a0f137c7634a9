/*
 * Runs title start-up. After releasing the scene-change wait and waiting one frame, it loads a
 * config text and the idol speech data. It then creates a user when no uuid is saved, or logs in
 * with the saved one. Both replies are parsed into a LoginResponse, and the create path also saves
 * the returned uuid. GameStart copies the ids and tutorial state into GlobalManager and fades to
 * Home, or to Opening while the tutorial is at OP.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// タイトル
/// 端末のuuidが無ければユーザーを作成、あればログインし、
/// 返ってきたIDをGlobalManagerに入れてホーム（チュートリアル開始時はオープニング）へ移動する
/// </summary>
public class TitleScene : MonoBehaviour
{
	//ユーザー作成通信
	private makeMethodConnect m_makeMethodConnect;
	//ログイン通信
	private loginMethodConnect m_loginMethodConnect;
	//ログイン結果
	private LoginResponse m_loginResponse;

	/// <summary>
	/// 初期化
	/// </summary>
	IEnumerator Start()
	{
		//タイトルの読み込み完了
		FadeInOut.SceneChangeWaitFlagSetting(false);

		m_makeMethodConnect = GameObject.Find("Connect").GetComponent<makeMethodConnect>();
		m_loginMethodConnect = GameObject.Find("Connect").GetComponent<loginMethodConnect>();
		//通信中の表示を通信側が見つけるまで1フレーム待つ
		yield return null;

		//コンフィグデータ（イベントのガイド・傾向のページ数）
		using (WWW www = new WWW(SingletonMonoBehaviour<GlobalManager>.Instance.mainUrl + "IdolIncident/Config/Config.txt")) {
			yield return www;
			// A failed download is skipped, and start-up goes on without config data.
			if (string.IsNullOrEmpty(www.error)) {
				SingletonMonoBehaviour<GlobalManager>.Instance.setConfigData(www.text);
			}
		}
		//アイドル会話データ（セリフ・ボイス・モーション）
		yield return StartCoroutine(LoadSerihuData());

		string uuid = PlayerPrefs.GetString("uuid");
		if(string.IsNullOrEmpty(uuid)){
			//初回：ユーザー作成（名前はチュートリアルで付ける）
			m_makeMethodConnect.m_data.creqUi = 0;
			m_makeMethodConnect.m_data.creqSi = string.Empty;
			m_makeMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			m_makeMethodConnect.m_data.mreqUn = string.Empty;
			m_makeMethodConnect.connect(MakeConnectEnd, true);
		}else{
			//ログイン
			m_loginMethodConnect.m_data.lreqSui = uuid;
			m_loginMethodConnect.m_data.lreqSi = "and";
			m_loginMethodConnect.m_data.lreqSun = "test";
			m_loginMethodConnect.connect(LoginConnectEnd, true);
		}
	}

	/// <summary>
	/// アイドル会話データをアセットバンドルから読み、アイドルIDの位置に入れる
	/// IdolSpeak_NNN.txt の n 行目がセリフ番号 n：「ボイスID,モーションID,セリフ」
	/// </summary>
	private IEnumerator LoadSerihuData()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		int fileType = (int)GlobalManager.ASSET_FILE_NAME.IDOL_SERIHU_DATA;
		// One name per idol starting at id 1, so names has one fewer entry than IdolName.
		string[] names = new string[IdolNameTextData.IdolName.Length - 1];
		for(int i = 0; i < names.Length; i++){
			names[i] = gm.GetPrefabFilename(fileType, i + 1);
		}
		bool loaded = false;
		List<AssetBundleData> data = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>().BeginMultiLoad(gm.assetUrl + gm.GetAssetFileName(fileType), names, 1, delegate(){ loaded = true; });
		// Polls once a frame until the loader's completion delegate sets the flag.
		while(!loaded){
			yield return null;
		}
		// One slot larger, so each idol's data sits at its id. Slot 0, and any idol whose text
		// failed to load, stay null.
		GlobalManager.SerihuData[] serihuData = new GlobalManager.SerihuData[names.Length + 1];
		for(int i = 0; i < names.Length; i++){
			TextAsset text = data[i]._asset as TextAsset;
			if(text == null){
				continue;
			}
			// Splitting on both CR and LF with empty entries removed handles either line ending.
			// Blank lines are dropped as well, which shifts the numbering of the lines after them.
			string[] lines = text.text.Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
			GlobalManager.SerihuData serihu = new GlobalManager.SerihuData();
			serihu.Serihu = new string[lines.Length];
			serihu.VoiceId = new int[lines.Length];
			serihu.MotionId = new int[lines.Length];
			for(int j = 0; j < lines.Length; j++){
				// Splits into at most three parts, so commas inside the speech stay in the text:
				// "3,1,Hi, there" gives voice 3, motion 1 and "Hi, there". A line with fewer than
				// two commas, or with non-numeric ids, throws.
				string[] values = lines[j].Split(new char[]{','}, 3);
				serihu.VoiceId[j] = int.Parse(values[0]);
				serihu.MotionId[j] = int.Parse(values[1]);
				serihu.Serihu[j] = values[2];
			}
			serihuData[i + 1] = serihu;
		}
		gm.g_serihuData = serihuData;
	}

	/// <summary>
	/// ユーザー作成通信終了：uuidを保存してログイン済みと同じ処理へ
	/// </summary>
	private void MakeConnectEnd()
	{
		m_loginResponse = new LoginResponse();
		m_loginResponse.setData(m_makeMethodConnect.resultData);
		// Saved before GameStart so the next launch takes the login path.
		PlayerPrefs.SetString("uuid", m_loginResponse.lresSui);
		PlayerPrefs.Save();
		GameStart();
	}

	/// <summary>
	/// ログイン通信終了
	/// </summary>
	private void LoginConnectEnd()
	{
		m_loginResponse = new LoginResponse();
		m_loginResponse.setData(m_loginMethodConnect.resultData);
		GameStart();
	}

	/// <summary>
	/// IDを保存してシーン移動
	/// </summary>
	private void GameStart()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		gm.UserId = m_loginResponse.lresUi;
		gm.SessionId = m_loginResponse.lresSi;
		gm.WorldId = m_loginResponse.lresWi;
		gm.UserName = m_loginResponse.lresUn;
		gm.g_tutorialState = m_loginResponse.lresTs;

		string sceneName = SceneDataList.GetSceneName(SceneDataList.SCENE_ID.Home);
		// Any other tutorial state goes to Home.
		if(gm.g_tutorialState == (int)GlobalManager.TUTORIAL_STATE.OP){
			//チュートリアルの最初はオープニングムービー
			sceneName = SceneDataList.GetSceneName(SceneDataList.SCENE_ID.Opening);
		}
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade(sceneName, 0.5f, Color.white);
	}
}
