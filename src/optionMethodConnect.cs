/*
 * Sends "option.optionMethod" with type "option"; the int array oresCfg is serialized along with
 * the three shared fields into one JSON object, which is passed to the base connect.
 */
using UnityEngine;
using LitJson;

public class optionMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int[] oresCfg;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "option";
        var requestUrl = @"option.optionMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
