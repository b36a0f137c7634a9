/*
 * Parses a battle-start reply into UnitData and CharmData arrays plus three integers, then the
 * CommonResponse fields.
 */
using LitJson;




public class BattleStartResponse:CommonResponse{
	public UnitData[] bsresUd ;
	public int bsresBa ;
	public int bsresSi ;
	public CharmData[] bsresCd ;
	public int bsresRs ;
	
	private bool dataCheck = false;
	
	
	public BattleStartResponse():base(){}

	public void setData(JsonData data){
		dataCheck	= false;
		if(data == null) {return;}
		
		
		// ユニットデータ
		if(data["bsresUd"] != null) {
			// One UnitData is built per JSON element, in order. A null bsresUd leaves the field
			// null, not an empty array.
			bsresUd	= new UnitData[data["bsresUd"].Count] ;
			for(int i =0 ; i < bsresUd.Length ; i++){
				bsresUd[i]	= new UnitData() ;
				bsresUd[i].setData(data["bsresUd"][i]);
			}
		}
		else{
			bsresUd		= null;
		}
		
		// 出撃分のバトル最大数
		bsresBa		= (int)data["bsresBa"] ;
		
		// 現在のソケット数(デコレーションしている総数)
		bsresSi		= (int)data["bsresSi"] ;
		
		// チャーム
		if(data["bsresCd"] != null) {
			// Charm parsing follows the same pattern. CharmData.setData sets its own flag, which
			// nothing here reads.
			bsresCd	= new CharmData[data["bsresCd"].Count] ;
			for(int i =0 ; i < bsresCd.Length ; i++){
				bsresCd[i]	= new CharmData() ;
				bsresCd[i].setData(data["bsresCd"][i]);
			}
		}
		else{
			bsresCd		= null;
		}
		
		// チャーム発動状況
		bsresRs		= (int)data["bsresRs"] ;
		
		base.setData(data);
		dataCheck = true;
	}
	
	public bool GetDataCheck(){
		return dataCheck;
	}	
}	
