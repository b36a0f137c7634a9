/*
 * Parses one rival battle result from JSON: scalar fields, strings through JsonDataConverter, and
 * a reward list built as ItemData objects.
 */
using LitJson;

/// <summary>
/// ライバル戦の結果データ
/// </summary>
public class RivalData {
	public int			rdRt;		// ライバル状態 0:なし 1:出現 2:待機 3:撃退成功 4:撃退失敗
	public string		rdRw;		// ライバルのセリフ
	public int			rdRbl;		// 与えたダメージ
	public int			rdRc;		// ライバルキャラID
	public int			rdRcs;		// ライバルキャラ属性
	public int			rdRcvi;		// ライバルボイスID
	public int			rdRhp;		// 残り体力
	public int			rdRmhp;		// 最大体力
	public string		rdRet;		// 終了時刻
	public ItemData[]	rdRi;		// 報酬
	public int			rdRii;		// 獲得した報酬のインデックス

	private bool dataCheck = false;

	public RivalData(){}

	public void setData(JsonData data){
		// Cleared first, so a null or failed read leaves GetDataCheck false.
		dataCheck	= false;
		if(data == null) {return;}

		rdRt	= (int)data["rdRt"];
		rdRw	= JsonDataConverter.ComvertString(data["rdRw"]);
		rdRbl	= (int)data["rdRbl"];
		rdRc	= (int)data["rdRc"];
		rdRcs	= (int)data["rdRcs"];
		rdRcvi	= (int)data["rdRcvi"];
		rdRhp	= (int)data["rdRhp"];
		rdRmhp	= (int)data["rdRmhp"];
		rdRet	= JsonDataConverter.ComvertString(data["rdRet"]);
		// A null reward list sets rdRi to null rather than an empty array, so readers must test it
		// before indexing it with rdRii.
		if(data["rdRi"] != null) {
			rdRi	= new ItemData[data["rdRi"].Count];
			for(int i = 0; i < rdRi.Length; i++){
				rdRi[i]	= new ItemData();
				rdRi[i].setData(data["rdRi"][i]);
			}
		}
		else{
			rdRi	= null;
		}
		rdRii	= (int)data["rdRii"];

		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
