/*
 * Requests battle.battleRankingMethod. m_data is serialized by LitJson when connect is called and
 * passed with the battle package to BaseConnect's shared request path.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class battleRankingMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		public int brreqBr;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "battle";
		//メソッド名
		string url = "battle.battleRankingMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
