/*
 * Parses a raid support reply into nine arrays, one long, five integer and three string, then the
 * CommonResponse fields.
 */
using LitJson;




public class EventRaidSupportResponse:CommonResponse{
	public long[] ersresRi ;
	public int[] ersresUi ;
	public string[] ersresUn ;
	public int[] ersresUs ;
	public string[] ersresSt ;
	public int[] ersresAn ;
	public string[] ersresRn ;
	public int[] ersresRhp ;
	public int[] ersresRmhp ;
	private bool dataCheck = false;
	
	public EventRaidSupportResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		// ersresRi uses ComvertLongArr, which parses each element's text, so values beyond the int
		// range read correctly. For [12, null] it yields {12, 0}.
		ersresRi		= JsonDataConverter.ComvertLongArr(data["ersresRi"]) ;
		ersresUi		= JsonDataConverter.ComvertIntArr(data["ersresUi"]) ;
		ersresUn		= JsonDataConverter.ComvertStringArr(data["ersresUn"]) ;
		ersresUs		= JsonDataConverter.ComvertIntArr(data["ersresUs"]) ;
		ersresSt		= JsonDataConverter.ComvertStringArr(data["ersresSt"]) ;
		ersresAn		= JsonDataConverter.ComvertIntArr(data["ersresAn"]) ;
		ersresRn		= JsonDataConverter.ComvertStringArr(data["ersresRn"]) ;
		ersresRhp		= JsonDataConverter.ComvertIntArr(data["ersresRhp"]) ;
		ersresRmhp		= JsonDataConverter.ComvertIntArr(data["ersresRmhp"]) ;

		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
