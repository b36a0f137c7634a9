/*
 * Shows a hint label on every frame that the input label is empty, and on the first Awake loads
 * the forbidden-word list into InputInspectManager. Labels not set in the Inspector are looked up
 * by child name.
 */
using UnityEngine;

/// <summary>
/// 文字入力欄
/// 入力された文字は m_inputLabel、未入力時は案内文を表示する
/// </summary>
public class UITextInputManager : MonoBehaviour
{
	//禁止ワード一覧（UTF-16のCSV）
	private const string FORBIDDEN_WORD_PATH = "Text/ForbiddenWord";

	//入力文字
	public TextMesh m_inputLabel;

	//未入力時の案内文
	public TextMesh m_entryMessageLabel;

	void Awake()
	{
		if(m_inputLabel == null){
			m_inputLabel = transform.FindChild("InputLabel").GetComponent<TextMesh>();
		}
		if(m_entryMessageLabel == null){
			m_entryMessageLabel = transform.FindChild("EntryMessageLabel").GetComponent<TextMesh>();
		}
		if(m_inputLabel.text == null){
			m_inputLabel.text = string.Empty;
		}

		//入力チェックの準備（禁止ワードの読み込みは一度だけ）
		if(!InputInspectManager.IsInit){
			// Init is skipped when the resource is missing or is not a TextAsset.
			TextAsset forbiddenWord = Resources.Load(FORBIDDEN_WORD_PATH) as TextAsset;
			if(forbiddenWord != null){
				InputInspectManager.Init(forbiddenWord.bytes);
			}
		}
	}

	void Update()
	{
		//未入力の間だけ案内文を表示
		m_entryMessageLabel.gameObject.SetActive(string.IsNullOrEmpty(m_inputLabel.text));
	}

	/// <summary>
	/// 未入力時の案内文を設定
	/// </summary>
	public void SetEntryMessage(string message)
	{
		m_entryMessageLabel.text = message;
	}

	/// <summary>
	/// 入力文字を消す
	/// </summary>
	public void SetClear()
	{
		m_inputLabel.text = string.Empty;
	}
}
