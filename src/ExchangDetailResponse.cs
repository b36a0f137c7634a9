/*
 * Parses an exchange detail reply on top of GameCommonResponse into one ItemData, one DressData
 * and an ItemData list, then the base fields.
 */
using LitJson;




public class ExchangDetailResponse:GameCommonResponse{
	public ItemData edresGi ;
	public DressData edresDs ;
	public ItemData[] iedresUil ;
	
	private bool dataCheck = false;
	
	public ExchangDetailResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		// The single ItemData and DressData are always created, so they are non-null after parsing
		// even when their keys are null.
		edresGi		= new ItemData() ;
		edresGi.setData(data["edresGi"]);
		edresDs		= new DressData() ;
		edresDs.setData(data["edresDs"]);
		if(data["iedresUil"] != null) {
			iedresUil	= new ItemData[data["iedresUil"].Count] ;
			for(int i =0 ; i < iedresUil.Length ; i++){
				iedresUil[i]	= new ItemData() ;
				iedresUil[i].setData(data["iedresUil"][i]);
			}
		}
		else{
			iedresUil		= null;
		}
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
