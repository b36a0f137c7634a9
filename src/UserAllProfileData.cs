/*
 * Extends UserProfileData with a player's full profile read from one LitJson object: a nested
 * UnitData, a string, int arrays and integers, and then the base fields from the same object.
 * setData and GetDataCheck hide the base methods with new. Calls made through a UserProfileData
 * reference therefore run the base versions and check the base flag only.
 */
using LitJson;




/// <summary>
/// ユーザーの全プロフィールデータ（ユニット、フレンドコード、プレイ記録、ルーム）
/// </summary>
public class UserAllProfileData : UserProfileData{
	public int uapdBli ;
	public UnitData uapdUd ;
	public string uapdFc ;
	public int[] uadCf ;
	public int[] uadFcf ;
	public int uapdHs ;
	public int uapdThs ;
	public int[] uapdRm ;
	public int updBrb ;
	public int updEr ;
	private bool dataCheck = false;
	
	public UserAllProfileData(){}
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		uapdBli	= (int)data["uapdBli"] ;
		if(data["uapdUd"] != null) {
			uapdUd	= new UnitData() ;
			uapdUd.setData(data["uapdUd"]);
		}
		else{
			uapdUd	= null;
		}
		uapdFc	= JsonDataConverter.ComvertString(data["uapdFc"]) ;
		uadCf	= JsonDataConverter.ComvertIntArr(data["uadCf"]) ;
		uadFcf	= JsonDataConverter.ComvertIntArr(data["uadFcf"]) ;
		uapdHs	= (int)data["uapdHs"] ;
		uapdThs	= (int)data["uapdThs"] ;
		uapdRm	= JsonDataConverter.ComvertIntArr(data["uapdRm"]) ;
		updBrb	= (int)data["updBrb"] ;
		updEr	= (int)data["updEr"] ;
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
