/*
 * Requests "make.makeTutorialEndMethod" of type "make", serializing the three shared fields and
 * the string mtereqUn into JSON and handing it to the base connect.
 */
using UnityEngine;
using LitJson;

public class makeTutorialEndMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public string mtereqUn;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "make";
        var requestUrl = @"make.makeTutorialEndMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
