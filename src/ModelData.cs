/*
 * Holds one 3D model record parsed from a LitJson object; GetDataCheck reports whether the last
 * setData call read every field.
 */
using LitJson;




/// <summary>
/// 3Dモデルデータ（性格、アイドルID、絆レベル、衣装）
/// </summary>
public class ModelData{
	public int mdPi ;
	public int mdIi ;
	public int mdLl ;
	public int[] mdDi ;
	public int[] mdDst ;
	public int[] mdIst ;
	private bool dataCheck = false;
	
	public ModelData(){}
	public void setData(JsonData data){
		// Cleared first, so null input or a read that throws leaves it false.
		dataCheck	= false;
		if(data == null) {return;}
		
		mdPi	= (int)data["mdPi"] ;
		mdIi	= (int)data["mdIi"] ;
		mdLl	= (int)data["mdLl"] ;
		mdDi	= JsonDataConverter.ComvertIntArr(data["mdDi"]) ;
		mdDst	= JsonDataConverter.ComvertIntArr(data["mdDst"]) ;
		mdIst	= JsonDataConverter.ComvertIntArr(data["mdIst"]) ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
