/*
 * Parses the account-transfer reply: the transfer code and password strings, then the common
 * fields. Null input returns early with GetDataCheck false.
 */
using LitJson;

/// <summary>
/// 引き継ぎ情報（引き継ぎコードとパスワード）の返信
/// </summary>
public class LoginInheritingResponse:CommonResponse{
	public string liresUc;		// 引き継ぎコード
	public string liresUp;		// パスワード

	private bool dataCheck = false;

	public LoginInheritingResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}

		liresUc	= JsonDataConverter.ComvertString(data["liresUc"]);
		liresUp	= JsonDataConverter.ComvertString(data["liresUp"]);

		base.setData(data);
		dataCheck = true;
	}

	public bool GetDataCheck(){
		return dataCheck;
	}
}
