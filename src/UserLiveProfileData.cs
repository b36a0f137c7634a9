/*
 * Extends UserProfileData with a live profile: a nested IdolData when that value is non-null,
 * string and int arrays, integers and a string, then the base fields from the same object. setData
 * and GetDataCheck hide the base methods with new, so which version runs depends on the
 * reference's declared type.
 */
using LitJson;




/// <summary>
/// ライブ用ユーザープロフィールデータ（センターアイドル、ドレス、フレンド情報）
/// </summary>
public class UserLiveProfileData : UserProfileData{
	public IdolData ulpdCid ;
	public string[] ulpdDn ;
	public int[] ulpdDr ;
	public int ulpdFp ;
	public int updFl ;
	public string updLd ;
	public int updBrb ;
	private bool dataCheck = false;
	
	public UserLiveProfileData(){}
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		if(data["ulpdCid"] != null) {
			ulpdCid	= new IdolData() ;
			ulpdCid.setData(data["ulpdCid"]);
		}
		else{
			ulpdCid	= null;
		}
		ulpdDn	= JsonDataConverter.ComvertStringArr(data["ulpdDn"]) ;
		ulpdDr	= JsonDataConverter.ComvertIntArr(data["ulpdDr"]) ;
		ulpdFp	= (int)data["ulpdFp"] ;
		updFl	= (int)data["updFl"] ;
		updLd	= JsonDataConverter.ComvertString(data["updLd"]) ;
		updBrb	= (int)data["updBrb"] ;
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
