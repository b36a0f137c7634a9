/*
 * Sends "login.loginMethod" as a "login" request whose Data holds three strings instead of the
 * int-and-string trio most other requests send; JsonMapper serializes them at call time.
 */
using UnityEngine;
using LitJson;

public class loginMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public string lreqSui;
            public string lreqSi;
            public string lreqSun;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "login";
        var requestUrl = @"login.loginMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
