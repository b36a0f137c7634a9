/*
 * Parses the guest-candidate reply into one UserLiveProfileData per element of lfresFl, then reads
 * the common fields. A null argument returns early and leaves GetDataCheck false.
 */
using LitJson;

/// <summary>
/// ライブのゲスト候補の返信
/// </summary>
public class LiveFriendResponse:CommonResponse{
	public UserLiveProfileData[]	lfresFl;		// ゲスト候補

	private bool dataCheck = false;

	public LiveFriendResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}

		lfresFl	= new UserLiveProfileData[data["lfresFl"].Count];
		for(int i = 0; i < lfresFl.Length; i++){
			lfresFl[i]	= new UserLiveProfileData();
			lfresFl[i].setData(data["lfresFl"][i]);
		}

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
