/*
 * Requests exchang.exchangDetailMethod. Its Data has the same fields as exchangMethodConnect's,
 * and connect serializes them with LitJson before BaseConnect sends them under the exchang
 * package.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class exchangDetailMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//交換タイプ
		public int ereqEi;
		//交換商品ID
		public int ereqEsi;
		//交換理由ID
		public int ereqEii;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "exchang";
		//メソッド名
		string url = "exchang.exchangDetailMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
