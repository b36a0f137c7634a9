/*
 * Reads one string, bmresMwt, and then the CommonResponse fields. A null bmresMwt becomes an empty
 * string.
 */
using LitJson;




public class BattleResponse:CommonResponse{
	public string bmresMwt ;
	private bool dataCheck = false;
	
	public BattleResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// メンテナンス接続終了時間
		bmresMwt	= JsonDataConverter.ComvertString(data["bmresMwt"]) ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
