/// <summary>
/// Reads two ints, two object lists, two int arrays, one ItemData, an int and a long from the tree,
/// then hands it to CommonResponse.setData.
/// </summary>
public class GachaRunResponse : CommonResponse
{

    public int grresGi;

    public int grresGt;

    public DressGachaData[] grresDgd;

    public ItemData[] grresIgd;

    public int[] grresGer;

    public int[] grresGsr;

    public ItemData grresId;

    public int grresPuf;

    public long grresSop;

    //ダータ取得チェック
    private bool dataCheck = false;

    //セットデータ
    public void setData(LitJson.JsonData data)
    {
        //ダータ取得チェック
        dataCheck = false;

        //データがない場合はセットしない
        if (data == null)
        {
            return;
        }

        // These casts run first; if either throws, no later field changes and dataCheck stays
        // false.
        grresGi = (int)data["grresGi"];
        grresGt = (int)data["grresGt"];

        // Both lists follow one rule: a null entry gives a null field, an empty array a
        // zero-length one, and each element is newly built.
        if (data["grresDgd"] != null)
        {
            grresDgd = new DressGachaData[data["grresDgd"].Count];

            for (int i = 0; i < grresDgd.Length; i++)
            {
                grresDgd[i] = new DressGachaData();
                grresDgd[i].setData(data["grresDgd"][i]);
            }
        }
        else
        {
            grresDgd = null;
        }



        if (data["grresIgd"] != null)
        {
            grresIgd = new ItemData[data["grresIgd"].Count];

            for (int i = 0; i < grresIgd.Length; i++)
            {
                grresIgd[i] = new ItemData();
                grresIgd[i].setData(data["grresIgd"][i]);
            }
        }
        else
        {
            grresIgd = null;
        }


        grresGer = JsonDataConverter.ComvertIntArr(data["grresGer"]);
        grresGsr = JsonDataConverter.ComvertIntArr(data["grresGsr"]);

        // Unlike the lists, grresId is always a fresh non-null instance after this line.
        grresId = new ItemData();
        grresId.setData(data["grresId"]);

        grresPuf = (int)data["grresPuf"];

        // Read as a long through the converter, not cast like the int fields.
        grresSop = JsonDataConverter.ComvertLong(data["grresSop"]);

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
