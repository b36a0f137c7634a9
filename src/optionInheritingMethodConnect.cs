/*
 * Requests "option.optionInheritingMethod" as an "option" request, posting the three shared Data
 * fields as JSON through the inherited five-argument connect overload.
 */
using UnityEngine;
using LitJson;

public class optionInheritingMethodConnect : BaseConnect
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
        var requestUrl = @"option.optionInheritingMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
