/*
 * Holds one exchange list entry: three integer arrays and an ItemData array read from a JsonData
 * object. It has no base class and its own completion flag.
 */
using LitJson;




public class ExchangListData{
	public int[] eldEsi ;
	public int[] eldIi ;
	public ItemData[] eldGi ;
	public int[] eldIf ;
	
	private bool dataCheck = false;
	
	public ExchangListData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		eldEsi	= JsonDataConverter.ComvertIntArr(data["eldEsi"]) ;
		eldIi	= JsonDataConverter.ComvertIntArr(data["eldIi"]) ;
		// A missing eldGi leaves null, and each present element becomes a separate ItemData.
		if(data["eldGi"] != null) {
			eldGi	= new ItemData[data["eldGi"].Count] ;
			for(int i =0 ; i < eldGi.Length ; i++){
				eldGi[i]	= new ItemData() ;
				eldGi[i].setData(data["eldGi"][i]);
			}
		}
		else{
			eldGi		= null;
		}
		eldIf	= JsonDataConverter.ComvertIntArr(data["eldIf"]) ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
