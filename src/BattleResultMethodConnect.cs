/*
 * Requests battle.battleResultMethod, carrying the same card arrays as battle.battleMethod plus
 * three more fields. connect serializes m_data with LitJson and sends it through BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class battleResultMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//こっちのカード配列
		public int[] breqCb;
		//こっち側のカード配列
		public int[] breqCf;
		public int brreqRf;
		public long brreqRi;
		public int brreqRat;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "battle";
		//メソッド名
		string url = "battle.battleResultMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
