/*
 * Sends "idol.idolListMethod" as an "idol" request whose JSON body holds only the three shared
 * Data fields, which the caller sets before calling connect.
 */
using UnityEngine;
using LitJson;

public class idolListMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolListMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
