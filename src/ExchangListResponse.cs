/*
 * Parses an exchange list reply on top of GameCommonResponse into two integer arrays and an
 * ExchangListData array, each entry parsing its own nested arrays, then the base fields.
 */
using LitJson;




public class ExchangListResponse:GameCommonResponse{
	public int[] elresEi ;
	public int[] elresEe ;
	public ExchangListData[] elresEl ;
	
	private bool dataCheck = false;
	
	public ExchangListResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		elresEi	= JsonDataConverter.ComvertIntArr(data["elresEi"]) ;
		elresEe	= JsonDataConverter.ComvertIntArr(data["elresEe"]) ;
		if(data["elresEl"] != null) {
			// Elements are built in JSON order. A missing elresEl leaves the field null.
			elresEl	= new ExchangListData[data["elresEl"].Count] ;
			for(int i =0 ; i < elresEl.Length ; i++){
				elresEl[i]	= new ExchangListData() ;
				elresEl[i].setData(data["elresEl"][i]);
			}
		}
		else{
			elresEl		= null;
		}
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}
