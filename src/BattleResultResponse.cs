/*
 * Parses a battle result on top of GameResultResponse. It reads integer arrays, three
 * two-dimensional integer grids, two integers, an ItemData list, a string array and a nested
 * RaidData, then the base fields.
 */
using LitJson;




public class BattleResultResponse:GameResultResponse{
	public int[] brresBs ;
	public int[] brresBr ;
	public int[,] brresBor ;
	public int[,] brresBos ;
	public int brresBp ;
	public int[,] brresDcf ;
	public int brresBrf ;
	public int[] brresBru ;
	public ItemData[] buresRrl ;
	public int[] brresGt ;
	public string[] brresGtn ;
	public RaidData brresRr ;
	
	private bool dataCheck = false;
	
	public BattleResultResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// 配列なので、変換
		brresBs		= JsonDataConverter.ComvertIntArr(data["brresBs"]) ;
		
		// 配列なので、変換
		brresBr		= JsonDataConverter.ComvertIntArr(data["brresBr"]) ;
		
		// 配列なので、変換
		brresBor	= JsonDataConverter.ComvertIntArrDouble(data["brresBor"]) ;
		
		// 配列なので、変換
		brresBos	= JsonDataConverter.ComvertIntArrDouble(data["brresBos"]) ;
		
		// ボスレイド用の残り体力
		brresBp		= (int)data["brresBp"] ;
		
		// 配列なので、変換
		brresDcf	= JsonDataConverter.ComvertIntArrDouble(data["brresDcf"]) ;
		
		// ボスレイド用友情度上昇フラグ
		brresBrf	= (int)data["brresBrf"] ;
		
		// 配列なので、変換
		brresBru	= JsonDataConverter.ComvertIntArr(data["brresBru"]) ;
		
		// ドロップアイテムデータの取得
		if(data["buresRrl"] != null) {
			buresRrl	= new ItemData[data["buresRrl"].Count] ;
			for(int i =0 ; i < buresRrl.Length ; i++){
				buresRrl[i]	= new ItemData() ;
				buresRrl[i].setData(data["buresRrl"][i]);
			}
		}
		else{
			buresRrl		= null;
		}
		

		// 配列なので、変換
		brresGt		= JsonDataConverter.ComvertIntArr(data["brresGt"]) ;
		
		// 配列なので、変換
		brresGtn	= JsonDataConverter.ComvertStringArr(data["brresGtn"]) ;
		
		// RAIDDATA
		brresRr	= new RaidData();
		brresRr.setData(data["brresRr"]);
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
