/*
 * Drives the photo screen: it sends request and photo-update calls through components on the
 * "Connect" object and draws the selected photo's detail panel. Both calls share one
 * m_connectFlag, so only one request is in flight and any click made meanwhile is dropped; each
 * completion callback clears the flag. Detail values are stored first, then drawn either at once
 * or after the update reply arrives.
 */
using UnityEngine;

/// <summary>
/// アイピック画面（"Scripts" に付く）：写真の詳細、リクエストの送信
/// </summary>
public class IpicScene : MonoBehaviour
{
	// 通信中フラグ
	public bool							m_connectFlag = false;
	public ipicUpdateMethodConnect		m_ipicUpdateMethodConnect;
	public ipicGiftMethodConnect		m_ipicGiftMethodConnect;
	private ipicOfferMethodConnect		m_ipicOfferMethodConnect;

	// 詳細表示のデータ
	private int		m_detailIpicNumber;
	private int		m_detailSubNumber;
	private string	m_detailText;
	private int		m_detailGoodNumber;
	private bool	m_detailPublicFlag;
	private bool[]	m_detailButtonFlag;

	void Awake()
	{
		// All three connectors live on one "Connect" object; Awake runs before Start, so they are
		// in place before any button can send.
		GameObject connect = GameObject.Find("Connect");
		m_ipicUpdateMethodConnect = connect.GetComponent<ipicUpdateMethodConnect>();
		m_ipicGiftMethodConnect = connect.GetComponent<ipicGiftMethodConnect>();
		m_ipicOfferMethodConnect = connect.GetComponent<ipicOfferMethodConnect>();
	}

	void Start()
	{
		// 画面の準備ができたのでシーン切り替えの待ちを解除
		FadeInOut.SceneChangeWaitFlagSetting(false);
		// 戻る：前のシーンへ（記録が無ければメニュー）
		GameObject.Find("UICamera/RightAnchor/Ipic_Right/B_Back").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			// An empty g_prevSceneName falls back to "Menu"; the wait flag is set again before the
			// fade starts the load.
			FadeInOut.LoadSceneFade(GlobalManager.Instance.g_prevSceneName != string.Empty ? GlobalManager.Instance.g_prevSceneName : "Menu", 0.5f, Color.white);
		};
	}

	/// <summary>
	/// リクエストを送る（type: 1:ファン 2:アイテム 3:コイン、time: 制限時間の番号）
	/// </summary>
	public void SendRequestButtonClick(int type, int time)
	{
		if(m_connectFlag)
		{
			return;
		}
		// Set before the request is filled, so a second click arriving before ConnectEnd returns
		// early.
		m_connectFlag = true;
		m_ipicOfferMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_ipicOfferMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_ipicOfferMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_ipicOfferMethodConnect.m_data.ioreqRty = type;
		m_ipicOfferMethodConnect.m_data.ioreqRti = time;
		// ConnectEnd only clears the flag; the offer reply redraws nothing.
		m_ipicOfferMethodConnect.connect(ConnectEnd, true);
	}

	/// <summary>
	/// 写真の詳細を表示する
	/// </summary>
	public void SetDetailView(int ipicNumber, int subNumber, string text, int goodNumber, bool publicFlag, bool[] buttonFlag)
	{
		SetNewConnectData(ipicNumber, subNumber, text, goodNumber, publicFlag, buttonFlag);
		DrawDetail();
	}

	/// <summary>
	/// 新しい写真のデータを覚えておく（更新の通信後に詳細を表示する）
	/// </summary>
	public void SetNewConnectData(int ipicNumber, int subNumber, string text, int goodNumber, bool publicFlag, bool[] buttonFlag)
	{
		// Storing without drawing lets a caller record the photo's new state, call
		// UpdateIpicConnect, and have UpdateConnectEnd draw it once the server has answered.
		m_detailIpicNumber = ipicNumber;
		m_detailSubNumber = subNumber;
		m_detailText = text;
		m_detailGoodNumber = goodNumber;
		m_detailPublicFlag = publicFlag;
		m_detailButtonFlag = buttonFlag;
	}

	/// <summary>
	/// 写真の状態を更新する（updateType: 更新の種類、flag: 2つ目の種類またはON/OFF）
	/// </summary>
	public void UpdateIpicConnect(int updateType, int flag, int ipicNumber, int subNumber)
	{
		if(m_connectFlag)
		{
			return;
		}
		m_connectFlag = true;
		m_ipicUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_ipicUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_ipicUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_ipicUpdateMethodConnect.m_data.iureqIi = ipicNumber;
		m_ipicUpdateMethodConnect.m_data.iureqIsi = subNumber;
		m_ipicUpdateMethodConnect.m_data.iureqUt = updateType;
		m_ipicUpdateMethodConnect.m_data.iureqUf = flag;
		m_ipicUpdateMethodConnect.connect(UpdateConnectEnd, true);
	}

	// 写真ごとの状態（お気に入り・いいね・プレゼント）は写真の一覧が持つ。一覧の返信は無いので読む所も無い
	public void SetFavoriteData(int ipicNumber, int flag)
	{
	}

	public void SetGoodData(int ipicNumber, int flag)
	{
	}

	public void SetPresentData(int ipicNumber, int flag)
	{
	}

	private void ConnectEnd()
	{
		m_connectFlag = false;
	}

	private void UpdateConnectEnd()
	{
		m_connectFlag = false;
		// Draws whatever SetNewConnectData stored last, so that call must come before the update
		// request for the new state to show.
		DrawDetail();
	}

	private void DrawDetail()
	{
		GameObject detailObj = GameObject.Find("UICamera/Anchor/IpicDetail");
		detailObj.SetActive(true);
		detailObj.transform.FindChild("F_PictureText").GetComponent<TextMesh>().text = m_detailText;
		// Concatenating with string.Empty turns the count into text, e.g. 12 becomes "12".
		detailObj.transform.FindChild("F_GoodNum").GetComponent<tk2dTextMesh>().text = string.Empty + m_detailGoodNumber;
		detailObj.transform.FindChild("S_Public").gameObject.SetActive(m_detailPublicFlag);
		// The button flags are only counted for the log; a null array logs 0.
		Debug.Log("[IpicDetail] " + m_detailIpicNumber + "-" + m_detailSubNumber + " flags=" + (m_detailButtonFlag == null ? 0 : m_detailButtonFlag.Length));
	}
}
