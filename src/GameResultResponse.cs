/*
 * Holds the parsed game result reply. setData resets the parsed flag and fills each nested object
 * or array when its key is present, setting it to null otherwise. It then converts the reward
 * grids and flat lists, casts the plain numbers and strings, and passes the same data to the base
 * class. Only after all of this does GetDataCheck return true. IdolResultData parses one entry of
 * grresIrd in the same way.
 */
using LitJson;




/// <summary>
/// ゲームリザルト通信の返り値
/// </summary>
public class GameResultResponse:GameCommonResponse{
	public UnitData grresUd ;
	public RivalData grresRd ;
	public SpliveData grresSd ;
	public IdolResultData[] grresIrd ;
	public int[,] grresRp ;
	public int[,] grresRcf ;
	public ItemData[,] grresRrl ;
	public int[] grresHp ;
	public ItemData[] grresErrl ;
	public int[] grresSlue ;
	public int[] grresSluf ;
	public int grresSf ;
	public int grresCf ;
	public int grresCr ;
	public int grresMi ;
	public int grresMd ;
	public string grresMn ;
	public string grresFet ;
	public int grresFs ;
	public int grresHs ;
	public int grresHc ;
	public int grresEgi ;
	public int grresEi ;
	public string grresEin ;
	public int grresEsf ;
	public int grresRscf ;
	public int grresRbd ;
	
	/// <summary>
	/// This flag is true only after a setData call has run to its end.
	/// </summary>
	private bool dataCheck = false;
	
	/// <summary>
	/// アイドル別のリザルト（絆レベルアップ）
	/// </summary>
	public class IdolResultData{
		public int[] irdIlf ;
		public int irdIlp ;
		public int irdSf ;
		
		public void setData(JsonData data){
			if(data == null) {return;}
			irdIlf	= JsonDataConverter.ComvertIntArr(data["irdIlf"]) ;
			irdIlp	= (int)data["irdIlp"] ;
			irdSf	= (int)data["irdSf"] ;
		}
	}
	
	public GameResultResponse():base(){}

	public new void setData(JsonData data){
		// The flag is cleared first, so a reused instance reports false during parsing. It stays
		// false when data is null or when a read throws before the end.
		dataCheck	= false;
		if(data == null) {return;}
		
		// ユニットデータ
		if(data["grresUd"] != null) {
			grresUd	= new UnitData() ;
			grresUd.setData(data["grresUd"]);
		}
		else{
			grresUd	= null;
		}
		
		// ライバルデータ
		if(data["grresRd"] != null) {
			grresRd	= new RivalData() ;
			grresRd.setData(data["grresRd"]);
		}
		else{
			grresRd	= null;
		}
		
		// スペシャルライブデータ
		if(data["grresSd"] != null) {
			grresSd	= new SpliveData() ;
			grresSd.setData(data["grresSd"]);
		}
		else{
			grresSd	= null;
		}
		
		// アイドル別リザルト
		if(data["grresIrd"] != null) {
			grresIrd	= new IdolResultData[data["grresIrd"].Count] ;
			for(int i =0 ; i < grresIrd.Length ; i++){
				grresIrd[i]	= new IdolResultData() ;
				grresIrd[i].setData(data["grresIrd"][i]);
			}
		}
		else{
			grresIrd	= null;
		}
		
		// 報酬
		grresRp		= JsonDataConverter.ComvertIntArrDouble(data["grresRp"]) ;
		grresRcf	= JsonDataConverter.ComvertIntArrDouble(data["grresRcf"]) ;
		if(data["grresRrl"] != null) {
			// The second size is taken from row 0; for example, 3 rows whose first row has 2 items
			// give a 3 by 2 array.
			grresRrl	= new ItemData[data["grresRrl"].Count, data["grresRrl"][0].Count] ;
			for(int i =0 ; i < data["grresRrl"].Count ; i++){
				for(int j =0 ; j < data["grresRrl"][i].Count ; j++){
					grresRrl[i,j]	= new ItemData() ;
					grresRrl[i,j].setData(data["grresRrl"][i][j]);
				}
			}
		}
		else{
			grresRrl	= null;
		}
		grresHp		= JsonDataConverter.ComvertIntArr(data["grresHp"]) ;
		
		// イベント報酬
		if(data["grresErrl"] != null) {
			grresErrl	= new ItemData[data["grresErrl"].Count] ;
			for(int i =0 ; i < grresErrl.Length ; i++){
				grresErrl[i]	= new ItemData() ;
				grresErrl[i].setData(data["grresErrl"][i]);
			}
		}
		else{
			grresErrl	= null;
		}
		
		grresSlue	= JsonDataConverter.ComvertIntArr(data["grresSlue"]) ;
		grresSluf	= JsonDataConverter.ComvertIntArr(data["grresSluf"]) ;
		// These keys are read by a direct cast, so each must hold an int in the reply; the
		// converter calls handle the arrays and strings.
		grresSf		= (int)data["grresSf"] ;
		grresCf		= (int)data["grresCf"] ;
		grresCr		= (int)data["grresCr"] ;
		grresMi		= (int)data["grresMi"] ;
		grresMd		= (int)data["grresMd"] ;
		grresMn		= JsonDataConverter.ComvertString(data["grresMn"]) ;
		grresFet	= JsonDataConverter.ComvertString(data["grresFet"]) ;
		grresFs		= (int)data["grresFs"] ;
		grresHs		= (int)data["grresHs"] ;
		grresHc		= (int)data["grresHc"] ;
		grresEgi	= (int)data["grresEgi"] ;
		grresEi		= (int)data["grresEi"] ;
		grresEin	= JsonDataConverter.ComvertString(data["grresEin"]) ;
		grresEsf	= (int)data["grresEsf"] ;
		grresRscf	= (int)data["grresRscf"] ;
		grresRbd	= (int)data["grresRbd"] ;
		
		//継承元
		base.setData(data);
		dataCheck = true;
	}
	
	public new bool GetDataCheck(){
		return dataCheck;
	}	
}	
