/*
 * Requests battle.battleMatchingMethod. connect turns m_data into JSON at call time, so its fields
 * must be set beforehand, and then sends it through BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class battleMatchingMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//時間帯
		public int bmreqUt;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "battle";
		//メソッド名
		string url = "battle.battleMatchingMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
