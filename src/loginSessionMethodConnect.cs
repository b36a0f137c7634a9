/*
 * Requests "login.loginSessionMethod" with type "login", posting the plain login request's three
 * strings plus lsreqSi as JSON through the inherited connect with the given callback.
 */
using UnityEngine;
using LitJson;

public class loginSessionMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public string lreqSui;
            public string lreqSi;
            public string lreqSun;
            public string lsreqSi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "login";
        var requestUrl = @"login.loginSessionMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
