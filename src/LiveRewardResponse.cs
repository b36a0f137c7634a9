/*
 * Parses the song-reward reply: the player's own records and two integer tables through
 * JsonDataConverter, then a table of reward items, then the common fields. GetDataCheck is true
 * only once all of these succeed.
 */
using LitJson;

/// <summary>
/// 楽曲報酬の返信（スコア・コンボ・クリア回数の報酬ランク）
/// </summary>
public class LiveRewardResponse:CommonResponse{
	public int[]		lrresHp;		// 自分の記録（スコア、コンボ、クリア）
	public int[,]		lrresRp;		// 報酬ランクC～Sの必要値
	public int[,]		lrresRcf;		// 報酬ランクC～Sの獲得フラグ
	public ItemData[,]	lrresRrl;		// 報酬ランクC～Sの報酬

	private bool dataCheck = false;

	public LiveRewardResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}

		lrresHp		= JsonDataConverter.ComvertIntArr(data["lrresHp"]);
		lrresRp		= JsonDataConverter.ComvertIntArrDouble(data["lrresRp"]);
		lrresRcf	= JsonDataConverter.ComvertIntArrDouble(data["lrresRcf"]);

		if(data["lrresRrl"] != null) {
			// The column count is taken from the first row, so every row is read as that wide.
			// Null cells stay null rather than becoming empty ItemData.
			lrresRrl	= new ItemData[data["lrresRrl"].Count,data["lrresRrl"][0].Count];
			for(int i = 0; i < data["lrresRrl"].Count; i++){
				for(int ii = 0; ii < data["lrresRrl"][0].Count; ii++){
					lrresRrl[i,ii]	= null;
					if(data["lrresRrl"][i][ii] != null) {
						lrresRrl[i,ii]	= new ItemData();
						lrresRrl[i,ii].setData(data["lrresRrl"][i][ii]);
					}
				}
			}
		}
		else{
			lrresRrl	= null;
		}

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
