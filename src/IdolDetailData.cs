/*
 * Adds the coordinate iddCd to IdolData, reading it as CoordinateData when the value is non-null
 * and null otherwise, then chaining to IdolData.setData.
 */
using LitJson;




/// <summary>
/// アイドル詳細データ（アイドルデータ＋コーディネート）
/// </summary>
public class IdolDetailData : IdolData{
	public CoordinateData iddCd ;
	private bool dataCheck = false;
	
	public IdolDetailData(){}
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		if(data["iddCd"] != null) {
			iddCd	= new CoordinateData() ;
			iddCd.setData(data["iddCd"]);
		}
		else{
			iddCd	= null;
		}
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
