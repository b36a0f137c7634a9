/*
 * Sends "live.liveFriendMethod" as a "live" request whose JSON holds the three shared Data fields;
 * the five-argument call resolves to the base overload rather than calling this method again.
 */
using UnityEngine;
using LitJson;

public class liveFriendMethodConnect : BaseConnect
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
        var requestUrl = @"live.liveFriendMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
