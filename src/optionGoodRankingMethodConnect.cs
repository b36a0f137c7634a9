/*
 * Sends "option.optionGoodRankingMethod" of type "option"; its JSON body carries only the three
 * shared Data fields and is built by JsonMapper each time connect runs.
 */
using UnityEngine;
using LitJson;

public class optionGoodRankingMethodConnect : BaseConnect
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
        var requestUrl = @"option.optionGoodRankingMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
