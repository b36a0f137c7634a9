/*
 * Drives a profile-edit dialog with a name field, a comment field and five mutually exclusive sort
 * or colour choices, each marked by a check mark. Start resolves the child objects into a
 * dictionary keyed by ObjectType, fills the labels and hooks every button to ButtonClick.
 * DrawDialog must come after Start, since it uses the animator and input managers that Start looks
 * up. DrawDialog loads the texts, selects a choice and stores the callbacks. OK validates both
 * fields and either runs the callback and closes or shows an error. The caller then reads the
 * result through GetName, GetComment and GetColor.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Utility;

/// <summary>
/// プロフィール変更ダイアログクラス
/// </summary>
public class ProfileChangeDialog : MonoBehaviour
{

	//===========public変数===========//

	// Animationタイプ
	public enum AnimationType
	{
		/// <summary>
		/// Each value's integer is the index of its clip name in m_animationTypeStr, so the two
		/// lists must stay in the same order.
		/// </summary>
		WAIT,
		IN,
		OUT,
		WAIT2,
	}

	// OKボタンが押された時に使用するデータ
	public delegate void onComplete();

	//===========private変数===========//
	private onComplete m_callback;
	/// <summary>
	/// Set by DrawDialog and run by the cancel button just before the dialog closes.
	/// </summary>
	private onComplete m_canselCallback;

	// animation関連
	private Animator m_animator;
	/// <summary>
	/// Clip names indexed by AnimationType; DrawDialog plays the IN entry and CloseDialog plays the
	/// OUT entry.
	/// </summary>
	private string[] m_animationTypeStr = { "DialogWait_AN", "DialogIn_AN", "DialogOut_AN", "DialogWait2_AN" };
	private BGMEffectManager m_soundManager = null;

	// ダイアログ
	private Dictionary<int, GameObject> m_object;

	// オブジェクトタイプ
	private enum ObjectType
	{
		/// <summary>
		/// Values serve as dictionary keys and in arithmetic: ButtonClick subtracts SORT_1_BTN and
		/// ChangeColorButton adds to SORT_1_CHECK_OBJ. The SORT_n_CHECK_OBJ and SORT_n_BTN runs
		/// must therefore stay contiguous and in 1-to-5 order.
		/// </summary>
		OK_BTN,
		CANCEL_BTN,
		TITLE_TM,
		EXPLANATION_TM,
		NAME_TITLE_TM,
		NAME_SUB_TITLE_TM,
		COMMENT_TITLE_TM,
		COMMENT_SUB_TITLE_TM,
		INPUT_NAME_MAIN_OBJ,
		INPUT_COMMENT_MAIN_OBJ,
		SORT_TITLE_TM,
		SORT_1_TM,
		SORT_2_TM,
		SORT_3_TM,
		SORT_4_TM,
		SORT_5_TM,
		SORT_1_CHECK_OBJ,
		SORT_2_CHECK_OBJ,
		SORT_3_CHECK_OBJ,
		SORT_4_CHECK_OBJ,
		SORT_5_CHECK_OBJ,
		SORT_1_BTN,
		SORT_2_BTN,
		SORT_3_BTN,
		SORT_4_BTN,
		SORT_5_BTN,
	}

	//============== 文字入力データ ==============//

	// 文字入力
	private UITextInputManager m_inputFieldNameManager;					// 文字入力
	private UITextInputManager m_inputFieldCommentManager;				// 文字入力

	// ダイアログ処理
	private MessageDialog m_messageDialog;								// メッセージダイアログ

	// 各種変数
	private int m_colorNumber;											// 選択している色の番号
	/// <summary>
	/// True between DrawDialog and CloseDialog; it keeps g_dialogOpenCount from being decremented
	/// twice.
	/// </summary>
	private bool m_openFlag;											// オープン・クローズフラグ

	/// <summary>
	/// 起動時処理
	/// </summary>
	void Start()
	{
		InitObjectSetting();
	}

	void Update()
	{
	}

	/// <summary>
	/// オブジェクトの設定
	/// </summary>
	private void InitObjectSetting()
	{
		// object_dataの設定
		m_object = new Dictionary<int, GameObject>();
		m_object.Clear();

		// Animatorの設定
		m_animator = GetComponent<Animator>();

		// sound_managerの設定
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		// GameObject.Find returns null when the path is absent, so the GetComponent call would
		// throw during Start.
		m_messageDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").GetComponent<MessageDialog>();


		// オブジェクトの設定
		m_object.Add((int)ObjectType.OK_BTN, transform.FindChild("W_Dialog/B_DialogOK").gameObject);
		m_object.Add((int)ObjectType.CANCEL_BTN, transform.FindChild("W_Dialog/B_DialogCancel").gameObject);
		m_object.Add((int)ObjectType.TITLE_TM, transform.FindChild("W_Dialog/F_TitleText").gameObject);
		m_object.Add((int)ObjectType.EXPLANATION_TM, transform.FindChild("W_Dialog/F_DialogText").gameObject);
		m_object.Add((int)ObjectType.NAME_TITLE_TM, transform.FindChild("W_Dialog/F_NameTitle").gameObject);
		m_object.Add((int)ObjectType.NAME_SUB_TITLE_TM, transform.FindChild("W_Dialog/F_NameTitleSub").gameObject);
		m_object.Add((int)ObjectType.COMMENT_TITLE_TM, transform.FindChild("W_Dialog/F_CommentTitle").gameObject);
		m_object.Add((int)ObjectType.COMMENT_SUB_TITLE_TM, transform.FindChild("W_Dialog/F_CommentTitleSub").gameObject);
		m_object.Add((int)ObjectType.INPUT_NAME_MAIN_OBJ, transform.FindChild("W_Dialog/InputFieldName").gameObject);
		m_object.Add((int)ObjectType.INPUT_COMMENT_MAIN_OBJ, transform.FindChild("W_Dialog/InputFieldComment").gameObject);
		m_object.Add((int)ObjectType.SORT_TITLE_TM, transform.FindChild("W_Dialog/SortCategory1/SortTitle").gameObject);
		m_object.Add((int)ObjectType.SORT_1_TM, transform.FindChild("W_Dialog/SortCategory1/Sort1/F_Text").gameObject);
		m_object.Add((int)ObjectType.SORT_2_TM, transform.FindChild("W_Dialog/SortCategory1/Sort2/F_Text").gameObject);
		m_object.Add((int)ObjectType.SORT_3_TM, transform.FindChild("W_Dialog/SortCategory1/Sort3/F_Text").gameObject);
		m_object.Add((int)ObjectType.SORT_4_TM, transform.FindChild("W_Dialog/SortCategory1/Sort4/F_Text").gameObject);
		m_object.Add((int)ObjectType.SORT_5_TM, transform.FindChild("W_Dialog/SortCategory1/Sort5/F_Text").gameObject);
		m_object.Add((int)ObjectType.SORT_1_CHECK_OBJ, transform.FindChild("W_Dialog/SortCategory1/Sort1/S_CheckMark").gameObject);
		m_object.Add((int)ObjectType.SORT_2_CHECK_OBJ, transform.FindChild("W_Dialog/SortCategory1/Sort2/S_CheckMark").gameObject);
		m_object.Add((int)ObjectType.SORT_3_CHECK_OBJ, transform.FindChild("W_Dialog/SortCategory1/Sort3/S_CheckMark").gameObject);
		m_object.Add((int)ObjectType.SORT_4_CHECK_OBJ, transform.FindChild("W_Dialog/SortCategory1/Sort4/S_CheckMark").gameObject);
		m_object.Add((int)ObjectType.SORT_5_CHECK_OBJ, transform.FindChild("W_Dialog/SortCategory1/Sort5/S_CheckMark").gameObject);
		m_object.Add((int)ObjectType.SORT_1_BTN, transform.FindChild("W_Dialog/SortCategory1/Sort1").gameObject);
		m_object.Add((int)ObjectType.SORT_2_BTN, transform.FindChild("W_Dialog/SortCategory1/Sort2").gameObject);
		m_object.Add((int)ObjectType.SORT_3_BTN, transform.FindChild("W_Dialog/SortCategory1/Sort3").gameObject);
		m_object.Add((int)ObjectType.SORT_4_BTN, transform.FindChild("W_Dialog/SortCategory1/Sort4").gameObject);
		m_object.Add((int)ObjectType.SORT_5_BTN, transform.FindChild("W_Dialog/SortCategory1/Sort5").gameObject);

		// 文字入力の設定
		m_inputFieldNameManager = m_object[(int)ObjectType.INPUT_NAME_MAIN_OBJ].GetComponent<UITextInputManager>();
		// Both managers expose m_inputLabel, whose text is the only store of the typed values that
		// GetName and GetComment read.
		m_inputFieldCommentManager = m_object[(int)ObjectType.INPUT_COMMENT_MAIN_OBJ].GetComponent<UITextInputManager>();

		// テキストの設定
		InitTextSetting();
		// ボタンの設定
		InitButtonSetting();
	}

	/// <summary>
	/// テキストの設定
	/// </summary>
	private void InitTextSetting()
	{
		// テキスト設定
		m_object[(int)ObjectType.TITLE_TM].GetComponent<TextMesh>().text = DialogTextData.TextData[72];
		// The entries of DialogTextData.TextData are chosen by fixed index, so the table layout
		// must match these positions.
		m_object[(int)ObjectType.EXPLANATION_TM].GetComponent<TextMesh>().text = DialogTextData.TextData[73];

		m_object[(int)ObjectType.NAME_TITLE_TM].GetComponent<TextMesh>().text = DialogTextData.TextData[74];
		// This format string is shared with the comment subtitle; here it is filled with 10.
		m_object[(int)ObjectType.NAME_SUB_TITLE_TM].GetComponent<TextMesh>().text = (string.Format(DialogTextData.TextData[75], 10));

		m_object[(int)ObjectType.COMMENT_TITLE_TM].GetComponent<TextMesh>().text = DialogTextData.TextData[76];
		// Same format string as the name subtitle, filled with 70 instead.
		m_object[(int)ObjectType.COMMENT_SUB_TITLE_TM].GetComponent<TextMesh>().text = (string.Format(DialogTextData.TextData[75], 70));

		m_object[(int)ObjectType.SORT_TITLE_TM].GetComponent<TextMesh>().text = DialogTextData.TextData[77];
	}

	/// <summary>
	/// ボタンの設定
	/// </summary>
	private void InitButtonSetting()
	{
		/// ボタンイベントの登録
		m_object[(int)ObjectType.OK_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			// Each anonymous delegate captures its own ObjectType value, so one ButtonClick
			// handles every button.
			ButtonClick((int)ObjectType.OK_BTN);
		};
		m_object[(int)ObjectType.CANCEL_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.CANCEL_BTN);
		};
		m_object[(int)ObjectType.SORT_1_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.SORT_1_BTN);
		};
		m_object[(int)ObjectType.SORT_2_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.SORT_2_BTN);
		};
		m_object[(int)ObjectType.SORT_3_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.SORT_3_BTN);
		};
		m_object[(int)ObjectType.SORT_4_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.SORT_4_BTN);
		};
		m_object[(int)ObjectType.SORT_5_BTN].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick((int)ObjectType.SORT_5_BTN);
		};
	}

	/// <summary>
	/// ボタンが押された時の処理
	/// </summary>
	private void ButtonClick(int argObjectType)
	{
		// アタリからデリゲイトを取得
		switch (argObjectType)
		{
			// OKボタンが押された
			case (int)ObjectType.OK_BTN:				// OKボタンが押された
				// ボタンSEを再生
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
				
				// 改行を消す処理
				string inputText	= m_inputFieldNameManager.m_inputLabel.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
				string commentText	= m_inputFieldCommentManager.m_inputLabel.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
				
				// 入力欄の文字制限
				string outInputText;													// 検査後の文字列格納先
				// AllCheck returns false on failure and writes the message to show into its out
				// parameter.
				bool inputFlagCount = InputInspectManager.AllCheck(inputText, out outInputText, RegexManager.SearchPattern.STANDARD);
				string outCommentText;													// 検査後の文字列格納先
				bool commentFlagCount = InputInspectManager.AllCheck(commentText, out outCommentText, RegexManager.SearchPattern.STANDARD);
				
				// 検査を通過した場合
				if (inputFlagCount && commentFlagCount)
				{
					// The callback runs before CloseDialog, while m_openFlag is still true and the
					// fields still hold the accepted text. It can therefore read GetName,
					// GetComment and GetColor.
					if (m_callback != null)
						m_callback();

					// ダイアログを閉じる
					CloseDialog();
				}
				// エラー表示
				else
				{
					// When both fields fail, only the name's message is shown, and the dialog
					// stays open for correction.
					if (!inputFlagCount)
						m_messageDialog.DrawDialog(outInputText, MessageDialogCallbackEvent, null);
					else if (!commentFlagCount)
						m_messageDialog.DrawDialog(outCommentText, MessageDialogCallbackEvent, null);
				}
				break;
			case (int)ObjectType.CANCEL_BTN:			// キャンセルボタンが押された
				// ボタンSEを再生
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);

				// Runs before closing, like the OK path; the input text is not reset on cancel.
				if (m_canselCallback != null)
					m_canselCallback();
				
				// ダイアログを閉じる
				CloseDialog();
				break;
			// All five sort buttons fall through to one handler.
			case (int)ObjectType.SORT_1_BTN:			// ソートボタン1
			case (int)ObjectType.SORT_2_BTN:			// ソートボタン2
			case (int)ObjectType.SORT_3_BTN:			// ソートボタン3
			case (int)ObjectType.SORT_4_BTN:			// ソートボタン4
			case (int)ObjectType.SORT_5_BTN:			// ソートボタン5
				// ボタンSEを再生
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);

				// ボタンの色を変更
				ChangeColorButton(argObjectType - (int)ObjectType.SORT_1_BTN);
				break;
		}
	}

	/// <summary>
	/// ダイアログを呼び出す時に呼び出される処理
	/// </summary>
	public void DrawDialog(int argColorNumber, string argUserName, string argUserComment, onComplete argCallback, onComplete argCancelCallback)
	{
		// ダイアログの開く数
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		// オープン
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
		// Set before the callbacks are stored, so a CloseDialog call now would decrement the count
		// and play the OUT clip.
		m_openFlag = true;

		// 文字入力の文字をセットする
		argUserName = System.Text.RegularExpressions.Regex.Replace(argUserName, "\r", string.Empty);
		argUserName = System.Text.RegularExpressions.Regex.Replace(argUserName, "\n", string.Empty);
		// The comment is stripped of line breaks before TextInputEnterString is applied, so only
		// line breaks that call produces remain in the label.
		argUserComment = System.Text.RegularExpressions.Regex.Replace(argUserComment, "\r", string.Empty);
		argUserComment = System.Text.RegularExpressions.Regex.Replace(argUserComment, "\n", string.Empty);
		// 文字の自動送り対応
		argUserComment = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(argUserComment, 35);
		// ユーザー名の反映
		m_inputFieldNameManager.m_inputLabel.text = argUserName;
		// コメントの反映
		m_inputFieldCommentManager.m_inputLabel.text = argUserComment;

		// 色ボタンの変更
		ChangeColorButton(argColorNumber);

		// デリゲイト処理
		m_callback = argCallback;
		// Replaces any callbacks from an earlier opening; null is allowed, and ButtonClick checks
		// for it.
		m_canselCallback = argCancelCallback;
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	public void CloseDialog()
	{
		// Guards the counter: a second call, or a call on a dialog never opened, does nothing.
		if (m_openFlag)
		{
			// ダイアログの開く数
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			// クローズ
			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
			m_openFlag = false;
		}
	}

	/// <summary>
	/// メッセージダイアログのゲームストップ解除処理
	/// </summary>
	private void MessageDialogCallbackEvent()
	{
	}

	/// <summary>
	/// ボタンの色を変更する
	/// </summary>
	private void ChangeColorButton(int argColorNumber)
	{
		// Stores the 0-based index as given. Only a negative value is corrected below, to the
		// default of 2.
		m_colorNumber = argColorNumber;
		for (int i = 0; i < 5; i++)
		{
			// A negative number selects the third choice. For example, DrawDialog with -1 shows
			// the third check mark, and GetColor then returns 3.
			if (argColorNumber < 0)
			{
				if (i == 2)
				{
					m_object[(int)ObjectType.SORT_1_CHECK_OBJ + i].SetActive(true);
					m_colorNumber = 2;
				}
				else
				{
					m_object[(int)ObjectType.SORT_1_CHECK_OBJ + i].SetActive(false);
				}
			}
			else
			{
				// A number from 0 to 4 shows only that mark. A value of 5 or more matches no i, so
				// every mark is hidden and m_colorNumber keeps the value as given.
				if (argColorNumber == i)
				{
					m_object[(int)ObjectType.SORT_1_CHECK_OBJ + i].SetActive(true);
				}
				else
				{
					m_object[(int)ObjectType.SORT_1_CHECK_OBJ + i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 装飾名の送信
	/// </summary>
	public string GetName()
	{
		// Reads the live label, so the result reflects whatever is typed now, not only what passed
		// the OK check.
		string text = m_inputFieldNameManager.m_inputLabel.text;
		text = Regex.Replace(text, "\r", string.Empty);		// キャリッジリターン
		text = Regex.Replace(text, "\n", string.Empty);		// ラインフィード
		// Half-width spaces are removed from the name only; GetComment keeps them.
		text = Regex.Replace(text, " ", string.Empty);		// 半角の空白を削除

		return text;
	}

	/// <summary>
	/// 一言コメントの送信
	/// </summary>
	public string GetComment()
	{
		// The comment keeps spaces and any characters AllCheck would reject, since no check runs
		// here.
		string text = m_inputFieldCommentManager.m_inputLabel.text;
		text = Regex.Replace(text, "\r", string.Empty);		// キャリッジリターン
		text = Regex.Replace(text, "\n", string.Empty);		// ラインフィード

		return text;
	}

	/// <summary>
	/// 選択している色番号の送信
	/// </summary>
	public int GetColor()
	{
		// Converts the 0-based selection to 1-based: index 0 gives 1, and the negative default
		// gives 3.
		return m_colorNumber + 1;
	}

	/// <summary>
	/// ダイアログが閉じているかの応答
	/// </summary>
	public bool GetOpenFlag()
	{
		// True means open; the flag is cleared only through CloseDialog.
		return m_openFlag;
	}
}
