/*
 * Fill m_data first, because connect serializes it with JsonMapper.ToJson at call time and sends
 * it under the web path to the gift check target.
 */
using LitJson;




public class webGiftCheckMethodConnect: BaseConnect {
	
	public Data m_data	= new Data() ;

	public class Data
	{
		public string userId;
		public string serialCode;
		public int    itemFlag;
	}
	
	public void connect (onComplete callback , bool loadingFlg){
		var commandPath = "web";
		var targetName = "web.webGiftCheckMethod";
        var sendData = JsonMapper.ToJson(m_data);
        connect(targetName , commandPath , sendData , callback , loadingFlg);
	}
}
