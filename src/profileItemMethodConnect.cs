/*
 * Requests "profile.profileItemMethod" with type "profile"; pireqIlt and the int array pireqIi are
 * serialized with the three shared fields into the JSON body handed to the inherited connect.
 */
using UnityEngine;
using LitJson;

public class profileItemMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int pireqIlt;
            public int[] pireqIi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "profile";
        var requestUrl = @"profile.profileItemMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
