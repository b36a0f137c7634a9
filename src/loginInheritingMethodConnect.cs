/*
 * Sends "login.loginInheritingMethod" of type "login"; its JSON body is built from the three Data
 * fields each time connect is called, after the caller has filled them.
 */
using UnityEngine;
using LitJson;

public class loginInheritingMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "login";
        var requestUrl = @"login.loginInheritingMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
