/*
 * Record for one Resources load: its id, path, error text, loaded asset and completion callback.
 * Remove clears only the asset and the callback.
 */
using UnityEngine;

/**
 * 内部アセット情報クラス
 */
public class ResourceData {

	public int _id;
	public string	_file_pass			= string.Empty;
	public string	_error;
	public Object	_asset;
	public Callback	_callback;

	//----------------------------------------

	/**
	 * このインスタンスを削除
	 */
	public void Remove(){
		_asset		= null;
		_callback	= null;
	}
}
