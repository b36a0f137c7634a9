/*
 * Holds one dress record read field by field from a JsonData object. DressGachaData and
 * DressImprovedData extend it and call this setData after reading their own keys.
 */
using LitJson;




public class DressData{
	public int ddRe ;
	public int ddDi ;
	public int ddIi ;
	public int ddPt ;
	public int ddPst ;
	public int ddDa ;
	public int ddDb ;
	public string ddDsn ;
	public string ddDn ;
	public string ddDd ;
	public int ddDst ;
	public int ddSv ;
	public int ddDl ;
	public int[] ddDle ;
	public int ddDap ;
	public int ddDch ;
	public int ddDsr ;
	public int ddDfr ;
	public int ddDss ;
	public int ddDtf ;
	public int ddDs ;
	public int ddDsf ;
	public int[] ddIup ;
	public int ddIgp;
	
	private bool dataCheck = false;
	
	public DressData(){}
	/// <summary>
	/// setData is not virtual, so through a DressData reference only these fields are read, and
	/// GetDataCheck reports this class's own flag.
	/// </summary>
	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		ddRe	= (int)data["ddRe"] ;
		ddDi	= (int)data["ddDi"] ;
		ddIi	= (int)data["ddIi"] ;
		ddPt	= (int)data["ddPt"] ;
		ddPst	= (int)data["ddPst"] ;
		ddDa	= (int)data["ddDa"] ;
		ddDb	= (int)data["ddDb"] ;
		// Strings use ComvertString, which maps null to an empty string, while integers are cast
		// directly from the node.
		ddDsn	= JsonDataConverter.ComvertString(data["ddDsn"]) ;
		ddDn	= JsonDataConverter.ComvertString(data["ddDn"]) ;
		ddDd	= JsonDataConverter.ComvertString(data["ddDd"]) ;
		ddDst	= (int)data["ddDst"] ;
		ddSv	= (int)data["ddSv"] ;
		ddDl	= (int)data["ddDl"] ;
		ddDle	= JsonDataConverter.ComvertIntArr(data["ddDle"]) ;
		ddDap	= (int)data["ddDap"] ;
		ddDch	= (int)data["ddDch"] ;
		ddDsr	= (int)data["ddDsr"] ;
		ddDfr	= (int)data["ddDfr"] ;
		ddDss	= (int)data["ddDss"] ;
		ddDtf	= (int)data["ddDtf"] ;
		ddDs	= (int)data["ddDs"] ;
		ddDsf	= (int)data["ddDsf"] ;
		ddIup	= JsonDataConverter.ComvertIntArr(data["ddIup"]) ;
		ddIgp	= (int)data["ddIgp"] ;
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
