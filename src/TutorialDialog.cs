/*
 * Shows a tutorial dialog of image pages with next, back and close buttons. Draw shows a numbered
 * tutorial only the first time, tracked by a bit in GlobalManager's g_tutorialDialogFlg; otherwise
 * it runs the callback at once. DrawNoBit opens the dialog with one empty page and loads the image
 * from an asset bundle, and LoadEnd fills the page when the load finishes. DrawEvent shows pages
 * supplied by the caller. Opening and closing keep g_dialogOpenCount in step, and the callback
 * runs when the player closes the dialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// チュートリアル説明ダイアログ(画像ページ送り)
/// </summary>
public class TutorialDialog : MonoBehaviour {
	//コールバック
	public delegate void onComplete();

	private onComplete m_callback;
	// 表示中のページ画像
	private Sprite[] m_pageSprite;
	private int m_pageIndex;
	private bool m_openFlg = false;

	// アセットバンドル用
	private AssetBundleManager m_assetBundleManager;
	private AssetBundleData m_assetData;
	private BGMEffectManager m_soundManager;

	void Awake()
	{
		transform.FindChild("W_Dialog/B_DialogClose").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("close"); };
		transform.FindChild("W_Dialog/B_Next").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("next"); };
		transform.FindChild("W_Dialog/B_Back").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("back"); };
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	/// <summary>
	/// 既読ビットが立っていなければ表示してビットを立てる。既読ならすぐコールバック。
	/// </summary>
	public void Draw(int id, onComplete callback = null)
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		// Ids whose bit is 0 have no read flag and are shown every time. An id outside BitFlgBase
		// throws.
		int bit = TutorialDialogTextData.BitFlgBase[id];
		if(bit != 0 && gm.BitFlgCheck(gm.g_tutorialDialogFlg, bit)){
			if(callback != null){
				callback();
			}
			return;
		}
		if(bit != 0){
			// The bit is set before the image loads, so the dialog counts as read as soon as it
			// opens.
			gm.g_tutorialDialogFlg = gm.BitFlgChange(gm.g_tutorialDialogFlg, bit, true);
		}
		DrawNoBit(id, callback);
	}

	/// <summary>
	/// 既読ビットを見ずに表示する。画像は Dialog/Tutorial/tutorialguide_{id}_01。
	/// </summary>
	public void DrawNoBit(int id, onComplete callback)
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		// The single slot stays null until LoadEnd fills it, so the dialog shows no image and no
		// next or back button meanwhile.
		Open(new Sprite[1], string.Empty, callback);
		m_assetData = m_assetBundleManager.BeginLoad(gm.assetUrl + gm.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.TUTORIAL, id, 1),
			gm.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.TUTORIAL, id, 1), 1, new Callback(LoadEnd));
	}

	/// <summary>
	/// イベント説明(渡された画像をページ送りで表示)
	/// </summary>
	public void DrawEvent(Sprite[] sprite, string text)
	{
		Open(sprite, text, null);
	}

	private void Open(Sprite[] sprite, string text, onComplete callback)
	{
		// Only the change from closed to open raises the count, so opening again while already
		// open does not raise it twice.
		if(!m_openFlg){
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		}
		m_openFlg = true;
		m_callback = callback;
		m_pageSprite = sprite;
		m_pageIndex = 0;
		transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = text;
		GetComponent<Animator>().Play("DialogIn_AN");
		DrawPage();
	}

	private void LoadEnd()
	{
		Texture2D texture = m_assetData._asset as Texture2D;
		// If the asset is not a Texture2D, the page stays empty; the bundle entry is removed
		// either way.
		if(texture != null){
			m_pageSprite[0] = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		m_assetBundleManager.RemoveAsset(m_assetData._id);
		DrawPage();
	}

	private void DrawPage()
	{
		transform.FindChild("W_Dialog/I_Image").GetComponent<SpriteRenderer>().sprite = m_pageSprite.Length > 0 ? m_pageSprite[m_pageIndex] : null;
		transform.FindChild("W_Dialog/B_Next").gameObject.SetActive(m_pageIndex < m_pageSprite.Length - 1);
		transform.FindChild("W_Dialog/B_Back").gameObject.SetActive(m_pageIndex > 0);
	}

	private void ButtonClick(string name)
	{
		if(!m_openFlg){
			return;
		}
		if(name == "next" && m_pageIndex < m_pageSprite.Length - 1){
			m_pageIndex++;
			DrawPage();
		} else if(name == "back" && m_pageIndex > 0){
			m_pageIndex--;
			DrawPage();
		} else if(name == "close"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			m_openFlg = false;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			GetComponent<Animator>().Play("DialogOut_AN");
			// Cleared before the call, so a callback that reopens the dialog with a new callback
			// keeps that new one.
			onComplete callback = m_callback;
			m_callback = null;
			if(callback != null){
				callback();
			}
		}
	}
}
