/*
 * Requests friend.friendUpdateMethod with an update kind and a target friend id. connect
 * serializes m_data at call time, and BaseConnect sends it and handles the reply.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class friendUpdateMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//更新種別
		public int fureqUt;
		//対象フレンドID
		public int fureqUi;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "friend";
		//メソッド名
		string url = "friend.friendUpdateMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
