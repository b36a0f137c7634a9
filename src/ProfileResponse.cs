/*
 * Parses the profile reply: title ID, name and text arrays, the good-sent flag and a nested
 * profile, then the common fields.
 */
using LitJson;

/// <summary>
/// プロフィール
/// </summary>
public class ProfileResponse : CommonResponse
{
	//称号ID
	public int[] presEi;
	//称号名
	public string[] presEn;
	//称号説明
	public string[] presEt;
	//グッド送信済みフラグ（0:未送信）
	public int presGsf;
	//プロフィール
	public UserAllProfileData presPd;

	private bool dataCheck = false;

	public ProfileResponse() {}

	public void setData(JsonData data)
	{
		dataCheck = false;
		if(data == null) {return;}

		presEi	= JsonDataConverter.ComvertIntArr(data["presEi"]);
		presEn	= JsonDataConverter.ComvertStringArr(data["presEn"]);
		presEt	= JsonDataConverter.ComvertStringArr(data["presEt"]);
		presGsf	= (int)data["presGsf"];
		// A new UserAllProfileData is made on each call, replacing any earlier one, and fills
		// itself from presPd.
		presPd	= new UserAllProfileData();
		presPd.setData(data["presPd"]);

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck()
	{
		return dataCheck;
	}
}
