/*
 * Requests "idol.idolUnitMethod" of type "idol" with only the three shared fields as JSON; an int
 * field left unset goes out as its default of 0.
 */
using UnityEngine;
using LitJson;

public class idolUnitMethodConnect : BaseConnect
{
    public Data m_data = new Data();
    
    public class Data {
            public int creqUi;
            public string creqSi;
            public int creqWi;
        }
    
    public void connect(onComplete callback, bool loadingFlg)
    {
        const string requestType = "idol";
        var requestUrl = @"idol.idolUnitMethod";
        var postData = JsonMapper.ToJson(m_data);
        this.connect( requestUrl, requestType, postData, callback, loadingFlg );
    }
}
