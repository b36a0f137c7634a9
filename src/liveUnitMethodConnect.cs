/*
 * Posts "live.liveUnitMethod" as a "live" request; the five int fields and the lureqFi array are
 * serialized together into one JSON object and forwarded to the inherited connect with the
 * callback.
 */
using UnityEngine;
using LitJson;

public class liveUnitMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int lreqMi;
            public int lreqMd;
            public int lureqGm;
            public int[] lureqFi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "live";
        var requestUrl = @"live.liveUnitMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
