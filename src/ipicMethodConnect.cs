/*
 * Requests "ipic.ipicMethod" with type "ipic"; connect serializes the three Data fields with
 * LitJson and forwards the text to the inherited five-argument connect.
 */
using UnityEngine;
using LitJson;

public class ipicMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "ipic";
        var requestUrl = @"ipic.ipicMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
