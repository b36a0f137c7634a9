/*
 * Sends "live.liveRewardMethod" with type "live"; connect converts the five Data fields to JSON
 * with JsonMapper and passes them, the callback and the loading flag to the base connect.
 */
using UnityEngine;
using LitJson;

public class liveRewardMethodConnect : BaseConnect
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
        var requestUrl = @"live.liveRewardMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
