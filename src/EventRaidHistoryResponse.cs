/*
 * Parses a raid history reply into three string arrays and one integer array, then the
 * CommonResponse fields.
 */
using LitJson;




public class EventRaidHistoryResponse:CommonResponse{
	public string[] erhresRn ;
	public int[] erhresRs ;
	public string[] erhresRt ;
	public string[] erhresSl ;
	private bool dataCheck = false;
	
	public EventRaidHistoryResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		// A null key gives a null array, and null elements become empty strings or zero.
		erhresRn		= JsonDataConverter.ComvertStringArr(data["erhresRn"]) ;
		erhresRs		= JsonDataConverter.ComvertIntArr(data["erhresRs"]) ;
		erhresRt		= JsonDataConverter.ComvertStringArr(data["erhresRt"]) ;
		erhresSl		= JsonDataConverter.ComvertStringArr(data["erhresSl"]) ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
