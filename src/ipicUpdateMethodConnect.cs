/*
 * Sends "ipic.ipicUpdateMethod" of type "ipic" with the same seven fields as the ipic gift
 * request, serialized to JSON at call time and passed with the callback and loading flag to the
 * base class.
 */
using UnityEngine;
using LitJson;

public class ipicUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int iureqIi;
            public int iureqIsi;
            public int iureqUt;
            public int iureqUf;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "ipic";
        var requestUrl = @"ipic.ipicUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
