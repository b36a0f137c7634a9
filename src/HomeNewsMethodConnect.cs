/*
 * Requests home.homeNewsMethod with the three common fields. connect serializes m_data via LitJson
 * and passes it to BaseConnect under the home package.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class homeNewsMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "home";
		//メソッド名
		string url = "home.homeNewsMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
