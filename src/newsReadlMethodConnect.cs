/*
 * Posts "news.newsReadlMethod" as a "news" request; nrreqNi is added to the three shared fields,
 * and the serialized JSON goes to the base connect with the callback.
 */
using UnityEngine;
using LitJson;

public class newsReadlMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int nrreqNi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "news";
        var requestUrl = @"news.newsReadlMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
