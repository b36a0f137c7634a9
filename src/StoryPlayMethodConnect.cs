/*
 * Callers fill m_data first. connect then serializes its fields with JsonMapper.ToJson and passes
 * the JSON, the story path and the target name to the five-argument connect overload.
 */
using LitJson;




public class storyPlayMethodConnect: BaseConnect {
	
	public Data m_data	= new Data() ;

	public class Data
	{
		public int    creqUi;
		public string creqSi;
		public int    creqWi;
		public int    sreqSc;
		public int    sreqSi;
	}
	
	public void connect (onComplete callback , bool loadingFlg){
		var commandPath = "story";
		var targetName = "story.storyPlayMethod";
        var sendData = JsonMapper.ToJson(m_data);
        connect(targetName , commandPath , sendData , callback , loadingFlg);
	}
}
