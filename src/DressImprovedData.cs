/*
 * Adds two integers and an integer array to DressData, read before the base fields. Its hiding
 * setData sets a separate flag only after base parsing returns.
 */
using LitJson;




public class DressImprovedData : DressData{
	public int diDbi ;
	public int[] diDui ;
	public int diDml ;
	
	private bool dataCheck = false;
	
	public DressImprovedData():base(){}
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		diDbi	= (int)data["diDbi"] ;
		diDui	= JsonDataConverter.ComvertIntArr(data["diDui"]) ;
		diDml	= (int)data["diDml"] ;
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
