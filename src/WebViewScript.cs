/*
 * Each StartWebView first destroys any earlier page object, then creates an empty GameObject under
 * this one and records and logs the URL. Close destroys that object, so at most one page object is
 * referenced at a time.
 */
using UnityEngine;

/// <summary>
/// Webページ表示(GameObject "WebScripts")。ページは別オブジェクトで表示する。
/// </summary>
public class WebViewScript : MonoBehaviour {
	// ページを表示するオブジェクト
	private GameObject m_webViewObject;
	// 表示中のURL
	private string m_url;

	/// <summary>
	/// 指定名のオブジェクトを作りURLを開く
	/// </summary>
	public void StartWebView(string url, string objectName)
	{
		Close();
		m_url = url;
		m_webViewObject = new GameObject(objectName);
		m_webViewObject.transform.SetParent(transform);
		Debug.Log("WebView : " + m_url);
	}

	/// <summary>
	/// ページを閉じる
	/// </summary>
	public void Close()
	{
		if(m_webViewObject != null){
			Destroy(m_webViewObject);
			m_webViewObject = null;
		}
	}
}
