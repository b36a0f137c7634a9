/*
 * Posts "make.makeMethod" with type "make"; the string mreqUn and the int mreqFp join the three
 * shared fields in the JSON body that is built when connect runs.
 */
using UnityEngine;
using LitJson;

public class makeMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public string mreqUn;
            public int mreqFp;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "make";
        var requestUrl = @"make.makeMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
