/*
 * Downloads lists of asset bundles into Unity's cache. Several AssetBundleCacheLoader instances
 * can work on the same static list and index, so their downloads run side by side. Each LoadBundle
 * coroutine waits for Caching.ready and downloads with a timeout through WWWLoadProcess. On a
 * timeout or a connect failure it shows a retry dialog; declining leads to a title-return dialog
 * and sets a static error flag that winds down every loader. Each finished item calls onLoadNext,
 * which starts the next unstarted item or, once every joined loader has run dry, fires the
 * completion callback and resets the shared state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleCacheLoader : MonoBehaviour
{
	private const string TITLE_BACK_MESSAGE = "通信エラーが発生しました\r\n通信環境の良い場所で再度接続して頂きますよう\r\nお願い申し上げます";
	private const float TIMEOUT_TIME = 60f;

	/// <summary>
	/// Static, so every instance shares the list, the next-item index and the counters, and only
	/// one batch runs at a time across all loaders.
	/// </summary>
	private static List<AssetBundleCacheLoadData> _load_data_list;
	private static int _data_index;
	/// <summary>
	/// _data_load_count counts the calls that joined the current batch, and _data_load_end_count
	/// counts how often the list was found exhausted. Completion fires when the second reaches the
	/// first. Example: 3 URLs join 3 loaders, each runs out once, and the third exhaustion gives 3
	/// &lt;= 3.
	/// </summary>
	private static int _data_load_count;
	private static int _data_load_end_count;
	/// <summary>
	/// While set, a further joining call reuses the existing list instead of rebuilding it, and its
	/// callback argument is ignored.
	/// </summary>
	private static bool _data_load_flg = false;
	/// <summary>
	/// Set when the user declines a retry. It cuts short the timeout waits and retry loops in every
	/// loader and sends onLoadNext down the title-return path.
	/// </summary>
	private static bool _error_title_flg = false;
	/// <summary>
	/// Static, so only one retry or title dialog is open across all loaders; the others wait before
	/// their next attempt.
	/// </summary>
	private static bool _dialog_open_flg = false;
	private static Callback _on_load_complete = null;
	/// <summary>
	/// Set by WWWLoadProcess on a timeout or connect failure, then reused to hold the user's answer
	/// from the retry dialog.
	/// </summary>
	private bool _retry_flg = false;
	
	public static MessageDialog _retry_message_dialog;
	public static MessageDialog _title_message_dialog;
	
	
	/// <summary>
	/// Joins the current batch. The first caller builds the shared list with CRC 0, so each item
	/// downloads without a CRC check. Every caller then starts one item through onLoadNext, and
	/// each item's callback is onLoadNext, so finishing one item starts the next.
	/// </summary>
	public void AssetToCacheUpdate(List<string> url, Callback callback)
	{				
		_error_title_flg = false;
		if(!_data_load_flg){
			Debug.Log("LoadStart");
			_on_load_complete = callback;
			_load_data_list = new List<AssetBundleCacheLoadData>();
			for(int array_num = 0; array_num < url.Count; array_num++){
				AssetBundleCacheLoadData data = new AssetBundleCacheLoadData();
				data._url = url[array_num];
				data._crc = 0;
				data._version = 1;
				data._callback = new Callback(onLoadNext);
				_load_data_list.Add(data);
			}
			_data_index = 0;
		}
		_data_load_count++;
		_data_load_flg = true;
		onLoadNext();
	}
	
	/// <summary>
	/// Same as AssetToCacheUpdate, except that the stored CRC is uint.MaxValue, which sends every
	/// item down LoadBundle's CRC-checked branch.
	/// </summary>
	public void AssetToCacheDelete(List<string> url, Callback callback)
	{				
		_error_title_flg = false;
		if(!_data_load_flg){
			_on_load_complete = callback;
			_load_data_list = new List<AssetBundleCacheLoadData>();
			for(int array_num = 0; array_num < url.Count; array_num++){
				AssetBundleCacheLoadData data = new AssetBundleCacheLoadData();
				data._url = url[array_num];
				data._crc = uint.MaxValue;
				data._version = 1;
				data._callback = new Callback(onLoadNext);
				_load_data_list.Add(data);
				Debug.Log("DeleteAsset:" + url[array_num]);
			}
			_data_index = 0;
		}
		_data_load_count++;
		_data_load_flg = true;
		onLoadNext();	
	}
	
	/// <summary>
	/// Always rebuilds the list with the caller's CRC and version for each URL, and never touches
	/// _data_load_count or _data_load_flg. On a reset batch, the first exhaustion therefore already
	/// passes the completion check. crc and version are read by the same index as url.
	/// </summary>
	public void LoadAssetToCache(List<string> url, List<uint> crc, List<int> version, Callback callback)
	{
		_error_title_flg = false;
		_on_load_complete = callback;
		_load_data_list = new List<AssetBundleCacheLoadData>();
		for(int array_num = 0; array_num < url.Count; array_num++){
			AssetBundleCacheLoadData data = new AssetBundleCacheLoadData();
			data._url = url[array_num];
			data._crc = crc[array_num];
			data._version = version[array_num];
			data._callback = new Callback(onLoadNext);
			_load_data_list.Add(data);
		}
		_data_index = 0;
		onLoadNext();
	}
	
	/// <summary>
	/// The shared index counts items started so far, not items finished.
	/// </summary>
	public int GetCurrentLoadIndex()
	{
		return _data_index;
	}
	
	/// <summary>
	/// Waits one frame at a time until the request finishes, TIMEOUT_TIME seconds of Time.time
	/// pass, or any loader sets the title error flag.
	/// </summary>
	private IEnumerator TimeOutCheck(WWW www)
	{
		float endTime = Time.time + TIMEOUT_TIME;
		while(!www.isDone && Time.time < endTime){
			yield return null;
			if(_error_title_flg){
				break;
			}
		}
		Debug.Log("Time:" + (Time.time - (endTime - TIMEOUT_TIME)) + "/sec");
		if(www.isDone){
			yield return www;
		}
	}
	
	private IEnumerator WWWLoadProcess(WWW www, AssetBundleCacheLoadData data)
	{
		yield return StartCoroutine(TimeOutCheck(www));
		if(www.error != null){
			data._error = www.error;
			Debug.LogError(data._error + ":" + data._url);
			// Only errors containing "connect failed" offer a retry; any other error is recorded
			// and the item counts as done.
			if(data._error.Contains("connect failed")){
				data._message = "通信エラーが発生しました\r\nもう一度通信を行いますか？";
				_retry_flg = true;
			}
		} else if(www.isDone){
			// The bundle is only needed in the cache, so it is unloaded at once; false leaves any
			// objects loaded from it in place.
			www.assetBundle.Unload(false);
		}
		
		// Also reached when the error flag ended the wait early; LoadBundle then skips the dialog
		// because that flag is set.
		if(!www.isDone){
			Debug.LogWarning("TimeOut:" + data._url);
			data._message = "接続がタイムアウトしました\r\nもう一度通信を行いますか？";
			_retry_flg = true;
		}
		yield break;
	}
	
	private IEnumerator LoadBundle(AssetBundleCacheLoadData data)
	{		
		while(!Caching.ready){
			yield return null;	
		}
		Debug.Log(data._url + "," + _data_index);
		// One pass per download attempt; the loop repeats only when the retry dialog's first
		// button set _retry_flg.
		do
		{
			_retry_flg = false;
			while(_dialog_open_flg)
			{
				yield return null;	
			}
			
			if(_error_title_flg)
			{
				break;
			}
			// A CRC of 0 means no check, so the overload without a CRC is used.
			if(data._crc != 0){
				using(WWW www = WWW.LoadFromCacheOrDownload(data._url, data._version, data._crc)){
					yield return StartCoroutine(WWWLoadProcess(www, data));
				}
			} else {
				using(WWW www = WWW.LoadFromCacheOrDownload(data._url, data._version)){
					yield return StartCoroutine(WWWLoadProcess(www, data));
				}
			}
			
			// The dialog flag is checked again because another loader may have opened a dialog
			// while this download ran.
			if(_retry_flg && !_dialog_open_flg && !_error_title_flg){
				
				_dialog_open_flg = true;
				_retry_flg = false;
				// With no retry dialog assigned, _retry_flg stays false and the code goes straight
				// to the title-return path.
				if(_retry_message_dialog != null){
					while(!_retry_message_dialog.IsAnimationWait()){
						yield return null;	
					}

					// The first button closes the dialog and sets _retry_flg to run another pass;
					// the second only closes it, leaving the flag false.
					_retry_message_dialog.DrawDialog(data._message, delegate{
						_retry_message_dialog.CloseDialog();
						_retry_flg = true;
					}, delegate{
						_retry_message_dialog.CloseDialog();
					});
					
					while(_retry_message_dialog.OpenFlg){
						yield return null;	
					}
				}
				
				// The static error flag is set before the title dialog opens, so other loaders
				// abandon their waits while it is shown.
				if(!_retry_flg){
					_error_title_flg = true;
					
					if(_title_message_dialog != null){
						while(!_title_message_dialog.IsAnimationWait()){
							yield return null;	
						}
						
						_title_message_dialog.DrawDialog(TITLE_BACK_MESSAGE, delegate{
							_title_message_dialog.CloseDialog();
						}, null);
						
						while(_title_message_dialog.OpenFlg){
							yield return null;	
						}
					}
				}
				
				_dialog_open_flg = false;
			}
		} while(_retry_flg);
		
		// Cleared after use, so the item advances the batch only once.
		if(data._callback != null){
			data._callback();
			data._callback = null;
		}
	}
	
	/// <summary>
	/// Runs once for each joining call and once as each item's callback. On the error path it only
	/// counts loaders winding down; when the count catches up, it clears the list and flags and
	/// moves to the Title scene without calling the completion callback.
	/// </summary>
	private void onLoadNext()
	{
		if(_error_title_flg)
		{
			_data_load_end_count++;
			Debug.Log(_data_load_count + "," + _data_load_end_count);
			if(_data_load_count <= _data_load_end_count){
				Remove();
				_error_title_flg = false;
				_data_load_flg = false;
				_data_load_count = 0;
				_data_load_end_count = 0;
				FadeInOut.SceneChangeWaitFlagSetting(true);
				FadeInOut.LoadSceneFade("Title", 0.5f, Color.white);
			}
			return;
		}
		
		// The index is shared, so concurrent loaders never start the same item.
		if(_data_index < _load_data_list.Count){
			StartCoroutine("LoadBundle", _load_data_list[_data_index]);
			_data_index++;
		} else {
			// Nothing is left to start. Only the last joined loader to get here runs the
			// completion callback and resets the batch, so the next call builds a new list.
			_data_load_end_count++;			
			Debug.Log(_data_load_count + "," + _data_load_end_count);
			if(_data_load_count <= _data_load_end_count){
				if(_on_load_complete != null){
					_on_load_complete();
					_on_load_complete = null;
				}
				Remove();
				_data_load_flg = false;
				_data_load_count = 0;
				_data_load_end_count = 0;
			}
		}
	}
	
	/// <summary>
	/// Nulls the static list, so a new batch must build one before onLoadNext runs again.
	/// </summary>
	private void Remove()
	{
		for(int array_num = 0; array_num < _load_data_list.Count; array_num++){
			_load_data_list[array_num].Remove();
		}
		_load_data_list.Clear();
		_load_data_list = null;
	}
}
