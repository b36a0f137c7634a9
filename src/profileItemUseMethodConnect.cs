/*
 * Posts "profile.profileItemUseMethod" of type "profile", serializing the shared fields and
 * piureqIi into JSON when connect runs and forwarding it with the callback and loading flag.
 */
using UnityEngine;
using LitJson;

public class profileItemUseMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int piureqIi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "profile";
        var requestUrl = @"profile.profileItemUseMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
