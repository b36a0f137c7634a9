/*
 * Sends "make.makeTutorialGachaMethod" as a "make" request; its Data matches the make tutorial
 * request field for field, so the two differ only in their URL string.
 */
using UnityEngine;
using LitJson;

public class makeTutorialGachaMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int mtreqTf;
            public int mtreqHf;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "make";
        var requestUrl = @"make.makeTutorialGachaMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
