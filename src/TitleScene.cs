using UnityEngine;
using System.Collections;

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
			if (string.IsNullOrEmpty(www.error)) {
				SingletonMonoBehaviour<GlobalManager>.Instance.setConfigData(www.text);
			}
		}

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
	/// ユーザー作成通信終了：uuidを保存してログイン済みと同じ処理へ
	/// </summary>
	private void MakeConnectEnd()
	{
		m_loginResponse = new LoginResponse();
		m_loginResponse.setData(m_makeMethodConnect.resultData);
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
		if(gm.g_tutorialState == (int)GlobalManager.TUTORIAL_STATE.OP){
			//チュートリアルの最初はオープニングムービー
			sceneName = SceneDataList.GetSceneName(SceneDataList.SCENE_ID.Opening);
		}
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade(sceneName, 0.5f, Color.white);
	}
}
