/*
 * Sends "room.roomShopMethod" of type "room"; its Data has the same nine fields as the room update
 * request, so both build the same JSON layout and differ only in the URL string passed to the base
 * connect.
 */
using UnityEngine;
using LitJson;

public class roomShopMethodConnect : BaseConnect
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
        var requestUrl = @"room.roomShopMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
