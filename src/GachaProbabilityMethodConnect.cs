/*
 * Requests gacha.gachaProbabilityMethod. Its Data has the same fields, in the same order, as
 * gachaRunMethodConnect's, so the JSON sent differs only in the method name. connect serializes
 * m_data with LitJson and passes it to BaseConnect.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class gachaProbabilityMethodConnect : BaseConnect {
	
	public class Data {
		//ユーザーID
		public int creqUi;
		//セッションID
		public string creqSi;
		public int creqWi;
		//ガチャID
		public int greqGi;
		//ガチャ券タイプ
		public int greqBt;
		//消費アイテムType
		public int greqIt;
		//消費アイテムID
		public int greqIi;
		//消費アイテム数
		public int greqIc;
		//所持数
		public int greqInu;
		//ソート順
		public long greqSop;
	}
	
	public Data m_data = new Data ();
	
	public void connect(onComplete callback, bool loadingFlg) {
		//パッケージ
		string package = "gacha";
		//メソッド名
		string url = "gacha.gachaProbabilityMethod";
		//パラメーター
		string paramStr = JsonMapper.ToJson(m_data);
		//初期化処理
		connect(url, package, paramStr, callback, loadingFlg);
	}
}
