/*
 * Requests idol.idolDressImprovementMethod. Besides ireqIi and the dress fields it sends idiresIt,
 * idiresIv and idiresUp, which LitJson writes under those exact names before BaseConnect posts
 * them.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class idolDressImprovementMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		public int ireqIi;
		//ドレス進化Type
		public int idireqDpt;
		//ドレス固有ID
		public int idireqDi;
		//生成された情報ID
		public int idiresIt;
		//生成された固有ID
		public int idiresIv;
		//合成実行フラグ
		public int idiresUp;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "idol";
		//メソッド名
		string url = "idol.idolDressImprovementMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
