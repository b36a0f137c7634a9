/*
 * Holds a unit's data filled from a LitJson object by setData: the idols as IdolAllData, string
 * and int arrays through JsonDataConverter, and two integers. GetDataCheck is true only after a
 * setData call with non-null data has run to the end.
 */
using LitJson;




/// <summary>
/// ユニットデータ（ユニットのアイドル、ユニット名、合計アピール値）
/// </summary>
public class UnitData{
	public IdolAllData[] udId ;
	public string[] udUn ;
	public int[] udUt ;
	public int udItap ;
	public int udItcb ;
	private bool dataCheck = false;
	
	public UnitData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		if(data["udId"] != null) {
			// A present key creates one IdolAllData per element; a null value leaves udId null.
			udId	= new IdolAllData[data["udId"].Count] ;
			for(int i =0 ; i < udId.Length ; i++){
				udId[i]	= new IdolAllData() ;
				udId[i].setData(data["udId"][i]);
			}
		}
		else{
			udId		= null;
		}
		udUn	= JsonDataConverter.ComvertStringArr(data["udUn"]) ;
		udUt	= JsonDataConverter.ComvertIntArr(data["udUt"]) ;
		udItap	= (int)data["udItap"] ;
		udItcb	= (int)data["udItcb"] ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
