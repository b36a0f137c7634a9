/*
 * Parses an event reply on top of GameCommonResponse into several integers and strings, two
 * UnitData objects, a RaidData and a string array, then the base fields.
 */
using LitJson;




public class EventResponse:GameCommonResponse{
	public int eresEi ;
	public int eresEp ;
	public int eresEr ;
	public int eresEgi ;
	public string eresEgin ;
	public int eresEij ;
	public int eresEijs ;
	public int eresSf ;
	public string eresSt ;
	public string eresEt ;
	public UnitData eresUd ;
	public UnitData eresOud ;
	public RaidData eresRd ;
	public int eresSep ;
	public string[] eresSel ;
	private bool dataCheck = false;
	
	public EventResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		eresEi			= (int)data["eresEi"] ;
		eresEp			= (int)data["eresEp"] ;
		eresEr			= (int)data["eresEr"] ;
		eresEgi			= (int)data["eresEgi"] ;
		// String fields pass through ComvertString, so null nodes become empty strings, while each
		// integer field is a direct cast.
		eresEgin		= JsonDataConverter.ComvertString(data["eresEgin"]) ;
		eresEij			= (int)data["eresEij"] ;
		eresEijs		= (int)data["eresEijs"] ;
		eresSf			= (int)data["eresSf"] ;
		eresSt			= JsonDataConverter.ComvertString(data["eresSt"]) ;
		eresEt			= JsonDataConverter.ComvertString(data["eresEt"]) ;
		// The nested objects are always newly created, so eresUd, eresOud and eresRd are non-null
		// once this point is passed, whatever their JSON holds.
		eresUd			= new UnitData() ;
		eresUd.setData(data["eresUd"]);
		
		eresOud			= new UnitData() ;
		eresOud.setData(data["eresOud"]);
		
		eresRd			= new RaidData() ;
		eresRd.setData(data["eresRd"]);
		
		eresSep			= (int)data["eresSep"] ;
		eresSel			= JsonDataConverter.ComvertStringArr(data["eresSel"]) ;
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
