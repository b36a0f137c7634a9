/*
 * Posts "login.loginInheritingStartMethod" with type "login"; its Data holds five strings rather
 * than the shared int-and-string trio, beginning with the three the plain login request sends, and
 * is serialized to JSON at call time.
 */
using UnityEngine;
using LitJson;

public class loginInheritingStartMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public string lreqSui;
            public string lreqSi;
            public string lreqSun;
            public string lireqUc;
            public string lireqUp;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "login";
        var requestUrl = @"login.loginInheritingStartMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
