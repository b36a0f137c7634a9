/*
 * Requests "option.optionGoodMethod" with type "option", serializing the three shared fields plus
 * greqUi to JSON and passing it on through the inherited connect overload.
 */
using UnityEngine;
using LitJson;

public class optionGoodMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int greqUi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "option";
        var requestUrl = @"option.optionGoodMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
