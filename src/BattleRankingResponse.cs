/*
 * Parses a ranking reply into a UserProfileData list, two integer arrays and three integers, then
 * the CommonResponse fields.
 */
using LitJson;




public class BattleRankingResponse:CommonResponse{
	public UserProfileData[] brresRl ;
	public int[] brresRsl ;
	public int brresDr ;
	public int[] brresDrl ;
	public int brresMr ;
	public int brresBrc ;
	
	private bool dataCheck = false;
	
	public BattleRankingResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// ランキングリスト
		if(data["brresRl"] != null) {
			// Each JSON element gets its own UserProfileData. A missing list leaves brresRl null
			// rather than empty, so readers must check it.
			brresRl	= new UserProfileData[data["brresRl"].Count] ;
			for(int i =0 ; i < brresRl.Length ; i++){
				brresRl[i]	= new UserProfileData() ;
				brresRl[i].setData(data["brresRl"][i]);
			}
		}
		else{
			brresRl		= null;
		}
		
		brresRsl	= JsonDataConverter.ComvertIntArr(data["brresRsl"]) ;
		
		brresDr		= (int)data["brresDr"] ;
		
		brresDrl	= JsonDataConverter.ComvertIntArr(data["brresDrl"]) ;
		
		brresMr		= (int)data["brresMr"] ;

		brresBrc	= (int)data["brresBrc"] ;
		
		// Base fields are parsed last, so GetDataCheck here is true only after both levels have
		// succeeded.
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
