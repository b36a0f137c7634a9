/*
 * Reads the shared state, key and cresSt strings by direct cast. Derived setData methods call this
 * last, but each subclass keeps its own separate dataCheck flag.
 */
using LitJson;




public class CommonResponse{
	public string state;
	public string key;
	public string cresSt;
	private bool dataCheck = false;
	
	public CommonResponse(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		state		= (string)data["state"] ;
		key			= (string)data["key"] ;
		cresSt		= (string)data["cresSt"] ;
		
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
