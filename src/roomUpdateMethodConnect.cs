/*
 * Posts "room.roomUpdateMethod" with type "room"; connect serializes all nine Data fields, the
 * five rud fields and iureqUf after the shared three, and hands the JSON, callback and loading
 * flag to the inherited connect.
 */
using UnityEngine;
using LitJson;

public class roomUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int rudUt;
            public int rudRi;
            public int rudRt;
            public int rudRuc;
            public int rudRc;
            public int iureqUf;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "room";
        var requestUrl = @"room.roomUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
