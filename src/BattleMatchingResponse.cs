/*
 * Parses a matching reply into a ModelData array, user names, an integer flag and a string, then
 * the CommonResponse fields. GetDataCheck turns true only after every step has returned.
 */
using LitJson;




public class BattleMatchingResponse:CommonResponse{
	public ModelData[] bmresMd ;
	public string[] bmresUn ;
	public int bmresSf ;
	public string bmresBst ;
	private bool dataCheck = false;
	
	public BattleMatchingResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// ３モデルデータ
		if(data["bmresMd"] != null) {
			bmresMd	= new ModelData[data["bmresMd"].Count] ;
			for(int i =0 ; i < bmresMd.Length ; i++){
				bmresMd[i]	= new ModelData() ;
				bmresMd[i].setData(data["bmresMd"][i]);
			}
		}
		else{
			bmresMd		= null;
		}

		// バトルユーザー名
		bmresUn	= JsonDataConverter.ComvertStringArr(data["bmresUn"]) ;

		// バトルスタートフラグ
		bmresSf		= (int)data["bmresSf"] ;
		
		// BATTLE START用文字列
		bmresBst	= JsonDataConverter.ComvertString(data["bmresBst"]) ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
