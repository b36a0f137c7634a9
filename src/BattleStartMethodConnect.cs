/*
 * Requests battle.battleStartMethod. Its Data has the same fields as battleEnemyMethodConnect's,
 * and connect serializes it with LitJson before passing it to BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class battleStartMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//ステージID
		public int brreqEi;
		//時間帯
		public int brreqUt;
		public int brreqRf;
		/// <summary>
		/// A long, so LitJson writes it as a 64-bit JSON number.
		/// </summary>
		public long brreqRi;
		public int brreqRat;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "battle";
		//メソッド名
		string url = "battle.battleStartMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
