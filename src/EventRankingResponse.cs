/*
 * Parses an event ranking reply into a UserProfileData list, one integer array and five integers,
 * then the CommonResponse fields.
 */
using LitJson;




public class EventRankingResponse:CommonResponse{
	public UserProfileData[] erresRl ;
	public int erresEsf ;
	public int[] erresRsl ;
	public int erresDr ;
	public int erresDrl ;
	public int erresEp ;
	public int erresEr ;
	private bool dataCheck = false;
	
	public EventRankingResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// A missing erresRl leaves the list null. Otherwise each element gets a new
		// UserProfileData in JSON order.
		if(data["erresRl"] != null) {
			erresRl	= new UserProfileData[data["erresRl"].Count] ;
			for(int i =0 ; i < erresRl.Length ; i++){
				erresRl[i]	= new UserProfileData() ;
				erresRl[i].setData(data["erresRl"][i]);
			}
		}
		else{
			erresRl		= null;
		}
		erresEsf		= (int)data["erresEsf"] ;
		erresRsl		= JsonDataConverter.ComvertIntArr(data["erresRsl"]) ;
		erresDr			= (int)data["erresDr"] ;
		// erresDrl is read as a single integer here, not converted as an array.
		erresDrl		= (int)data["erresDrl"] ;
		erresEp			= (int)data["erresEp"] ;
		erresEr			= (int)data["erresEr"] ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
