/*
 * Requests idol.idolDressSaleMethod with three int arrays for the dresses plus a sale info id and
 * a flag. connect serializes m_data with LitJson, writing each array as JSON, and sends it through
 * BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class idolDressSaleMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//ドレス進化Type
		public int[] idireqDpt;
		//ドレス固有ID
		public int[] idireqDi;
		//ドレス生成情報ID配列
		public int[] idireqIi;
		//売却情報ID
		public int idiresIt;
		//売却フラグ
		public int idiresUp;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "idol";
		//メソッド名
		string url = "idol.idolDressSaleMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
