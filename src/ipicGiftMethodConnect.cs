/*
 * Sends "ipic.ipicGiftMethod" of type "ipic", turning m_data's seven fields into JSON; the ipic
 * update request uses the same Data layout, but each request targets its own URL.
 */
using UnityEngine;
using LitJson;

public class ipicGiftMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int iureqIi;
            public int iureqIsi;
            public int iureqUt;
            public int iureqUf;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "ipic";
        var requestUrl = @"ipic.ipicGiftMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
