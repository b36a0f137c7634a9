/*
 * Sends "idol.idolProfileMethod" of type "idol"; the Data object, the three shared fields plus
 * ireqIi, is converted to JSON when connect runs and forwarded to the inherited connect.
 */
using UnityEngine;
using LitJson;

public class idolProfileMethodConnect : BaseConnect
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
        var requestUrl = @"idol.idolProfileMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
