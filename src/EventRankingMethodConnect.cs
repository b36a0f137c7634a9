/*
 * Requests event.eventRankingMethod with the window set by ereqRo and ereqRl. connect serializes
 * m_data at each call, so changing these fields and calling again sends a different window.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class eventRankingMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//オフセット（表示開始順位。最初に上位表示の時は開始順位は0を指定）
		public int ereqRo;
		//表示オブジェクト数
		public int ereqRl;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "event";
		//メソッド名
		string url = "event.eventRankingMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
