/*
 * Sends "news.newsMethod" with type "news"; the three Data fields are turned into JSON when
 * connect is called, so they must be set beforehand.
 */
using UnityEngine;
using LitJson;

public class newsMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "news";
        var requestUrl = @"news.newsMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
