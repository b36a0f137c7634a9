/*
 * Extends DressData with two integers read before the base fields. Its new setData and
 * GetDataCheck hide the base ones and keep a separate flag.
 */
using LitJson;




public class DressGachaData : DressData{
	public int dgdGf ;
	public int dgdGp ;
	
	private bool dataCheck = false;
	
	public DressGachaData():base(){}
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		dgdGf	= (int)data["dgdGf"] ;
		dgdGp	= (int)data["dgdGp"] ;
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
