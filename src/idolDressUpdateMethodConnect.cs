/*
 * Builds and sends the "idol.idolDressUpdateMethod" request with type "idol", serializing every
 * Data field, the int array included, to JSON and passing it to the inherited connect.
 */
using UnityEngine;
using LitJson;

public class idolDressUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int ireqIi;
            public int idreqDpt;
            public int idreqDi;
            public int idreqDuf;
            public int[] idreqDia;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolDressUpdateMethod";
        // The JSON is built from m_data at call time, so the caller must fill its fields first.
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
