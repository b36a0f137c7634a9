/*
 * Posts "ipic.ipicOfferMethod" as an "ipic" request; ioreqRty and ioreqRti join the three shared
 * fields in the JSON body that is built when connect is called.
 */
using UnityEngine;
using LitJson;

public class ipicOfferMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int ioreqRty;
            public int ioreqRti;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "ipic";
        var requestUrl = @"ipic.ipicOfferMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
