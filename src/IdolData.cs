/*
 * Base of the idol data chain: reads the scalar idol fields by int cast and three int arrays
 * through JsonDataConverter from one JSON object.
 */
using LitJson;




/// <summary>
/// アイドルデータ
/// </summary>
public class IdolData{
	public int idIi ;
	public int idIs ;
	public int idIl ;
	public int idIr ;
	public int idIst ;
	public int idIsv ;
	public int idItap ;
	public int idItabp ;
	public int idItalp ;
	public int idItch ;
	public int idIch ;
	public int idIuf ;
	public int[] idIap ;
	public int[] idIabp ;
	public int[] idIalp ;
	private bool dataCheck = false;
	
	public IdolData(){}
	/// <summary>
	/// Not virtual: IdolDetailData and IdolAllData hide it with new and call it last through base,
	/// so it runs after they have read their own fields.
	/// </summary>
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		// A cast that fails throws out of setData, and dataCheck then stays false.
		idIi	= (int)data["idIi"] ;
		idIs	= (int)data["idIs"] ;
		idIl	= (int)data["idIl"] ;
		idIr	= (int)data["idIr"] ;
		idIst	= (int)data["idIst"] ;
		idIsv	= (int)data["idIsv"] ;
		idItap	= (int)data["idItap"] ;
		idItabp	= (int)data["idItabp"] ;
		idItalp	= (int)data["idItalp"] ;
		idItch	= (int)data["idItch"] ;
		idIch	= (int)data["idIch"] ;
		idIuf	= (int)data["idIuf"] ;
		idIap	= JsonDataConverter.ComvertIntArr(data["idIap"]) ;
		idIabp	= JsonDataConverter.ComvertIntArr(data["idIabp"]) ;
		idIalp	= JsonDataConverter.ComvertIntArr(data["idIalp"]) ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
