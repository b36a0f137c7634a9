/*
 * Sends "story.storyMethod" as a "story" request whose JSON carries only the three shared fields,
 * built from m_data at the moment connect is called.
 */
using UnityEngine;
using LitJson;

public class storyMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "story";
        var requestUrl = @"story.storyMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
