/*
 * Posts "shop.shopMethod" of type "shop"; connect serializes the three shared Data fields with
 * JsonMapper and forwards the result, callback and loading flag to the base class.
 */
using UnityEngine;
using LitJson;

public class shopMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "shop";
        var requestUrl = @"shop.shopMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
