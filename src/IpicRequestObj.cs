/*
 * Controls the request panel. The fan letter, item and coin buttons act as a single choice whose
 * marker SetButtonOn keeps in step. The change button opens the SortDialog in time-select mode,
 * and the send button passes the choice and the dialog's time option to IpicScene. Awake wires the
 * clicks, and Start sets the defaults: fan letter selected and time option 1 shown.
 */
using UnityEngine;

public class IpicRequestObj : MonoBehaviour {

	private IpicScene m_mainScript;

	public SortDialog m_dialog;

	// ボタン
	public tk2dUIItem[] m_button;
	// ボタンが押された時のオブジェクト
	public GameObject[] m_buttonOnObj;

	public TextMesh[] m_detailExplicationTm;

	/// <summary>
	/// Values index m_button. The first three also index m_buttonOnObj and become m_selectType.
	/// </summary>
	public enum ButtonType
	{
		FAN          = 0,// ファンレターを送る
		ITEM         = 1,// アイテムを送る
		COIN         = 2,// コインを送る
		CHANGE       = 3,// 制限時間を変更する
		SEND_REQUEST = 4,// リクエストを送る
	}

	public enum DetailExType
	{
		FAN          = 0,// ファンレター詳細説明
		ITEM         = 1,// アイテム詳細説明
		COIN         = 2,// コイン詳細説明
		CHECK        = 3,// 所持状況(一応必要かな・・・)
	}

	/// <summary>
	/// Holds 0 to 2, a ButtonType value. ButtonClick sends it plus one.
	/// </summary>
	public int m_selectType;

	private BGMEffectManager m_soundManager;

	public tk2dSprite m_timeSettingTkSp;
	/// <summary>
	/// Formats a time option as three digits, so 2 gives TimeSetting_002.
	/// </summary>
	private string m_timeSettingStr = "TimeSetting_{0:D3}";
	public TextMesh m_endingTimeTm;
	/// <summary>
	/// Time option last confirmed in the dialog. Sending reads the dialog directly instead of this
	/// field.
	/// </summary>
	public int m_sortType = 1;
	void Awake () {

		m_mainScript = GameObject.Find ("Scripts").GetComponent<IpicScene>();

		// ボタンのイベントを追加
		m_button [(int)ButtonType.FAN].OnClick += delegate() {
			ButtonClick((int)ButtonType.FAN);
		};
		m_button [(int)ButtonType.ITEM].OnClick += delegate() {
			ButtonClick((int)ButtonType.ITEM);
		};
		m_button [(int)ButtonType.COIN].OnClick += delegate() {
			ButtonClick((int)ButtonType.COIN);
		};
		m_button [(int)ButtonType.CHANGE].OnClick += delegate() {
			ButtonClick((int)ButtonType.CHANGE);
		};
		m_button [(int)ButtonType.SEND_REQUEST].OnClick += delegate() {
			ButtonClick((int)ButtonType.SEND_REQUEST);
		};
	}

	void Start () {
		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
		// 初期はファンレターを選択状態に
		m_selectType = (int)ButtonType.FAN;
		SetButtonOn (m_selectType);

		m_detailExplicationTm[(int)DetailExType.FAN].text = IpicTextData.TextData[0];
		m_detailExplicationTm[(int)DetailExType.ITEM].text = IpicTextData.TextData[1];
		m_detailExplicationTm[(int)DetailExType.COIN].text = IpicTextData.TextData[2];
		m_detailExplicationTm[(int)DetailExType.CHECK].text = IpicTextData.TextData[4];

		// 制限時間の指定(仮)
		m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, 1));
		m_endingTimeTm.text = "1" + CommonTextData.TextData[1];
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	#region セットボタンON
	/// <summary>
	/// Turns on only the chosen marker. CHANGE and SEND_REQUEST leave the selection and the markers
	/// unchanged.
	/// </summary>
	private void SetButtonOn(int argType)
	{
		switch(argType)
		{
		case (int)ButtonType.FAN:
			m_selectType = (int)ButtonType.FAN;
			m_buttonOnObj[(int)ButtonType.FAN].SetActive(true);
			m_buttonOnObj[(int)ButtonType.ITEM].SetActive(false);
			m_buttonOnObj[(int)ButtonType.COIN].SetActive(false);
			break;

		case (int)ButtonType.ITEM:
			m_selectType = (int)ButtonType.ITEM;
			m_buttonOnObj[(int)ButtonType.FAN].SetActive(false);
			m_buttonOnObj[(int)ButtonType.ITEM].SetActive(true);
			m_buttonOnObj[(int)ButtonType.COIN].SetActive(false);
			break;

		case (int)ButtonType.COIN:
			m_selectType = (int)ButtonType.COIN;
			m_buttonOnObj[(int)ButtonType.FAN].SetActive(false);
			m_buttonOnObj[(int)ButtonType.ITEM].SetActive(false);
			m_buttonOnObj[(int)ButtonType.COIN].SetActive(true);
			break;

		case (int)ButtonType.CHANGE:
			break;

		case (int)ButtonType.SEND_REQUEST:
			break;
		}
	}
	#endregion

	#region ボタンクリック
	private void ButtonClick(int argType)
	{
		switch(argType)
		{
		case (int)ButtonType.FAN:
		case (int)ButtonType.ITEM:
		case (int)ButtonType.COIN:
			// リクエストタイプが変更された時
			if(m_selectType != argType)
			{
				// Clicking the type that is already selected does nothing, not even the sound.
				m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (1), false, 100, 0);
				SetButtonOn(argType);
			}
			break;

		// 制限時間を変更するボタン
		case (int)ButtonType.CHANGE:
			m_dialog.Draw ((int)SortDialog.DRAW_TYPE.TIME_SELECT, TimeSetEvent, 0);
			break;

		// リクエストを送るボタン
		case (int)ButtonType.SEND_REQUEST:
			// The request type is 1-based, so FAN sends 1 and COIN sends 3. The time comes from
			// dialog index 3, the same value TimeSetEvent reads.
			m_mainScript.SendRequestButtonClick (m_selectType + 1, m_dialog.GetSortType(3));
			break;
		}
	}
	#endregion

	private void TimeSetEvent()
	{
		m_sortType = m_dialog.GetSortType (3);

		Debug.Log ("[TimeSetEvent] : " + m_dialog.GetSortType(3));
		// Options 1 to 4 map to sprites 001 to 004 and labels 1, 6, 12 and 24. Any other value
		// leaves the display as it was.
		switch(m_sortType)
		{
		// 1 Hours
		case 1:
			m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, 1));
			m_endingTimeTm.text = "1" + CommonTextData.TextData[1];
			break;
		// 6 Hours
		case 2:
			m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, 2));
			m_endingTimeTm.text = "6" + CommonTextData.TextData[1];
			break;
		// 12 Hours
		case 3:
			m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, 3));
			m_endingTimeTm.text = "12" + CommonTextData.TextData[1];
			break;
		// 24 Hours
		case 4:
			m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, 4));
			m_endingTimeTm.text = "24" + CommonTextData.TextData[1];
			break;
		}
	}

	// お知らせリクエストから進んだ際にタイムアウト期限を指定して開くように別途追加
	public void SetTimeSettingImage(int argNumber)
	{
		// Changes only the sprite; m_endingTimeTm and m_sortType keep their values.
		m_timeSettingTkSp.SetSprite(string.Format(m_timeSettingStr, argNumber));
	}
}
