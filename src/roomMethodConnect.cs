/*
 * Posts "room.roomMethod" with type "room"; its JSON body carries just the three shared Data
 * fields, serialized when connect runs and forwarded to the base class.
 */
using UnityEngine;
using LitJson;

public class roomMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "room";
        var requestUrl = @"room.roomMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
