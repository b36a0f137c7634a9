/*
 * Has no fields of its own; setData only passes non-null data to the base class and then marks the
 * check flag.
 */
using LitJson;




/// <summary>
/// プロフィールアイテム使用通信の返り値
/// </summary>
public class ProfileItemUseResponse:CommonResponse{
	private bool dataCheck = false;
	
	public ProfileItemUseResponse():base(){}

	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
