/*
 * Parses a battle-enemy reply from a JsonData tree into one UserLiveProfileData from beresPd and
 * an array of them from beresEl, then reads the shared CommonResponse fields.
 */
using LitJson;




public class BattleEnemyResponse:CommonResponse{
	public UserLiveProfileData   beresPd ;
	public UserLiveProfileData[] beresEl ;
	private bool dataCheck = false;	
	
	public BattleEnemyResponse():base(){}

	public void setData(JsonData data){
		// The flag is reset first, so a null input or a throw partway through leaves GetDataCheck
		// returning false.
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// ライブデータ
		beresPd	= new UserLiveProfileData();
		beresPd.setData(data["beresPd"]);

		// ライブデータ
		if(data["beresEl"] != null) {
			beresEl	= new UserLiveProfileData[data["beresEl"].Count] ;
			for(int i =0 ; i < beresEl.Length ; i++){
				beresEl[i]	= new UserLiveProfileData() ;
				beresEl[i].setData(data["beresEl"][i]);
			}
		}
		else{
			beresEl	= null;
		}

		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
