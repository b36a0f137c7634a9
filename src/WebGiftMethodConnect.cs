/*
 * Has the same shape as the gift check request but is aimed at the gift target. m_data's field
 * names become the JSON keys sent.
 */
using LitJson;




public class webGiftMethodConnect: BaseConnect {
	
	public Data m_data	= new Data() ;

	public class Data
	{
		public string userId;
		public string serialCode;
		public int    itemFlag;
	}
	
	public void connect (onComplete callback , bool loadingFlg){
		var commandPath = "web";
		var targetName = "web.webGiftMethod";
        var sendData = JsonMapper.ToJson(m_data);
        connect(targetName , commandPath , sendData , callback , loadingFlg);
	}
}
