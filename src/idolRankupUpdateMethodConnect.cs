/*
 * Posts "idol.idolRankupUpdateMethod" with type "idol"; connect serializes the four Data fields to
 * JSON at call time, so values set after the call are not sent.
 */
using UnityEngine;
using LitJson;

public class idolRankupUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int ireqIi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolRankupUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
