/*
 * Sends "profile.profileEmblemUpdateMethod" as a "profile" request, adding peureqEi to the three
 * shared fields and posting the resulting JSON through the base class connect.
 */
using UnityEngine;
using LitJson;

public class profileEmblemUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int peureqEi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "profile";
        var requestUrl = @"profile.profileEmblemUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
