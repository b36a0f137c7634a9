/*
 * Requests "live.liveDlMethod" with type "live", posting m_data's five fields, lreqMi and lreqMd
 * after the shared three, as JSON through the inherited connect.
 */
using UnityEngine;
using LitJson;

public class liveDlMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int lreqMi;
            public int lreqMd;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "live";
        var requestUrl = @"live.liveDlMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
