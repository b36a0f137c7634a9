/*
 * When connect is called, it serializes m_data's user id and invite user id with JsonMapper.ToJson
 * and sends them under the web path to the invite check target.
 */
using LitJson;




public class webInviteCheckMethodConnect: BaseConnect {
	
	public Data m_data	= new Data() ;

	public class Data
	{
		public string userId;
		public string inviteUserId;
	}
	
	public void connect (onComplete callback , bool loadingFlg){
		var commandPath = "web";
		var targetName = "web.webInviteCheckMethod";
        var sendData = JsonMapper.ToJson(m_data);
        connect(targetName , commandPath , sendData , callback , loadingFlg);
	}
}
