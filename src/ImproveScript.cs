/*
 * Runs the dress menu screen, whose buttons either leave it, open the shared dress list in one of
 * three modes, or switch to the exchange office. Start caches the buttons, wires their click
 * handlers, builds a 2D character under the Character slot and finds the connection, dress list,
 * sound and exchange objects by scene name. Opening the dress list sends a dress request whose
 * callback fills m_idolDressResponse, and passes MoveOut, the list's draw, its load check, its
 * MoveIn and the connection to GlobalManager.CallMove. The exchange path waits for the exchange
 * office connection before moving out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImproveScript : MonoBehaviour
{
	public delegate void onComplete();

	/// <summary>
	/// Indexes into m_improveObj; MAX sizes that array.
	/// </summary>
	private enum IMPROVE_OBJ
	{
		B_DressImprove,	// ドレス強化ボタン
		B_DressSale,	// ドレス売却ボタン
		B_DressList,	// ドレス一覧ボタン
		Character,		// チャレキャラクター
		B_Back,			// Back Button

		B_DressExchange,// ドレス交換ボタン
		MAX
	}

	private idolDressMethodConnect m_idolDressMethodConnect;
	private IdolDressResponse m_idolDressResponse;
	private onComplete m_backButtonCallback;	//ボタンが押された時のコールバック

	public GameObject m_improveCenter; //載せた時はPublicにしてdrag&drop
	public GameObject m_improveLeft; //載せた時はPublicにしてdrag&drop
	public GameObject m_improveRight; //載せた時はPublicにしてdrag&drop

	private GameObject[] m_improveObj;
	private GameObject m_2DcharObj;

	private DressListScript m_dressList;

	private BGMEffectManager m_soundManager;//サウンドマネージャ
	private ExchangeOfficeScript m_exchangeOfficeScript;//交換所スクリプト

	// Use this for initialization
	void Start ()
	{
		m_improveObj = new GameObject[(int)IMPROVE_OBJ.MAX];
		m_improveObj[(int)IMPROVE_OBJ.B_DressImprove] = m_improveCenter.transform.FindChild("DownObject/B_DressImprove").gameObject;
		m_improveObj[(int)IMPROVE_OBJ.B_DressSale] = m_improveCenter.transform.FindChild("DownObject/B_DressSale").gameObject;
		m_improveObj[(int)IMPROVE_OBJ.B_DressList] = m_improveCenter.transform.FindChild("DownObject/B_DressList").gameObject;
		m_improveObj[(int)IMPROVE_OBJ.Character] = m_improveCenter.transform.FindChild("LeftObject/Character").gameObject;
		m_improveObj[(int)IMPROVE_OBJ.B_Back] = m_improveRight.transform.FindChild("UpObject/B_Back").gameObject;
		m_improveObj[(int)IMPROVE_OBJ.B_DressExchange] = m_improveCenter.transform.FindChild("DownObject/B_DressExchange").gameObject;

		// 戻るボタンにコールバックを登録
		m_improveObj[(int)IMPROVE_OBJ.B_Back].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{ 
			ButtonClick("back");
		};

		// ドレス強化ボタンにコールバックを登録
		m_improveObj[(int)IMPROVE_OBJ.B_DressImprove].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{ 
			ButtonClickDressList("improve");
		};

		// ドレス売却ボタンにコールバックを登録
		m_improveObj[(int)IMPROVE_OBJ.B_DressSale].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{ 
			ButtonClickDressList("sell");
		};

		// ドレス一覧ボタンにコールバックを登録
		m_improveObj[(int)IMPROVE_OBJ.B_DressList].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{ 
			ButtonClickDressList("list");
		};

		// ドレス交換ボタンにコールバックを登録
		m_improveObj[(int)IMPROVE_OBJ.B_DressExchange].transform.GetComponent<tk2dUIItem>().OnClick += delegate() 
		{
			ButtonClickExchange("exchange");
		};

		// A bare GameObject carrying Char2DManager is created under the Character slot on the UI
		// layer and later initialised with (0, 1, 0).
		m_2DcharObj = new GameObject();
        m_2DcharObj.transform.parent = m_improveObj[(int)IMPROVE_OBJ.Character].transform;
        m_2DcharObj.transform.localPosition = Vector3.zero;
        m_2DcharObj.layer = LayerMask.NameToLayer("UI");
        m_2DcharObj.name = "Character2D";
        m_2DcharObj.AddComponent<Char2DManager>();
		m_improveLeft.transform.FindChild("UpObject/SubtTitle/F_Title").GetComponent<TextMesh>().text = MenuTitleTextData.TitleText[4];
		m_improveLeft.transform.FindChild("UpObject/SubtTitle/F_SubTitle").GetComponent<TextMesh>().text = MenuTitleTextData.SubTitleText[4];

		// These scene objects are looked up by name; if one is absent, Find returns null and the
		// GetComponent call on it throws.
		m_idolDressMethodConnect = GameObject.Find("Connect").GetComponent<idolDressMethodConnect>();

		m_dressList = GameObject.Find("DressListScript").GetComponent<DressListScript>();
		
		m_2DcharObj.transform.GetComponent<Char2DManager>().Init(0, 1, 0);

		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();//bgmeffect取得処理

		m_exchangeOfficeScript = GameObject.Find("Scripts").GetComponent<ExchangeOfficeScript>();

		//交換所からの遷移じゃなければ
		if (!GlobalManager.Instance.g_exchangeFlag)
		{
			//交換所モードに入った時のコールバック。全ての事が終わってから呼ばれる
			m_exchangeOfficeScript.SetCallback(new ExchangeOfficeScript.onComplete(MoveIn));
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	//ここからコード画面

	public void setData(onComplete backButtonCallback)
    {
		// Stores the callback the back transition invokes, so it must be set before the back
		// button is used.
		m_backButtonCallback = backButtonCallback;
	}

	//コードの初期化はそれぞれのスクリプトの役目となる
    public void MoveIn()
    {
		// The panels are activated first because an Animator on an inactive GameObject does not
		// play.
		m_improveCenter.SetActive (true);
		m_improveLeft.SetActive (true);
		m_improveRight.SetActive (true);
		m_improveCenter.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_improveLeft.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_improveRight.transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
    }

    public void MoveOut()
    {
		m_improveCenter.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_improveLeft.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_improveRight.transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
    }

	//ここからボタン一覧

	private void ButtonClick(string name)
	{
		if (name == "back")
		{
			//システムボタン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.KETTEI), false, 100, 0);
			StartCoroutine(GlobalManager.Instance.CallMove(300, () => MoveOut(), null, null, () => m_backButtonCallback(), null));
		}
	}

	private void ButtonClickDressList(string name)
	{
		// Dress list mode: improve gives 3, sell 4, list 5; any other name keeps 0 and plays no
		// sound.
		int listType = 0;

		if (name == "improve")
		{
			//アイドル一覧選択アイコン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.LIST), false, 100, 0);

			listType = 3;
		}
		else if (name == "sell")
		{
			//アイドル一覧選択アイコン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.LIST), false, 100, 0);

			listType = 4;
		}
		else if (name == "list")
		{
			//アイドル一覧選択アイコン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.LIST), false, 100, 0);

			listType = 5;
		}

		// ireqIi and idreqDgt are zeroed and the current user, session and world IDs copied in
		// before connecting; IdolDressMethodCallback handles the result.
		m_idolDressMethodConnect.m_data.ireqIi = 0;
		m_idolDressMethodConnect.m_data.idreqDgt = 0;
		m_idolDressMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_idolDressMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_idolDressMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_idolDressMethodConnect.connect(IdolDressMethodCallback,true);

		// The lambda reads m_idolDressResponse when it runs, not when it is created, so InitDraw
		// sees whatever response IdolDressMethodCallback has built by then; MoveIn is passed to
		// InitDraw as a callback.
		StartCoroutine(GlobalManager.Instance.CallMove(300, () => MoveOut(), () => m_dressList.InitDraw(listType, m_idolDressResponse , () => MoveIn(), 0, null, null) , m_dressList.IconLoadCheck, m_dressList.MoveIn, m_idolDressMethodConnect));
	}

	//交換所開始
	private void ButtonClickExchange(string name)
	{
		if (name == "exchange")
		{
			//システムボタン効果音再生
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(IdolEvent.SeFile.LIST), false, 100, 0);

			// Started by name, so this string must match the coroutine's method name.
			StartCoroutine("StartExchangeConnect");
		}
	}

	//この画面がアウトした後に交換所のコネクト開始
	IEnumerator StartExchangeConnect()
	{
		//今回は強制で、ここからコネクトを開始する
		m_exchangeOfficeScript.MainConnect(false);

		//コネクトが終わるまで待機
		while (!m_exchangeOfficeScript.GetConnectCheckFlg())
		{
			// Polls once per frame until the exchange office reports its connection done; MoveOut
			// and the switch to the MAIN view happen only after that, so this screen stays visible
			// meanwhile.
			yield return null;
		}

		//アウト開始
		MoveOut();
		
		//交換所メイン画面の開始
		StartCoroutine (m_exchangeOfficeScript.ChangeViewState (ExchangeOfficeScript.ExchangeOfficeState.MAIN));
	}

	private void IdolDressMethodCallback()
	{
		// Each result replaces the previous response with a fresh IdolDressResponse built from the
		// connection's resultData.
		m_idolDressResponse = new IdolDressResponse();
		m_idolDressResponse.setData(m_idolDressMethodConnect.resultData);
    }
}
