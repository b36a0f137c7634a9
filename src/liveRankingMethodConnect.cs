/*
 * Requests "live.liveRankingMethod" of type "live", using the same five-field Data layout as the
 * download and reward requests, serialized to JSON when connect runs.
 */
using UnityEngine;
using LitJson;

public class liveRankingMethodConnect : BaseConnect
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
        var requestUrl = @"live.liveRankingMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
