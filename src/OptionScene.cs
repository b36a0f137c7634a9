/*
 * The back button returns to whichever scene sits last in the global g_oldScene list, Menu or
 * Title, and removes that entry. When the list is empty it goes to Title.
 */
using UnityEngine;

public class OptionScene : MonoBehaviour
{
	public GameObject				m_backButton;

	void Start()
	{
		// ボタンのデリゲート設定
		m_backButton.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			ButtonClick( "back" );
		};
	}

	void Update()
	{
		
	}

	void ButtonClick( string name )
	{
		if( name == "back" ){
			if( SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count == 0 ){
				FadeInOut.LoadSceneFade("Title", 0.5f, Color.white);
			}else{
				if(SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene[ SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count - 1 ] == (int)SceneState.SCENE_MENU ){
					FadeInOut.LoadSceneFade("Menu", 0.5f, Color.white);
				}else if(SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene[ SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count - 1 ] == (int)SceneState.SCENE_TITLE ){
					FadeInOut.LoadSceneFade("Title", 0.5f, Color.white);
				}
				// The entry is removed even when it matched neither Menu nor Title, and in that
				// case no scene load is started.
				SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.RemoveAt( SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count - 1 );
			}
		}
	}
}
