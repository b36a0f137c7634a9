/*
 * Posts "idol.idolMethod" with type "idol"; connect turns m_data into JSON with LitJson's
 * JsonMapper and forwards it, the callback and the loading flag to the base class.
 */
using UnityEngine;
using LitJson;

public class idolMethodConnect : BaseConnect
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
        var requestUrl = @"idol.idolMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
