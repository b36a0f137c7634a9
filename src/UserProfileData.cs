/*
 * Base profile read from a LitJson object by setData, which the live and full profile classes call
 * after reading their own fields. Unlike those classes, it always creates updId and passes it the
 * value under "updId", even when that value is null.
 */
using LitJson;




/// <summary>
/// ユーザープロフィールデータ
/// </summary>
public class UserProfileData{
	public int updUi ;
	public string updUn ;
	public string updUm ;
	public int updUl ;
	public int updUr ;
	public int updBr ;
	public IdolData updId ;
	public int updEi ;
	public int updFus ;
	private bool dataCheck = false;
	
	public UserProfileData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		updUi	= (int)data["updUi"] ;
		updUn	= JsonDataConverter.ComvertString(data["updUn"]) ;
		updUm	= JsonDataConverter.ComvertString(data["updUm"]) ;
		updUl	= (int)data["updUl"] ;
		updUr	= (int)data["updUr"] ;
		updBr	= (int)data["updBr"] ;
		updId	= new IdolData() ;
		updId.setData(data["updId"]);
		updEi	= (int)data["updEi"] ;
		updFus	= (int)data["updFus"] ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
