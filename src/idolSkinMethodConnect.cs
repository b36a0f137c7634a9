/*
 * Sends "idol.idolSkinMethod" as an "idol" request, with its JSON body built from m_data by
 * JsonMapper each time connect is called; field values stay in m_data and are resent on later
 * calls.
 */
using UnityEngine;
using LitJson;

public class idolSkinMethodConnect : BaseConnect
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
        var requestUrl = @"idol.idolSkinMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
