/*
 * Requests "mission.missionMethod" of type "mission", sending m_data's three shared fields as JSON
 * through the inherited five-argument connect together with the caller's callback.
 */
using UnityEngine;
using LitJson;

public class missionMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "mission";
        var requestUrl = @"mission.missionMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
