/*
 * Requests event.eventRaidSupportUpdateMethod, adding the long erreqRi to the common fields.
 * connect serializes m_data with LitJson and sends it through BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class eventRaidSupportUpdateMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//対戦ID
		public long erreqRi;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "event";
		//メソッド名
		string url = "event.eventRaidSupportUpdateMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
