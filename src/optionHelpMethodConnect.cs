/*
 * Posts "option.optionHelpMethod" with type "option"; m_data's three fields are serialized and
 * forwarded, with the callback and loading flag, to the base class connect.
 */
using UnityEngine;
using LitJson;

public class optionHelpMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "option";
        var requestUrl = @"option.optionHelpMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
