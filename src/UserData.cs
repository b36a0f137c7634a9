/*
 * Holds user counters read from a LitJson object, with one int array read through
 * JsonDataConverter and the rest cast to int. setData clears the validity flag first, so
 * GetDataCheck is false after null input or a cast that throws.
 */
using LitJson;




/// <summary>
/// ユーザーデータ（ジュエル、エナジー、コイン、メニューフラグなど）
/// </summary>
public class UserData{
	public int udCj ;
	public int udCjs ;
	public int udEp ;
	public int udEpm ;
	public int udBp ;
	public int udPm ;
	public int[] udMnf ;
	public int udRbf ;
	public int udEl ;
	public int udUl ;
	private bool dataCheck = false;
	
	public UserData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		udCj	= (int)data["udCj"] ;
		udCjs	= (int)data["udCjs"] ;
		udEp	= (int)data["udEp"] ;
		udEpm	= (int)data["udEpm"] ;
		udBp	= (int)data["udBp"] ;
		udPm	= (int)data["udPm"] ;
		udMnf	= JsonDataConverter.ComvertIntArr(data["udMnf"]) ;
		udRbf	= (int)data["udRbf"] ;
		udEl	= (int)data["udEl"] ;
		udUl	= (int)data["udUl"] ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
