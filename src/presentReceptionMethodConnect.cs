/*
 * Posts "present.presentReceptionMethod" with type "present"; presPi is a long rather than an int
 * and is serialized with the shared fields when connect runs.
 */
using UnityEngine;
using LitJson;

public class presentReceptionMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public long presPi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "present";
        var requestUrl = @"present.presentReceptionMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
