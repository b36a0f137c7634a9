/*
 * Extends IdolDetailData with the model, level, rank and skill fields, all read from the same JSON
 * object. setData fills its own fields first, then chains to IdolDetailData, which in turn chains
 * to IdolData.
 */
using LitJson;




/// <summary>
/// アイドルの全データ（詳細データ＋モデル、レベル経験値、ランク、スキル）
/// </summary>
public class IdolAllData : IdolDetailData{
	public ModelData idMd ;
	public int[] iadIle ;
	public int[] iadIrsn ;
	public string iadIsn ;
	public string iadIst ;
	public int iadIsl ;
	// プロフィール文言（アイドルプロフィール通信で設定される）
	public string[] ipdresPt ;
	private bool dataCheck = false;
	
	public IdolAllData(){}
	/// <summary>
	/// Each class in the chain has its own private dataCheck, so GetDataCheck here reports only
	/// whether this level finished after the whole base chain returned.
	/// </summary>
	public new void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		if(data["idMd"] != null) {
			idMd	= new ModelData() ;
			idMd.setData(data["idMd"]);
		}
		else{
			idMd	= null;
		}
		iadIle	= JsonDataConverter.ComvertIntArr(data["iadIle"]) ;
		iadIrsn	= JsonDataConverter.ComvertIntArr(data["iadIrsn"]) ;
		iadIsn	= JsonDataConverter.ComvertString(data["iadIsn"]) ;
		iadIst	= JsonDataConverter.ComvertString(data["iadIst"]) ;
		iadIsl	= (int)data["iadIsl"] ;
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
