/// <summary>
/// Fills a response from a LitJson tree: three lists of UserLiveProfileData, a string and an int,
/// then passes the same tree to CommonResponse.setData for the fields shared at that level.
/// GetDataCheck is true only when the last setData call got past the base call, because the flag is
/// cleared on entry and set as the last step.
/// </summary>
public class FriendResponse : CommonResponse
{

    public UserLiveProfileData[] fresFl;

    public UserLiveProfileData[] fresFsl;

    public UserLiveProfileData[] fresFrl;

    public string fresFc;

    public int fresFm;

    //ダータ取得チェック
    private bool dataCheck = false;

    //コンストラクタ
    public FriendResponse()
    {

    }

    //セットデータ
    public void setData(LitJson.JsonData data)
    {
        //ダータ取得チェック
        dataCheck = false;

        //データがない場合はセットしない
        if (data == null)
        {
            // A null tree leaves every field as an earlier call set it, with the flag false.
            return;
        }

        // Each list is rebuilt from scratch with newly built elements: an empty JSON array gives a
        // zero-length array, while a null entry sets the field to null, so readers must handle
        // both.
        if (data["fresFl"] != null)
        {
            fresFl = new UserLiveProfileData[data["fresFl"].Count];
            for (int i = 0; i < fresFl.Length; i++)
            {
                fresFl[i] = new UserLiveProfileData();
                fresFl[i].setData(data["fresFl"][i]);
            }
        }
        else
        {
            fresFl = null;
        }

        if (data["fresFsl"] != null)
        {
            fresFsl = new UserLiveProfileData[data["fresFsl"].Count];
            for (int i = 0; i < fresFsl.Length; i++)
            {
                fresFsl[i] = new UserLiveProfileData();
                fresFsl[i].setData(data["fresFsl"][i]);
            }
        }
        else
        {
            fresFsl = null;
        }

        if (data["fresFrl"] != null)
        {
            fresFrl = new UserLiveProfileData[data["fresFrl"].Count];
            for (int i = 0; i < fresFrl.Length; i++)
            {
                fresFrl[i] = new UserLiveProfileData();
                fresFrl[i].setData(data["fresFrl"][i]);
            }
        }
        else
        {
            fresFrl = null;
        }

        fresFc = JsonDataConverter.ComvertString(data["fresFc"]);
        // This cast runs after the lists are replaced, so if it throws, the lists hold new data
        // while dataCheck stays false.
        fresFm = (int)data["fresFm"];
        //継承元
        base.setData(data);

        //ダータ取得チェック
        dataCheck = true;
    }

    //ダータ取得チェック
    public bool GetDataCheck()
    {
        return dataCheck;
    }

}
