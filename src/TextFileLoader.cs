/*
 * Downloads text from a URL in a coroutine, stores it in m_str and then calls an optional
 * completion callback. LoadStart clears the done flag before starting, so GetLoadCheck turns true
 * only after a successful download. On error the coroutine logs and stops, leaving the flag false
 * and the callback uncalled.
 */
using UnityEngine;
using System.Collections;

public class TextFileLoader : MonoBehaviour {

	public delegate void onComplete();
	private bool m_loadCheck;
	private onComplete m_callback;
	
	private string m_url=string.Empty;
	public string m_str=string.Empty;
	
	public void LoadStart(string argUrl,onComplete callback=null)
	{
		m_loadCheck=false;
		m_url=argUrl;
		m_callback=callback;
		this.StartCoroutine("LoadingFileCheck");	
	}
	
	private IEnumerator LoadingFileCheck()
	{
		WWW _file=new WWW(m_url);
        yield return _file;
		if(!string.IsNullOrEmpty(_file.error))
		{
			Debug.LogError("[LoadingFileCheck] : " + _file.error);
			yield break;
		}
		Debug.Log("テキスト読み込み完了");
		m_str=_file.text.ToString();
		m_loadCheck=true;
		Debug.Log("[LoadingFileCheck] : " + m_str);
		if(m_callback!=null)
		{
			m_callback();
		}
	}
	
	public bool GetLoadCheck()
	{
		return m_loadCheck;
	}
	
}
