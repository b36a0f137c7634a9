/*
 * Parses an event reward reply into integer arrays, two two-dimensional ItemData grids and integer
 * totals, then the CommonResponse fields. Both grids are built the same way, sized from the outer
 * count and the first row's count.
 */
using LitJson;




public class EventRewardResponse:CommonResponse{
	public int[] erresBr ;
	public ItemData[,] erresRrl ;
	public int[] erresRrp ;
	public int erresRrc ;
	public int[] erresBrb;
	public ItemData[,] erresRrbl;
	public int[] erresRrbo ;
	public int[] erresRrbb ;
	public int erresRrbc ;
	public int erresEp ;
	public int erresEr ;
	private bool dataCheck = false;
	
	public EventRewardResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// MESSAGE DATA
		erresBr		= JsonDataConverter.ComvertIntArr(data["erresBr"]) ;
		
		// 各種撃破報酬アイテムリストの[指定した難易度][状態表示分]
		if(data["erresRrl"] != null) {
			// For 2 rows whose first row has 3 entries, the grid is ItemData[2,3], and the inner
			// loop reuses that width for every row.
			erresRrl	= new ItemData[data["erresRrl"].Count,data["erresRrl"][0].Count] ;
			for(int i =0 ; i < data["erresRrl"].Count ; i++){
				for(int ii =0 ; ii < data["erresRrl"][0].Count ; ii++){
					// Null cells are kept as null, so readers must check each grid slot before
					// use.
					erresRrl[i,ii]	= null;
					if(data["erresRrl"][i][ii] != null) {
						erresRrl[i,ii]	= new ItemData() ;
						erresRrl[i,ii].setData(data["erresRrl"][i][ii]);
					}
				}
			}
		}
		else{
			erresRrl		= null;
		}
		
		// 各種撃破報酬[状態表示分]
		erresRrp		= JsonDataConverter.ComvertIntArr(data["erresRrp"]) ;
		
		// 各種撃破報酬のコイン
		erresRrc		= (int)data["erresRrc"] ;
		
		// 各種撃破ボーナス 撃破ボーナスを取得していない[指定されたRRコンプ階層データ分]
		erresBrb		= JsonDataConverter.ComvertIntArr(data["erresBrb"]) ;
		
		// RR周回後の撃破報酬アイテムリスト情報
		if(data["erresRrbl"] != null) {
			// Built the same way as erresRrl. A missing erresRrbl key leaves the grid null.
			erresRrbl	= new ItemData[data["erresRrbl"].Count,data["erresRrbl"][0].Count] ;
			for(int i =0 ; i < data["erresRrbl"].Count ; i++){
				for(int ii =0 ; ii < data["erresRrbl"][0].Count ; ii++){
					erresRrbl[i,ii]	= null;
					if(data["erresRrbl"][i][ii] != null) {
						erresRrbl[i,ii]	= new ItemData() ;
						erresRrbl[i,ii].setData(data["erresRrbl"][i][ii]);
					}
				}
			}
		}
		else{
			erresRrbl		= null;
		}
		
		// RRコンプ回数の各種撃破ボーナス受け取り状態
		erresRrbo		= JsonDataConverter.ComvertIntArr(data["erresRrbo"]) ;
		
		// RRコンプ回数の各種撃破ボーナス数量
		erresRrbb		= JsonDataConverter.ComvertIntArr(data["erresRrbb"]) ;
		
		// RRコンプ回数の各種撃破ボーナスコイン
		erresRrbc		= (int)data["erresRrbc"] ;
		
		// 司令塔の経験値
		erresEp			= (int)data["erresEp"] ;
		
		// プレイヤーのEXP
		erresEr			= (int)data["erresEr"] ;
		
		
		// Base fields are read only after every grid and array has been built, so GetDataCheck
		// stays false if any earlier step throws.
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
