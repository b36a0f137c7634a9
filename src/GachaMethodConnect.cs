/*
 * Requests gacha.gachaMethod with the common fields and the long dreqSop. connect serializes
 * m_data via LitJson and sends it through BaseConnect under the gacha package.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class gachaMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//ソート順
		public long dreqSop;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "gacha";
		//メソッド名
		string url = "gacha.gachaMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
