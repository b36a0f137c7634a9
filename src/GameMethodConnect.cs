/*
 * Requests game.gameMethod with the common fields plus grreqOf. connect serializes m_data with
 * LitJson and hands it to BaseConnect under the game package.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class gameMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//初期化した直後のフラグ
		public int grreqOf;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "game";
		//メソッド名
		string url = "game.gameMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
