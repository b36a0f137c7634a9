/*
 * Requests "login.loginBonusMethod" with type "login", sending only the three shared fields of
 * m_data as JSON through the base class's five-argument connect.
 */
using UnityEngine;
using LitJson;

public class loginBonusMethodConnect : BaseConnect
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
        var requestUrl = @"login.loginBonusMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
