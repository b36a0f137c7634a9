/*
 * Requests "story.storyEndMethod" with type "story", serializing sreqSc and sreqSi along with the
 * three shared fields into JSON and handing it to the inherited five-argument connect.
 */
using UnityEngine;
using LitJson;

public class storyEndMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int sreqSc;
            public int sreqSi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "story";
        var requestUrl = @"story.storyEndMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
