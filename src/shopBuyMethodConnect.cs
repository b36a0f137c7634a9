/*
 * Sends "shop.shopBuyMethod" with type "shop", adding sbreqBi and sbreqBm to the three shared
 * fields and posting the JSON built at call time through the inherited connect.
 */
using UnityEngine;
using LitJson;

public class shopBuyMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int sbreqBi;
            public int sbreqBm;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "shop";
        var requestUrl = @"shop.shopBuyMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
