/*
 * Holds one coordinate record: a DressData array from idDd, five integer arrays, a string array,
 * then one integer and two strings.
 */
using LitJson;




public class CoordinateData{
	public DressData[] idDd ;
	public int[] cdDsi ;
	public int[] cdDsl ;
	public string[] cdDst ;
	public int[] cdDsp ;
	public int[] cdDses ;
	public int[] cdDsev ;
	public int ddDci ;
	public string ddDcn ;
	public string ddDcd ;
	private bool dataCheck = false;
	
	public CoordinateData(){}
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		if(data["idDd"] != null) {
			// Each DressData parses its own element. A missing idDd gives null rather than an
			// empty array.
			idDd	= new DressData[data["idDd"].Count] ;
			for(int i =0 ; i < idDd.Length ; i++){
				idDd[i]	= new DressData() ;
				idDd[i].setData(data["idDd"][i]);
			}
		}
		else{
			idDd		= null;
		}
		
		cdDsi	= JsonDataConverter.ComvertIntArr(data["cdDsi"]) ;
		cdDsl	= JsonDataConverter.ComvertIntArr(data["cdDsl"]) ;
		cdDst	= JsonDataConverter.ComvertStringArr(data["cdDst"]) ;
		cdDsp	= JsonDataConverter.ComvertIntArr(data["cdDsp"]) ;
		cdDses	= JsonDataConverter.ComvertIntArr(data["cdDses"]) ;
		cdDsev	= JsonDataConverter.ComvertIntArr(data["cdDsev"]) ;
		ddDci	= (int)data["ddDci"] ;
		// String fields go through ComvertString, so a null node becomes an empty string instead
		// of failing a cast.
		ddDcn	= JsonDataConverter.ComvertString(data["ddDcn"]) ;
		ddDcd	= JsonDataConverter.ComvertString(data["ddDcd"]) ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
