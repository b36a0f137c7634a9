/*
 * Requests idol.idolDressConfirmMethod with the dress type, the dress id, a unique flag and an
 * array of creation info ids. connect serializes m_data with LitJson and sends it through
 * BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class idolDressConfirmMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		public int ireqIi;
		//ドレス進化Type
		public int idreqDpt;
		//ドレス固有ID
		public int idreqDi;
		//ドレスユニークフラグ
		public int idreqDuf;
		//ドレス生成情報ID配列
		public int[] idreqDia;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "idol";
		//メソッド名
		string url = "idol.idolDressConfirmMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
