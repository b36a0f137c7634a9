/*
 * Posts "live.liveMethod" with type "live"; the Data instance lasts as long as the object, so
 * values set for one call are sent again by the next.
 */
using UnityEngine;
using LitJson;

public class liveMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "live";
        var requestUrl = @"live.liveMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
