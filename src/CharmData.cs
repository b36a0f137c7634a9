/*
 * Holds one charm record read from a JsonData object: two integer arrays, one string and eleven
 * integers.
 */
using LitJson;




public class CharmData{
	public int[] cdCn ;
	public string cdCsn ;
	public int cdCi ;
	public int cdCt ;
	public int cdCbp ;
	public int cdCv ;
	public int cdCb ;
	public int cdCa ;
	public int cdCr ;
	public int cdCc ;
	public int cdCf ;
	public int cdCp ;
	public int cdEt ;
	public int[] cdNd ;
	private bool dataCheck = false;
	
	public CharmData(){}
	public void setData(JsonData data){
		// There is no base to call here, so the flag turns true right after the last field. A null
		// input or a failing cast leaves it false.
		dataCheck	= false;
		if(data == null) {return;}
		
		cdCn	= JsonDataConverter.ComvertIntArr(data["cdCn"]) ;
		cdCsn	= JsonDataConverter.ComvertString(data["cdCsn"]) ;
		cdCi	= (int)data["cdCi"] ;
		cdCt	= (int)data["cdCt"] ;
		cdCbp	= (int)data["cdCbp"] ;
		cdCv	= (int)data["cdCv"] ;
		cdCb	= (int)data["cdCb"] ;
		cdCa	= (int)data["cdCa"] ;
		cdCr	= (int)data["cdCr"] ;
		cdCc	= (int)data["cdCc"] ;
		cdCf	= (int)data["cdCf"] ;
		cdCp	= (int)data["cdCp"] ;
		cdEt	= (int)data["cdEt"] ;
		cdNd	= JsonDataConverter.ComvertIntArr(data["cdNd"]) ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
