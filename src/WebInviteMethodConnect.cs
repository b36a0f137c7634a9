/*
 * Has the same request shape as the invite check but is sent to the invite target. Changes to
 * m_data take effect only on the next connect call.
 */
using LitJson;




public class webInviteMethodConnect: BaseConnect {
	
	public Data m_data	= new Data() ;

	public class Data
	{
		public string userId;
		public string inviteUserId;
	}
	
	public void connect (onComplete callback , bool loadingFlg){
		var commandPath = "web";
		var targetName = "web.webInviteMethod";
        var sendData = JsonMapper.ToJson(m_data);
        connect(targetName , commandPath , sendData , callback , loadingFlg);
	}
}
