/*
 * Requests game.gameResultMethod, the one method name for which BaseConnect's connection-error
 * dialog offers a retry that resends the saved JSON. connect serializes m_data, including its five
 * int arrays, with LitJson before sending.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class gameResultMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//ユニット
		public int[] grreqIu;
		//装備しているドレスがどのドレスか、そのドレスに何のスキルついてんのか
		public int[] grreqId;
		//装備しているドレスの個数
		public int[] grreqIc;
		//装備していう全てのドレスの攻撃力と守備力の合計
		public int[] grreqIcd;
		//スキルの数がわからんからJSON配列で渡す
		public int[] grreqSf;
		//サプライズコード
		public int grreqSi;
		//サポートの切り替えフラグ
		public int grreqCf;
		//サポートキャラID
		public int grreqCr;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "game";
		//メソッド名
		string url = "game.gameResultMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
