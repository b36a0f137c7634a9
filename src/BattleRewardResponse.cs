/*
 * Parses a reward reply into integer arrays, a two-dimensional ItemData grid and integer counts,
 * then the CommonResponse fields.
 */
using LitJson;




public class BattleRewardResponse:CommonResponse{
	public int[] brresBr ;
	public ItemData[,] brresRrl ;
	public int[] brresRrp ;
	public int brresRrc ;
	public int[] brresRrb ;
	public int[] brresRrbc ;
	public int[] brresRrbo ;
	public int brresRrbm ;
	
	private bool dataCheck = false;
	
	public BattleRewardResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		brresBr		= JsonDataConverter.ComvertIntArr(data["brresBr"]) ;
		
		
		// ドロップアイテムデータの取得
		if(data["brresRrl"] != null) {
			// The grid is sized from the outer count and the first row's count. For example, 3
			// rows whose first row has 4 entries give ItemData[3,4], and the inner loop uses that
			// same width for every row.
			brresRrl	= new ItemData[data["brresRrl"].Count,data["brresRrl"][0].Count] ;
			for(int i =0 ; i < data["brresRrl"].Count ; i++){
				for(int ii =0 ; ii < data["brresRrl"][0].Count ; ii++){
					// Null JSON cells stay null in the grid rather than becoming empty ItemData
					// objects.
					brresRrl[i,ii]	= null;
					if(data["brresRrl"][i][ii] != null) {
						brresRrl[i,ii]	= new ItemData() ;
						brresRrl[i,ii].setData(data["brresRrl"][i][ii]);
					}
				}
			}
		}
		else{
			brresRrl		= null;
		}
		
		// 各種クリア報酬
		brresRrp		= JsonDataConverter.ComvertIntArr(data["brresRrp"]) ;

		// 各種クリア報酬のコイン
		brresRrc		= (int)data["brresRrc"] ;

		// クリアボーナス
		brresRrb		= JsonDataConverter.ComvertIntArr(data["brresRrb"]) ;
		
		// クリアボーナスの数
		brresRrbc		= JsonDataConverter.ComvertIntArr(data["brresRrbc"]) ;
		
		// クリアボーナスの状態(0:なし 1:レアリティ 2:レベル) 
		brresRrbo		= JsonDataConverter.ComvertIntArr(data["brresRrbo"]) ;
		
		// クリアボーナスの,コインの値
		brresRrbm		= (int)data["brresRrbm"] ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
