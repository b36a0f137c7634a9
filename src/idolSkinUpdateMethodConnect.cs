/*
 * Sends "idol.idolSkinUpdateMethod" with type "idol", serializing the five Data fields, ireqIi and
 * idsreqSt along with the shared three, into the JSON posted by the inherited connect.
 */
using UnityEngine;
using LitJson;

public class idolSkinUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int ireqIi;
            public int idsreqSt;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolSkinUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
