/*
 * Requests "present.presentMethod" of type "present", converting the three shared Data fields to
 * JSON with LitJson and forwarding them with the callback to the inherited connect.
 */
using UnityEngine;
using LitJson;

public class presentMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "present";
        var requestUrl = @"present.presentMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
