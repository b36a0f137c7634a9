/*
 * Reads a shop reply into parallel arrays and an item list, then reads the common fields, and
 * marks it valid once every step has run.
 */
using LitJson;




/// <summary>
/// ショップ通信の返り値（課金メニュー、回復価格、アイテム）
/// </summary>
public class ShopResponse:GameCommonResponse{
	public int[] sresCi ;
	public string[] sresCn ;
	public int[] sresCm ;
	public int[] sresSc ;
	public int[] sresBm ;
	public int[] sresDh ;
	public ItemData[] sresId ;
	
	private bool dataCheck = false;
	
	public ShopResponse():base(){}

	public new void setData(JsonData data){
		// Cleared first, so a null reply, or one whose parsing throws partway, reads as not valid.
		dataCheck	= false;
		if(data == null) {return;}
		
		// 課金メニュー（ID、名称、金額、ジュエル数）
		sresCi	= JsonDataConverter.ComvertIntArr(data["sresCi"]) ;
		sresCn	= JsonDataConverter.ComvertStringArr(data["sresCn"]) ;
		sresCm	= JsonDataConverter.ComvertIntArr(data["sresCm"]) ;
		sresSc	= JsonDataConverter.ComvertIntArr(data["sresSc"]) ;
		// 回復に使うジュエル数
		sresBm	= JsonDataConverter.ComvertIntArr(data["sresBm"]) ;
		sresDh	= JsonDataConverter.ComvertIntArr(data["sresDh"]) ;
		
		// アイテム
		if(data["sresId"] != null) {
			sresId	= new ItemData[data["sresId"].Count] ;
			for(int i =0 ; i < sresId.Length ; i++){
				sresId[i]	= new ItemData() ;
				sresId[i].setData(data["sresId"][i]);
			}
		}
		else{
			// A null sresId entry leaves the item list null rather than empty.
			sresId	= null;
		}
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
