/*
 * Parses a special live result from JSON into its fields and marks it valid once all of them are
 * read.
 */
using LitJson;

/// <summary>
/// スペシャルライブの結果データ
/// </summary>
public class SpliveData {
	public int			sdSf;		// 状態 0:なし 1:出現 2:待機 3:クリア
	public string		sdStt;		// クリア条件
	public ItemData[]	sdSr;		// 報酬
	public int			sdRii;		// 獲得した報酬のインデックス
	public string		sdSet;		// 終了時刻

	private bool dataCheck = false;

	public SpliveData(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}

		// The direct int casts need sdSf and sdRii to be integers in the reply.
		sdSf	= (int)data["sdSf"];
		sdStt	= JsonDataConverter.ComvertString(data["sdStt"]);
		if(data["sdSr"] != null) {
			sdSr	= new ItemData[data["sdSr"].Count];
			for(int i = 0; i < sdSr.Length; i++){
				sdSr[i]	= new ItemData();
				sdSr[i].setData(data["sdSr"][i]);
			}
		}
		else{
			// A null sdSr entry leaves the reward list null.
			sdSr	= null;
		}
		sdRii	= (int)data["sdRii"];
		sdSet	= JsonDataConverter.ComvertString(data["sdSet"]);

		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
