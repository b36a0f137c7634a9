/*
 * Requests "profile.profileUpdateMethod" as a "profile" request; the strings pureqNa and pureqMe
 * and the int pureqPc are serialized with the three shared fields and sent through the inherited
 * connect.
 */
using UnityEngine;
using LitJson;

public class profileUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public string pureqNa;
            public string pureqMe;
            public int pureqPc;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "profile";
        var requestUrl = @"profile.profileUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
