/*
 * Parses a login-style reply into session id, user id, world id, name, tutorial state and device
 * uuid, then reads the common fields.
 */
using LitJson;




/// <summary>
/// ログイン通信の返り値（セッションID、ユーザーID、ワールドID、ユーザー名、チュートリアル状態、端末uuid）
/// 作成（make.makeMethod）・再ログイン・引き継ぎの返り値も同じ形
/// </summary>
public class LoginResponse:CommonResponse{
	public string lresSi ;
	public int lresUi ;
	public int lresWi ;
	public string lresUn ;
	public int lresTs ;
	public string lresSui ;
	
	private bool dataCheck = false;
	
	public LoginResponse():base(){}

	/// <summary>
	/// The new keyword hides CommonResponse's setData, so a call through a CommonResponse reference
	/// runs the base version and skips these fields.
	/// </summary>
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		lresSi	= JsonDataConverter.ComvertString(data["lresSi"]) ;
		lresUi	= (int)data["lresUi"] ;
		lresWi	= (int)data["lresWi"] ;
		lresUn	= JsonDataConverter.ComvertString(data["lresUn"]) ;
		lresTs	= (int)data["lresTs"] ;
		lresSui	= JsonDataConverter.ComvertString(data["lresSui"]) ;
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
