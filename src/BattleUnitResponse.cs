/*
 * Parses a unit reply on top of GameCommonResponse into two UnitData objects, five integers and
 * one ItemData, then the base fields.
 */
using LitJson;




public class BattleUnitResponse:GameCommonResponse{
	public UnitData buresUd ;
	public UnitData buresOud ;
	public int buresBa ;
	public int buresBp ;
	public int buresBt ;
	public int buresBrc ;
	public int buresBr ;
	public ItemData buresRrl ;
	
	private bool dataCheck = false;
	
	public BattleUnitResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// ユニットデータ
		buresUd	= new UnitData();
		buresUd.setData(data["buresUd"]);
		
		// ユニットデータ
		buresOud	= new UnitData();
		buresOud.setData(data["buresOud"]);
		
		// 出撃分のバトル最大数
		buresBa		= (int)data["buresBa"] ;
		
		// BP回復数
		buresBp		= (int)data["buresBp"] ;
		
		// 回復残り時間(秒)
		buresBt		= (int)data["buresBt"] ;
		
		// 残りアニマルコイン
		buresBrc	= (int)data["buresBrc"] ;
		
		// 残り友情度
		buresBr		= (int)data["buresBr"] ;
		
		// ドロップアイテム
		buresRrl	= new ItemData();
		buresRrl.setData(data["buresRrl"]);
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
