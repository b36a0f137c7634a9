/*
 * Holds one item record read from a JSON object. setData casts each of the ten keys directly, so a
 * missing or non-integer key throws and GetDataCheck stays false. Null input returns early, also
 * leaving it false.
 */
using LitJson;




/// <summary>
/// アイテムデータ
/// </summary>
public class ItemData{
	public int idIi ;
	public int idIt ;
	public string idIn ;
	public string idId ;
	public int idInu ;
	public int idIgu ;
	public int idIgf ;
	public int idImnu ;
	public int idIu ;
	public int idDp ;
	private bool dataCheck = false;
	
	public ItemData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		idIi	= (int)data["idIi"] ;
		idIt	= (int)data["idIt"] ;
		idIn	= JsonDataConverter.ComvertString(data["idIn"]) ;
		idId	= JsonDataConverter.ComvertString(data["idId"]) ;
		idInu	= (int)data["idInu"] ;
		idIgu	= (int)data["idIgu"] ;
		idIgf	= (int)data["idIgf"] ;
		idImnu	= (int)data["idImnu"] ;
		idIu	= (int)data["idIu"] ;
		idDp	= (int)data["idDp"] ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
