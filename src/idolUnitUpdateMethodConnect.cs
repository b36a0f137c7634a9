/*
 * Posts "idol.idolUnitUpdateMethod" with type "idol"; all six Data fields are serialized to JSON
 * by JsonMapper and passed with the callback and loading flag to the base connect.
 */
using UnityEngine;
using LitJson;

public class idolUnitUpdateMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
            public int ireqIi;
            public int iureqUp;
            public int iureqIi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolUnitUpdateMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
