/*
 * Runs an options dialog that edits BGM, SE and voice volume, three mute toggles and a story speed
 * slider, keeping the values in GlobalManager and pushing them to the BGMEffectManager found on
 * the SoundManager object. Start collects the sliders and buttons into lists indexed by the
 * SliderType and ButtonType enums and wires their tk2d events to ButtonClick. Clicks on volume and
 * mute buttons go through ChangeButtonView, which swaps the visible button of a pair, stores the
 * mute flag and mutes or unmutes the sound manager. Pressing a slider thumb records which slider
 * is held in m_upIndex, and Update applies that slider on the next mouse release. DrawDialog loads
 * the stored settings into the controls, and CloseDialog writes the sliders back and calls the
 * callback saved by DrawDialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// オプションダイアログの処理を実装したスクリプト
/// </summary>
public class OptionDialog : MonoBehaviour {
	/// <summary>ボタンの種類</summary>
	private enum ButtonType {
		/// <summary>
		/// The first seven values are list indices and must match the order in which
		/// InitButtonSetting adds objects to m_button; the _DOWN values have no list entry and only
		/// identify slider thumb presses inside ButtonClick.
		/// </summary>
		BGM,					// BGMボタンタイプ
		SE,						// SEボタンタイプ
		VOICE,					// VOICEボタンタイプ
		BGM_MUTE,				// BGMミュートボタンタイプ
		SE_MUTE,				// SEミュートボタンタイプ
		VOICE_MUTE,				// VOICEミュートボタンタイプ
		DIALOG_CLOSE,			// ダイアログを閉じるボタンタイプ
		BGM_DOWN,				// BGMをクリックしたときのボタンタイプ
		SE_DOWN,				// SEをクリックしたときのボタンタイプ
		VOICE_DOWN,				// VOICEをクリックしたときのボタンタイプ
		STORY_DOWN,				// ストーリ表示速度バーをクリックしたときのボタンタイプ
	};

	/// <summary>スライダーの種類</summary>
	private enum SliderType {
		/// <summary>
		/// Values are indices into m_slider and must follow the add order in InitSliderSetting.
		/// </summary>
		BGM,					// BGMスライダータイプ
		SE,						// SEスライダータイプ
		VOICE,					// VOICEスライダータイプ
		STORY,					// ストーリ表示速度スライダータイプ
	};
	
	/// <summary>アニメーションの種類</summary>
	private enum AnimationType {
		/// <summary>
		/// Values index m_animationTypeStr, so the enum and that string array must stay in the same
		/// order.
		/// </summary>
		WAIT,					// ダイアログアニメーション
		IN,						// ダイアログが開くアニメーション
		OUT,					// ダイアログが閉じるアニメーション
		WAIT2,					// ダイアログアニメーション
	};

	/// <summary>コールバック用デリゲートクラス定義</summary>
	public delegate void onComplete();

	/// <summary>コールバック用デリゲートクラスのインスタンス</summary>
	private onComplete m_callback;

	/// <summary>アニメーションタイプ文字列配列</summary>
	private string[] m_animationTypeStr = {
		"DialogWait_AN",			// ダイアログアニメーション
		"DialogIn_AN",				// ダイアログが開くアニメーション
		"DialogOut_AN",				// ダイアログが閉じるアニメーション
		"DialogWait2_AN",			// ダイアログアニメーション
	};	

	/// <summary>アニメーターのインスタンス</summary>
	private Animator m_animator;
	
	/// <summary>サウンドマネージャーのインスタンス</summary>
	private BGMEffectManager m_soundManager;

	/// <summary>スライダーのリスト</summary>
	private List<tk2dUIScrollbar> m_slider;
	/// <summary>ボタンのリスト</summary>
	private List<GameObject> m_button;
	/// <summary>ダイアログを開いているかのフラグ</summary>
	private bool m_openFlag;
	/// <summary>ボタンを離したかのフラグ</summary>
	private int m_upIndex;
	
	/// <summary>ボイスをダウンロードしたかのフラグ</summary>
	private bool m_voiceDownloadFlag;

	/// <summary>初期化処理を実行する</summary>
	private void Start () {
		// Start must have run before DrawDialog or CloseDialog is called, since both index these
		// lists and use the animator and sound manager assigned here.
		m_slider = new List<tk2dUIScrollbar>();
		m_slider.Clear();

		m_button = new List<GameObject>();
		m_button.Clear();

		// The animator and sound manager must be assigned before the two init calls below:
		// ChangeButtonView, reached from InitButtonSetting, mutes or unmutes through
		// m_soundManager. Slider setup must also come before button setup, because
		// InitButtonSetting finds the thumb buttons under the entries of m_slider.
		m_animator = GetComponent<Animator>();

		//*** サウンドマネージャーのインスタンスを取得する ***
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		
		//*** スライダーの初期処理 ***
		InitSliderSetting();

		//*** ボタンの初期処理 ***
		InitButtonSetting();
	}

	/// <summary>スライダーの初期処理を行う</summary>
	private void InitSliderSetting() {
		// Add order defines the list index: BGM 0, SE 1, Voice 2, Story 3, matching SliderType.
		m_slider.Add(transform.FindChild("W_Dialog/BGMSlider").GetComponent<tk2dUIScrollbar>());		// BGM音量スライダー
		m_slider.Add(transform.FindChild("W_Dialog/SESlider").GetComponent<tk2dUIScrollbar>());			// SE音量スライダー
		m_slider.Add(transform.FindChild("W_Dialog/VoiceSlider").GetComponent<tk2dUIScrollbar>());		// Voice音量スライダー
		m_slider.Add(transform.FindChild("W_Dialog/StorySlider").GetComponent<tk2dUIScrollbar>());		// ストーリー表示速度スライダー

		// DrawDialog sets these positions again from the same globals each time the dialog opens.
		m_slider[(int)SliderType.BGM].Value = GlobalManager.Instance.g_bgmVolume;
		m_slider[(int)SliderType.SE].Value = GlobalManager.Instance.g_seVolume;
		m_slider[(int)SliderType.VOICE].Value = GlobalManager.Instance.g_voiceVolume;
		m_slider[(int)SliderType.STORY].Value = GlobalManager.Instance.g_storySpeed;
	}

	/// <summary>ボタンの初期処理を行う</summary>
	private void InitButtonSetting() {
		// Add order gives indices 0 to 6, matching ButtonType BGM through DIALOG_CLOSE; the _DOWN
		// types are not stored in this list.
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_BGM").gameObject);					// BGM音量ボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_SE").gameObject);						// SE音量ボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_Voice").gameObject);					// Voice音量ボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_BGMMute").gameObject);					// BGMミュートボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_SEMute").gameObject);					// SEミュートボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_Viewing_VoiceMute").gameObject);				// Voiceミュートボタンアクティブ
		m_button.Add(transform.FindChild("W_Dialog/B_DialogClose").gameObject);						// ダイアログを閉じるボタン

		//*** イベントの登録 ***
		m_button[(int)ButtonType.BGM].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.BGM);}; 					// BGM音量ボタンクリックイベント登録
		m_button[(int)ButtonType.SE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.SE);}; 						// SE音量ボタンクリックイベント登録
		m_button[(int)ButtonType.VOICE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.VOICE);}; 					// Voice音量ボタンクリックイベント登録
		m_button[(int)ButtonType.BGM_MUTE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.BGM_MUTE);}; 				// BGMミュートボタンクリックイベント登録
		m_button[(int)ButtonType.SE_MUTE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.SE_MUTE);}; 					// SEミュートボタンクリックイベント登録
		m_button[(int)ButtonType.VOICE_MUTE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.VOICE_MUTE);}; 			// Voiceミュートボタンクリックイベント登録
		// Slider thumbs use OnDown rather than OnClick so that the press itself is recorded; the
		// new level is applied later in Update, when the mouse button is released.
		m_slider[(int)SliderType.BGM].transform.FindChild("Background/BarStartPosition/ThumbButton").GetComponent<tk2dUIItem>().OnDown+=delegate() {ButtonClick((int)ButtonType.BGM_DOWN);};			// BGM音量スライダーをクリックしたときのイベント登録
		m_slider[(int)SliderType.SE].transform.FindChild("Background/BarStartPosition/ThumbButton").GetComponent<tk2dUIItem>().OnDown+=delegate() {ButtonClick((int)ButtonType.SE_DOWN);};					// SE音量スライダーをクリックしたときのイベント登録
		m_slider[(int)SliderType.VOICE].transform.FindChild("Background/BarStartPosition/ThumbButton").GetComponent<tk2dUIItem>().OnDown+=delegate() {ButtonClick((int)ButtonType.VOICE_DOWN);}; 		// Voice音量スライダーをクリックしたときのイベント登録
		m_slider[(int)SliderType.STORY].transform.FindChild("Background/BarStartPosition/ThumbButton").GetComponent<tk2dUIItem>().OnDown+=delegate() {ButtonClick((int)ButtonType.STORY_DOWN);};		// ストーリー表示速度スライダーをクリックしたときのイベント登録
		m_button[(int)ButtonType.DIALOG_CLOSE].GetComponent<tk2dUIItem>().OnClick+=delegate() {ButtonClick((int)ButtonType.DIALOG_CLOSE);};				// ダイアログを閉じるボタンクリックイベント登録

		//*** BGMミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_bgmMute == 0) {
			ChangeButtonView((int)ButtonType.BGM_MUTE, false);
		}else{
			ChangeButtonView((int)ButtonType.BGM_MUTE, true);
		}
		//*** SEミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_seMute == 0) {
			ChangeButtonView((int)ButtonType.SE_MUTE, false);
		}else{
			ChangeButtonView((int)ButtonType.SE_MUTE, true);
		}
		//*** Voiceミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_voiceMute == 0) {
			ChangeButtonView((int)ButtonType.VOICE_MUTE, false);
		}else{
			ChangeButtonView((int)ButtonType.VOICE_MUTE, true);
		}
	}

	/// <summary>更新処理を実行する</summary>
	private void Update () {
		//*** 主人公のボイスをダウンロードしていない場合は、ダウンロードを行う ***
		if(m_voiceDownloadFlag == false){
			// Setting the flag before the request means the download is asked for only once, on
			// the first Update of this component.
			m_voiceDownloadFlag = true;
			m_soundManager.VoiceAudioDownload(1,1,1,null);
		}
		
		//*** クリック中の時の処理 ***
		if (Input.GetMouseButtonUp(0) == true) {
			// m_upIndex is set by a thumb press in ButtonClick (1 BGM, 2 SE, 3 Voice, 4 story),
			// and 0 means no press is pending, so a release does nothing. Each case resets it to 0
			// so that one release is handled once.
			switch(m_upIndex) {
				// Slider positions 0 to 1 become levels 0 to 100 through Convert.ToInt32, which
				// rounds to nearest with ties to even: 0.5 gives 50 and 0.125 gives 12. The sample
				// sound uses the SE slider's level. Nothing here writes to GlobalManager; saving
				// happens in CloseDialog.
				case 1:{
					//*** BGMの音量を変更する ***
					m_soundManager.BGMAudioVolume(Convert.ToInt32(m_slider[(int)SliderType.BGM].Value*100));
					//*** サンプル効果音の音量を変更する ***
					m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100), 0);

					//*** 上げていない状態にする ***
					m_upIndex = 0;
					break;}
				case 2:{
					//*** すべてのSEの音量を変更する ***
					m_soundManager.EffectAudioAllVolume(Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100));
					//*** サンプル効果音の音量を変更する ***
					m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100), 0);

					//*** 上げていない状態にする ***
					m_upIndex = 0;
					break;}
				// Besides applying the voice level to all voices, this plays the sample SE and
				// then calls VoiceAudioPlay with fixed arguments, so the new level can be heard.
				case 3:{
					//*** すべてのVoiceの音量を変更する ***
					m_soundManager.VoiceAudioAllVolume(Convert.ToInt32(m_slider[(int)SliderType.VOICE].Value*100));
					//*** サンプル効果音の音量を変更する ***
					m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100), 0);

					//*** 主人公のボイスを再生する ***
					m_soundManager.VoiceAudioPlay(1, 1, true, false, 100);
					
					//*** 上げていない状態にする ***
					m_upIndex = 0;
					break;}
				// The story slider has no live effect here; only the sample SE plays, and the
				// value is stored when CloseDialog runs.
				case 4:{
					//*** サンプル効果音の音量を変更する ***
					m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100), 0);

					//*** 上げていない状態にする ***
					m_upIndex = 0;
					break;}
			}
		}
	}

	/// <summary>オプションダイアログを開く処理を行う</summary>
	/// <param name="argCallback">呼び出し元スクリプトのアドレス</param>
	public void DrawDialog(onComplete argCallback = null){
		// g_dialogOpenCount is shared state; CloseDialog decrements it only while m_openFlag is
		// set. Stored volumes 0 to 100 become slider positions by dividing by 100 (80 gives 0.8),
		// and story speed s becomes (s+1)/10 (4 gives 0.5); CloseDialog applies the inverse.
		GlobalManager.Instance.g_dialogOpenCount = GlobalManager.Instance.g_dialogOpenCount + 1;

		//*** アニメーションを開くアニメーションに変更する ***
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
		//*** ダイアログを開いているフラグをONにする ***
		m_openFlag = true;

		//*** BGM音量を設定する ***
		m_slider[(int)SliderType.BGM].Value = GlobalManager.Instance.g_bgmVolume/100f;
		//*** SE音量を設定する ***
		m_slider[(int)SliderType.SE].Value = GlobalManager.Instance.g_seVolume/100f;
		//*** Voice音量を設定する ***
		m_slider[(int)SliderType.VOICE].Value = GlobalManager.Instance.g_voiceVolume/100f;
		//*** ストーリー表示速度を設定する ***
		m_slider[(int)SliderType.STORY].Value = (GlobalManager.Instance.g_storySpeed + 1)/10f;

		//*** BGMミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_bgmMute == 0) {
			// Passing the volume type with true when unmuted goes through the same path as a
			// click, so every open reapplies the sound manager's mute state from the stored flag,
			// not just the button visuals.
			ChangeButtonView((int)ButtonType.BGM, true);
		}else{
			ChangeButtonView((int)ButtonType.BGM, false);
		}
		//*** SEミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_seMute == 0) {
			ChangeButtonView((int)ButtonType.SE, true);
		}else{
			ChangeButtonView((int)ButtonType.SE, false);
		}
		//*** Voiceミュートボタンの表示を設定する ***
		if(GlobalManager.Instance.g_voiceMute == 0) {
			ChangeButtonView((int)ButtonType.VOICE, true);
		}else{
			ChangeButtonView((int)ButtonType.VOICE, false);
		}

		//*** デリゲートを設定する ***
		m_callback = argCallback;
	}

	/// <summary>オプションダイアログを閉じる処理を行う</summary>
	public void CloseDialog(){
		// The flag keeps a second close, such as a repeated close click, from decrementing the
		// open count, saving again or firing the callback again.
		if(m_openFlag == true) {
			GlobalManager.Instance.g_dialogOpenCount = GlobalManager.Instance.g_dialogOpenCount - 1;

			// Values convert back: slider 0.8 gives volume 80, and story slider 0.5 gives 0.5*10-1
			// = 4, inverting DrawDialog's (s+1)/10. Convert.ToInt32 rounds to nearest, so a small
			// float error in the slider does not drop a step.
			Debug.Log("[CloseDialog]");

			//*** BGMの音量を保存する ***
			GlobalManager.Instance.g_bgmVolume = Convert.ToInt32(m_slider[(int)SliderType.BGM].Value*100);
			//*** SEの音量を保存する ***
			GlobalManager.Instance.g_seVolume = Convert.ToInt32(m_slider[(int)SliderType.SE].Value*100);
			//*** Voiceの音量を保存する ***
			GlobalManager.Instance.g_voiceVolume = Convert.ToInt32(m_slider[(int)SliderType.VOICE].Value*100);

			//*** ストーリー表示速度を保存 ***
			GlobalManager.Instance.g_storySpeed = Convert.ToInt32(m_slider[(int)SliderType.STORY].Value*10-1);

			//*** ダイアログを閉じるアニメーションに切り替える ***
			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);

			//*** ダイアログを開いているフラグをOFFにする ***
			m_openFlag = false;

			//*** 呼出元のメソッドを呼び出す ***
			if(m_callback != null) {
				// The callback runs in the same call as Play for the close animation, not when
				// that animation ends. It stays assigned until the next DrawDialog replaces it.
				m_callback();
			}
		}
	}
	
	/// <summary>ボタンの表示を変更する</summary>
	/// <param name="argButtonType">ボタンのタイプ</param>
	/// <param name="argFlag">ボタンの表示を変更するかのフラグ</param>
	private void ChangeButtonView(int argButtonType, bool argFlag) {
		// Each case keeps exactly one button of a volume/mute pair active, stores the matching
		// mute flag as 0 or 1, and applies it to the sound manager. A volume type with true and
		// its mute type with false reach the same unmuted state, and the reverse holds for muted.
		// Types outside these six cases do nothing.
		switch(argButtonType) {
			case (int)ButtonType.BGM:{
				//*** 音量ボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.BGM].SetActive(true);
					m_button[(int)ButtonType.BGM_MUTE].SetActive(false);
					GlobalManager.Instance.g_bgmMute = 0;
					
					//*** BGMのミュートを解除する ***
					m_soundManager.BGMAudioMute(false);
				}else{
					m_button[(int)ButtonType.BGM].SetActive(false);
					m_button[(int)ButtonType.BGM_MUTE].SetActive(true);
					GlobalManager.Instance.g_bgmMute = 1;
					
					//*** BGMをミュートにする ***
					m_soundManager.BGMAudioMute(true);
				}
				break;}
			case (int)ButtonType.SE:{
				//*** 音量ボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.SE].SetActive(true);
					m_button[(int)ButtonType.SE_MUTE].SetActive(false);
					GlobalManager.Instance.g_seMute = 0;
					
					//*** すべてのSEのミュートを解除する ***
					m_soundManager.EffectAudioAllMute(false);
				}else{
					m_button[(int)ButtonType.SE].SetActive(false);
					m_button[(int)ButtonType.SE_MUTE].SetActive(true);
					GlobalManager.Instance.g_seMute = 1;
					
					//*** すべてのSEをミュートにする ***
					m_soundManager.EffectAudioAllMute(true);
				}
				break;}
			case (int)ButtonType.VOICE:{
				//*** 音量ボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.VOICE].SetActive(true);
					m_button[(int)ButtonType.VOICE_MUTE].SetActive(false);
					GlobalManager.Instance.g_voiceMute = 0;
					
					//*** すべてのVoiceのミュートを解除する ***
					m_soundManager.VoiceAudioAllMute(false);
				}else{
					m_button[(int)ButtonType.VOICE].SetActive(false);
					m_button[(int)ButtonType.VOICE_MUTE].SetActive(true);
					GlobalManager.Instance.g_voiceMute = 1;
					
					//*** すべてのVoiceをミュートにする ***
					m_soundManager.VoiceAudioAllMute(true);
				}
				break;}
			case (int)ButtonType.BGM_MUTE:{
				//*** ミュートボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.BGM_MUTE].SetActive(true);
					m_button[(int)ButtonType.BGM].SetActive(false);
					GlobalManager.Instance.g_bgmMute = 1;

					//*** BGMをミュートにする ***
					m_soundManager.BGMAudioMute(true);
				}else{
					m_button[(int)ButtonType.BGM_MUTE].SetActive(false);
					m_button[(int)ButtonType.BGM].SetActive(true);
					GlobalManager.Instance.g_bgmMute = 0;

					//*** BGMのミュートを解除する ***
					m_soundManager.BGMAudioMute(false);
				}
				break;}
			case (int)ButtonType.SE_MUTE:{
				//*** ミュートボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.SE_MUTE].SetActive(true);
					m_button[(int)ButtonType.SE].SetActive(false);
					GlobalManager.Instance.g_seMute = 1;

					//*** すべてのSEをミュートにする ***
					m_soundManager.EffectAudioAllMute(true);
				}else{
					m_button[(int)ButtonType.SE_MUTE].SetActive(false);
					m_button[(int)ButtonType.SE].SetActive(true);
					GlobalManager.Instance.g_seMute = 0;

					//*** すべてのSEのミュートを解除する ***
					m_soundManager.EffectAudioAllMute(false);
				}
				break;}
			case (int)ButtonType.VOICE_MUTE:{
				//*** ミュートボタンの表示を設定する ***
				if(argFlag == true) {
					m_button[(int)ButtonType.VOICE_MUTE].SetActive(true);
					m_button[(int)ButtonType.VOICE].SetActive(false);
					GlobalManager.Instance.g_voiceMute = 1;

					//*** すべてのVoiceをミュートにする ***
					m_soundManager.VoiceAudioAllMute(true);
				}else{
					m_button[(int)ButtonType.VOICE_MUTE].SetActive(false);
					m_button[(int)ButtonType.VOICE].SetActive(true);
					GlobalManager.Instance.g_voiceMute = 0;

					//*** すべてのVoiceのミュートを解除する ***
					m_soundManager.VoiceAudioAllMute(false);
				}
				break;}
		}
	}

	/// <summary>ボタンがクリックされたときの処理を行う</summary>
	/// <param name="argButtonType">ボタンのタイプ</param>
	private void ButtonClick(int argButtonType){

		// Clicks toggle: the volume button's handler mutes, the mute button's handler unmutes, and
		// ChangeButtonView hides the clicked button and shows its partner. Each of these clicks
		// first plays sample SE 3 at volume 100.
		switch (argButtonType) {
			case ((int)ButtonType.BGM):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** 音量ボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.BGM, false);
				break;} 
			case ((int)ButtonType.SE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** 音量ボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.SE, false);
				break;} 
			case ((int)ButtonType.VOICE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** 音量ボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.VOICE, false);
				break;} 
			case ((int)ButtonType.BGM_MUTE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** ミュートボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.BGM_MUTE, false);
				break;} 
			case ((int)ButtonType.SE_MUTE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** ミュートボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.SE_MUTE, false);
				break;} 
			case ((int)ButtonType.VOICE_MUTE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** ミュートボタンの表示を変更 ***
				ChangeButtonView((int)ButtonType.VOICE_MUTE, false);
				break;} 
			// The click sound plays even when CloseDialog then does nothing because the dialog is
			// not open.
			case ((int)ButtonType.DIALOG_CLOSE):{
				//*** 効果音を再生する ***
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
				//*** ダイアログを閉じるボタンがクリックされたときの処理を行う ***
				CloseDialog();
				break;} 
			// Thumb presses only mark which slider is held; Update applies it when the left mouse
			// button is released, wherever the pointer is at that time.
			case ((int)ButtonType.BGM_DOWN):{
				//*** 上げていない状態にする ***
				m_upIndex = 1;
				break;} 
			case ((int)ButtonType.SE_DOWN):{
				//*** 上げていない状態にする ***
				m_upIndex = 2;
				break;} 
			case ((int)ButtonType.VOICE_DOWN):{
				//*** 上げていない状態にする ***
				m_upIndex = 3;
				break;} 
			case ((int)ButtonType.STORY_DOWN):{
				//*** 上げていない状態にする ***
				m_upIndex = 4;
				break;} 
		}
	}

}
