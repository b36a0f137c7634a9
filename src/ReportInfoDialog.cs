/*
 * Shows text in a scrollable dialog with OK, Cancel or both buttons. Awake looks up its parts,
 * then shows buttons and wires click handlers according to m_viewButtonType. DrawDialog increments
 * the global dialog count, plays the open animation, stores the callbacks and starts BoxSetting.
 * BoxSetting sizes the scroll area once the text can be measured. A button click plays a sound,
 * runs the matching callback and calls CloseDialog, which decrements the count only while the
 * dialog is open.
 */
using UnityEngine;
using System.Collections;

public class ReportInfoDialog : MonoBehaviour
{
	public enum ButtonType
	{
		OK = 0,
		CANCEL,
		ALL,
	}
	
	enum AnimationType
	{
		IN = 0,
		OUT,
		WAIT2,
	}
	
	public delegate void onComplete();
	
	onComplete						m_callback;			// OKボタンのコールバック用変数
	onComplete						m_canselCallback;	// CancelボタンのコールバックCancelボタンを使う用の変数
	
	/// <summary>
	/// Read only in Awake. Changing it later neither moves nor rewires the buttons.
	/// </summary>
	public ButtonType				m_viewButtonType = ButtonType.OK;
	
	GameObject[]					m_buttonObj;
	GameObject						m_textObj;
	
	TextMesh						m_textTm;
	Animator						m_animator;
	BGMEffectManager				m_soundManager;			// サウンドマネージャ
	tk2dUIScrollableArea			m_scrollArea;
	bool							m_openFlag = false;
	
	/// <summary>
	/// Indexed by AnimationType: IN, OUT and WAIT2.
	/// </summary>
	string[] m_animationTypeStr = new string[] {
		"DialogIn_AN",
		"DialogOut_AN",
		"DialogWait2_AN"};
	
	//表示対象のボタンに登録
	string[] m_buttonStr = new string[] {
		"W_Dialog/B_DialogOK",
		"W_Dialog/B_DialogCancel"};
	
	//生成時の処理
	void Awake() {
		//ダイアログ内で使用するGameObjectを登録
		InitObjectSetting();
		//ビューに関する初期設定
		InitViewSetting();
	}
	
	// Use this for initialization
	void Start(){}
	
	// Update is called once per frame
	void Update(){}
	
	//ダイアログ内で使用するGameObjectを登録
	void InitObjectSetting() {
		m_animator = GetComponent<Animator>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_scrollArea = transform.FindChild("W_Dialog/ScrollArea").GetComponent<tk2dUIScrollableArea>();
		m_scrollArea.ContentLength = 0.0f;
		
		m_textObj = transform.FindChild("W_Dialog/ScrollArea/Content/F_DialogText").gameObject;
		m_textTm = transform.FindChild("W_Dialog/ScrollArea/Content/F_DialogText").GetComponent<TextMesh>();
		
		// ALL's value 2 is used as the length, giving one slot each for OK and CANCEL in
		// m_buttonStr order.
		m_buttonObj = new GameObject[(int)ButtonType.ALL];
		for(int i=0; i<m_buttonObj.Length; i++) {
			m_buttonObj[i] = transform.FindChild(m_buttonStr[i]).gameObject;
		}
	}
	
	//ビューに関する初期設定
	void InitViewSetting() {
		//表示するボタン数を設定
		switch(m_viewButtonType) {
		// A single visible button is centred at x 0 and keeps its y and z. With ALL both buttons
		// keep their positions.
		case ButtonType.OK:
			m_buttonObj[(int)ButtonType.OK].SetActive(true);
			m_buttonObj[(int)ButtonType.CANCEL].SetActive(false);
			//ボタンの中心座標を設定
			m_buttonObj[(int)ButtonType.OK].transform.localPosition =
				new Vector3(0.0f, m_buttonObj[(int)ButtonType.OK].transform.localPosition.y, m_buttonObj[(int)ButtonType.OK].transform.localPosition.z);
			//ボタンイベント設定
			m_buttonObj[(int)ButtonType.OK].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick(ButtonType.OK); };
			break;
		case ButtonType.CANCEL:
			m_buttonObj[(int)ButtonType.OK].SetActive(false);
			m_buttonObj[(int)ButtonType.CANCEL].SetActive(true);
			//ボタンの中心座標を設定
			m_buttonObj[(int)ButtonType.CANCEL].transform.localPosition =
				new Vector3(0.0f, m_buttonObj[(int)ButtonType.CANCEL].transform.localPosition.y, m_buttonObj[(int)ButtonType.CANCEL].transform.localPosition.z);
			//ボタンイベント設定
			m_buttonObj[(int)ButtonType.CANCEL].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick(ButtonType.CANCEL); };
			break;
		case ButtonType.ALL:
			m_buttonObj[(int)ButtonType.OK].SetActive(true);
			m_buttonObj[(int)ButtonType.CANCEL].SetActive(true);
			//ボタンイベント設定
			m_buttonObj[(int)ButtonType.OK].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick(ButtonType.OK); };
			m_buttonObj[(int)ButtonType.CANCEL].GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick(ButtonType.CANCEL); };
			break;
		}
	}
	
	//ボタンクリックイベント
	void ButtonClick(ButtonType argButtonType) {
		switch(argButtonType) {
		case ButtonType.OK:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
			// The callback runs before CloseDialog, and a null callback only skips this step.
			if(m_callback != null) {
				m_callback();
			}
			CloseDialog();
			break;
		case ButtonType.CANCEL:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
			if(m_canselCallback != null) {
				m_canselCallback();
			}
			CloseDialog();
			break;
		}
	}
	
	//ダイアログを表示
	public void DrawDialog(string argText, onComplete argCallback = null, onComplete argCancelCallback = null) {
		//開いた数をインクリメント
		GlobalManager.Instance.g_dialogOpenCount++;
		//開きコール
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
		//スクロールエリアオープン
		m_openFlag = true;
		
		//コールバックの登録
		m_callback = argCallback;
		// Both callbacks are replaced on every call, so an omitted one is null and its button only
		// closes the dialog.
		m_canselCallback = argCancelCallback;
		
		StartCoroutine(BoxSetting(argText));
	}
	
	private IEnumerator BoxSetting(string argText) {
		m_textTm.text = argText;
		// Waits while the text object is inactive in the hierarchy, so it is not measured before
		// it can have bounds.
		while(m_textObj.activeInHierarchy == false) {
			yield return null;
		}
		// The collider is used only to measure the text height and is removed afterwards, so each
		// opening measures its own text with a fresh collider.
		BoxCollider _collider = m_textObj.AddComponent<BoxCollider>();
		// Waits frame by frame until the new collider reports a positive height.
		while(_collider.bounds.size.y <= 0.0f) {
			yield return null;
		}
		float _tmpHigh = 0.0f;
		_tmpHigh = _collider.bounds.size.y;
		Destroy(_collider);
		// Content length is the text height minus its local y. A height of 3.0 at y -0.5 gives
		// 3.5.
		m_scrollArea.ContentLength = _tmpHigh - m_textObj.transform.localPosition.y;
	}
	
	//ダイアログを閉じる
	public void CloseDialog() {
		// The open check makes a repeated close leave the global count unchanged.
		if(m_openFlag == true) {
			//開いた数をデクリメント
			GlobalManager.Instance.g_dialogOpenCount--;
			//閉じる
			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
			// Resets the scroll length so the next opening measures from zero.
			m_scrollArea.ContentLength = 0.0f;
			//スクロールエリアクローズ
			m_openFlag = false;
		}
	}
}
