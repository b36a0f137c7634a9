/*
 * Sends "profile.profileMethod" with type "profile"; preqUi joins the three shared fields in the
 * JSON that connect builds from m_data and passes to the base overload.
 */
using UnityEngine;
using LitJson;

public class profileMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int preqUi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "profile";
        var requestUrl = @"profile.profileMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
