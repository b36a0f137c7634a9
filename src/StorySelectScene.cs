/*
 * Runs the story select screen. It releases the scene-change wait on start and sends the back
 * button to the previous scene. A tile choice is stored in GlobalManager fields, followed by a
 * fade to the Story or Opening scene, and m_selectFlag lets only the first choice through.
 */
using UnityEngine;

/// <summary>
/// ストーリー選択画面（"Scripts" に付く）：アイドル別・解禁条件別のストーリーのタイルから選ぶ
/// </summary>
public class StorySelectScene : MonoBehaviour
{
	// 選択済み（二重タップでシーン移動を重ねない）
	private bool m_selectFlag = false;

	void Start()
	{
		// 画面の準備ができたのでシーン切り替えの待ちを解除
		FadeInOut.SceneChangeWaitFlagSetting(false);
		// 戻る：前のシーンへ（記録が無ければメニュー）
		GameObject.Find("UICamera/RightAnchor/StorySelect_Right/B_Back").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade(GlobalManager.Instance.g_prevSceneName != string.Empty ? GlobalManager.Instance.g_prevSceneName : "Menu", 0.5f, Color.white);
		};
	}

	/// <summary>
	/// アイドルのタイルを選択：そのアイドルのストーリーへ
	/// </summary>
	public void SelectCharacterEvent(int objectNumber, int charNumber)
	{
		if(m_selectFlag)
		{
			return;
		}
		// Never cleared here, so after one choice every later tile tap is ignored for the life of
		// this component.
		m_selectFlag = true;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectIdolIndex = charNumber;
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Story", 0.5f, Color.white);
	}

	/// <summary>
	/// アイドルのアイコンの読み込み完了：タイルを表示する
	/// </summary>
	public void DrawCharIconEvent(int objectNumber)
	{
		// Finds the tile by name, so tile objects must be named PR_IdolStorySelect followed by the
		// number passed in.
		GameObject.Find("PR_IdolStorySelect" + objectNumber).GetComponent<StorySelectCharChose>().m_idolIconScript.DrawIcon();
	}

	/// <summary>
	/// 解禁条件別のタイルを選択：ムービーならオープニング、それ以外はストーリーへ
	/// </summary>
	public void SelectOpenTermsEvent(int objectNumber, int storyId, bool newFlag, bool movieFlag)
	{
		if(m_selectFlag)
		{
			return;
		}
		m_selectFlag = true;
		// Stored in GlobalManager before the scene change starts.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectOpenTermIndex = storyId;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectOpenNewFlag = newFlag;
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade(movieFlag ? "Opening" : "Story", 0.5f, Color.white);
	}
}
