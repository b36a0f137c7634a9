/*
 * Posts "make.makeTutorialMethod" with type "make"; connect serializes the five Data fields,
 * mtreqTf and mtreqHf after the shared three, and forwards the JSON with the callback and loading
 * flag.
 */
using UnityEngine;
using LitJson;

public class makeTutorialMethodConnect : BaseConnect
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
        var requestUrl = @"make.makeTutorialMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
