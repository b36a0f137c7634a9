/*
 * Requests "shop.shopBuyChargeMethod" as a "shop" request; the int sbcreqCi and the strings
 * sbcreqTi and sbcreqAsk are serialized with the shared fields into JSON, then passed to the base
 * connect.
 */
using UnityEngine;
using LitJson;

public class shopBuyChargeMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int sbcreqCi;
            public string sbcreqTi;
            public string sbcreqAsk;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "shop";
        var requestUrl = @"shop.shopBuyChargeMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
