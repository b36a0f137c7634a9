/*
 * Loads an idol's icon image from an asset bundle, shows it on the child I_Idol, and sets the
 * surrounding child sprites (base, element, number, decoration, badge) for a chosen sort type.
 * Init must run first because it finds the AssetBundleManager on the scene object named
 * ResourceManager. LoadIcon then starts an asynchronous load, and its LoadEnd callback turns the
 * texture into a sprite, releases the asset, sets the load flag and calls the caller's callback.
 * DrawIcon and DrawSortType read the sprite and the m_idolData kept from the last LoadIcon. The
 * tap and hold handlers share m_holdCheck: a press held past about 300 ms sets it, and the click
 * from that press is then ignored.
 */
using UnityEngine;
using System.Collections;

public class IdolIconManager : MonoBehaviour {
    //コールバック
    public delegate void onComplete();

    // アイコン用アセットバンドル登録データ
    private AssetBundleData        m_iconAssetData;
    // アセットバンドル用
    private AssetBundleManager        m_assetBundleManager;
    // 読み込みフラグ
    private bool                    m_loadFlg;

    /// <summary>
    /// Caller's callback from the last LoadIcon; LoadEnd calls it once the sprite is ready and
    /// skips it when it is null.
    /// </summary>
    private onComplete              m_callback;

    private onComplete              m_tapCallback;

    /// <summary>
    /// Null from the start of each LoadIcon until LoadEnd builds it; DrawSortType checks it to
    /// decide whether to assign the image.
    /// </summary>
    private Sprite                  m_iconSprite;

    /// <summary>
    /// Set only by the IdolData overload of LoadIcon; DrawSortType reads every number and rank from
    /// it, so that overload must have run first.
    /// </summary>
    private IdolData                m_idolData;

    /// <summary>
    /// True once HoldCheck sees the button held past its threshold; each new press clears it, and
    /// ButtonClick ignores taps while it is true.
    /// </summary>
    private bool                    m_holdCheck;

    /// <summary>
    /// 初期設定をします
    /// </summary>
    public void Init()
    {
        // Must run before either LoadIcon, because both call BeginLoad on the manager found here;
        // the lookup needs a scene object named ResourceManager that has an AssetBundleManager.
        Debug.Log("IdolIconManager Init");
        // 読み込んでいません
        m_loadFlg = false;
        // ResourceManagerを捕まえます
        m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
    }

    /// <summary>
    /// False from each LoadIcon until LoadEnd finishes, so callers can poll it instead of passing a
    /// callback.
    /// </summary>
    public bool GetLoadFlg()
    {
        return m_loadFlg;
    }
    //--------------
    // アイドルアイコン読込
    //--------------
    public void LoadIcon(int idolId, onComplete callback)
    {
        // 読み込んでいません
        m_loadFlg = false;
        // Clearing the old sprite keeps DrawSortType from showing the previous idol's image while
        // this load runs.
        m_iconSprite = null;
        // アイドルアイコン読込(asset name, file name, 画像:1, 音楽:2/callback)
        m_iconAssetData = m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(0, idolId), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(0, idolId), 1, new Callback(LoadEnd));
        // コールバック関数
        m_callback = callback;
    }
    //--------------
    // データからアイドルアイコン読込
    //--------------
    public void LoadIcon(IdolData idolData, onComplete callback)
    {
        // Kept for DrawSortType; the int overload leaves whatever value was stored earlier.
        m_idolData = idolData;
        // 読み込んでいません
        m_loadFlg = false;
        m_iconSprite = null;

        Debug.Log("loadIcon = " + m_assetBundleManager);
        // アイドルアイコン読込(asset name, file name, 画像:1, 音楽:2/callback)
        m_iconAssetData = m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(0, idolData.idIi), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(0, idolData.idIi), 1, new Callback(LoadEnd));
        // コールバック関数
        m_callback = callback;
    }
    //--------------
    // アイドルアイコン表示
    //--------------
    public void DrawIcon()
    {
        // The image may still be null if the load has not ended; the base uses index 0, formatted
        // as IdolIconBase_000, and the other children are hidden.
        transform.FindChild("I_Idol").transform.GetComponent<SpriteRenderer>().sprite = m_iconSprite;
        // W_Base
        SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("W_Base").GetComponent<tk2dSprite>(), string.Format("IdolIconBase_{0:D3}", 0), string.Empty);
        // F_PointNumber
        transform.FindChild("F_PointNumber").gameObject.SetActive(false);
        // S_Element
        transform.FindChild("S_Element").gameObject.SetActive(false);
        // S_Icon
        transform.FindChild("S_Icon").gameObject.SetActive(false);
        // S_Deco
        transform.FindChild("S_Deco").gameObject.SetActive(false);
    }

    /// <summary>
    /// アイドルのアイコンを表示します
    /// </summary>
    public void DrawSortType(int sortType1, int attType = 0)
    {
        Debug.Log("DrawSortType");
        // Stays empty for sort type 0 and for any value that no branch matches, such as 1 or 3;
        // unmatched values also leave S_Element showing what it had before.
        string numberTxt = string.Empty;
        if (sortType1 == 0 || sortType1 == 5 || sortType1 == 6 || sortType1 == 7 ||
            sortType1 == 8 || sortType1 == 9 || sortType1 == 10)
        {
            // レベル
            if (sortType1 != 0)
            {
                // Sort types 5 to 10 show idIl after Lv, so idIl 12 gives Lv12; the rank sprite
                // name pads idIr to three digits, so idIr 3 gives IdolRank_003.
                numberTxt = "Lv" + m_idolData.idIl;
            }
            // アイドルランク
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Element").GetComponent<tk2dSprite>(), string.Format("IdolRank_{0:D3}", m_idolData.idIr), string.Empty);
        }
        else if (sortType1 == 2)
        {
            // アピール
            numberTxt = string.Empty + (m_idolData.idItap + m_idolData.idItabp + m_idolData.idItalp);
            // アピールアイコン
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Element").GetComponent<tk2dSprite>(), "Element_Appeal", string.Empty);
        }
        else if (sortType1 == 18 || sortType1 == 19 || sortType1 == 20 || sortType1 == 21 || sortType1 == 22)
        {
            // Maps 18 to 22 onto elements 1 to 5; the arrays are read at element - 1, so sort type
            // 20 reads index 2 of idIap, idIabp and idIalp and shows Element_003_S.
            int element = 0;

            if (sortType1 == 18)
            {
                element = 1;
            }
            else if (sortType1 == 19)
            {
                element = 2;
            }
            else if(sortType1 == 20)
            {
                element = 3;
            }
            else if (sortType1 == 21)
            {
                element = 4;
            }
            else if (sortType1 == 22)
            {
                element = 5;
            }

            // アピール
            numberTxt = string.Empty + (m_idolData.idIap[element - 1] + m_idolData.idIabp[element - 1] + m_idolData.idIalp[element - 1]);

            // 属性アイコン
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Element").GetComponent<tk2dSprite>(), string.Format("Element_{0:D3}_S", element), string.Empty);
        }
        else if (sortType1 == 4)
        {
            // チャーム
            numberTxt = string.Empty + (m_idolData.idItch);
            // チャームアイコン
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Element").GetComponent<tk2dSprite>(), "Element_Charm", string.Empty);
        }

        // This method never changes the active state of F_PointNumber or S_Element, so if DrawIcon
        // has hidden them, the text and element set above stay hidden.
        Debug.Log("f_pointnumber = " + numberTxt);
        // ポイント数
        transform.FindChild("F_PointNumber").GetComponent<tk2dTextMesh>().text = numberTxt;
        // 背景画像
        SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("W_Base").GetComponent<tk2dSprite>(), string.Format("IdolIconBase_{0:D3}", m_idolData.idIr), string.Empty);

        // 装飾
        transform.FindChild("S_Deco").gameObject.SetActive(true);
        // Deco is activated first and hidden again in the else branch, so it stays visible only
        // for idIr 6 and 7.
        if (m_idolData.idIr == 6)
        {
            // SSR

            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Deco").GetComponent<tk2dSprite>(), "IdolIconDeco_001", string.Empty);
        }
        else if (m_idolData.idIr == 7)
        {
            // SP
            SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Deco").GetComponent<tk2dSprite>(), "IdolIconDeco_002", string.Empty);
        }
        else
        {
            // 非表示
            transform.FindChild("S_Deco").gameObject.SetActive(false);
        }

        // The badge shows only for sort type 0.
        if (sortType1 != 0)
        {
            transform.FindChild("S_Icon").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("S_Icon").gameObject.SetActive(true);
            // An idIuf outside 0 to 3 leaves S_Icon active with whatever sprite it already had.
            if (m_idolData.idIuf == 0)
            {
                transform.FindChild("S_Icon").gameObject.SetActive(false);
            }
            else if (m_idolData.idIuf == 1)
            {
                // パートナー
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Icon").GetComponent<tk2dSprite>(), "DressPartner_S", string.Empty);
            }
            else if (m_idolData.idIuf == 2)
            {
                // ユニット
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Icon").GetComponent<tk2dSprite>(), "DressUnit_S", string.Empty);
            }
            else if (m_idolData.idIuf == 3)
            {
                // NEW
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("S_Icon").GetComponent<tk2dSprite>(), "New_S", string.Empty);
            }
        }

        // Null while the load is still running; LoadEnd assigns the image itself when it finishes,
        // so the image appears whichever of the two runs last.
        if (m_iconSprite != null)
        {
            transform.FindChild("I_Idol").transform.GetComponent<SpriteRenderer>().sprite = m_iconSprite;
        }
    }

    /// <summary>
    /// アイコンのリンク先を設定します
    /// </summary>
    public void TapButtonSetting(onComplete tapCallback)
    {
        // A null callback registers nothing. Each non-null call adds another OnClick handler and
        // replaces m_tapCallback, so every registered handler calls the newest callback.
        if (tapCallback != null)
        {
            // コールバック関数
            m_tapCallback = tapCallback;

            GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("tap"); };
        }
    }
    /// <summary>
    /// アイコンの長押し設定をします
    /// </summary>
    public void HoldButtonSetting()
    {
        // Each call adds another OnDown handler; every press then clears m_holdCheck and starts
        // HoldCheck.
        GetComponent<tk2dUIItem>().OnDown += delegate() { ButtonDown("hold"); };
    }

    /// <summary>
    /// アイドルアイコンの読み込み完了のコールバックです
    /// </summary>
    private void LoadEnd()
    {
        // The asset is cast straight to Texture2D, so the bundle entry must be a texture; the
        // sprite covers the whole texture and has a centred pivot.
        Texture2D _texture2D = (Texture2D)(m_iconAssetData._asset);
        m_iconSprite = Sprite.Create(_texture2D, new Rect(0.0f, 0f, _texture2D.width, _texture2D.height), new Vector2(0.5f, 0.5f));
        Debug.Log("m_iconSprite = " + m_iconSprite);

        // The sprite is built and shown before RemoveAsset releases the entry by its id. The flag
        // and callback come after, so a callback sees GetLoadFlg return true.
        transform.FindChild("I_Idol").transform.GetComponent<SpriteRenderer>().sprite = m_iconSprite;
        // アイドルアイコンのアセットを削除します
        m_assetBundleManager.RemoveAsset(m_iconAssetData._id);

        // 読み込みました
        m_loadFlg = true;

        if (m_callback != null)
        {
            // callback
            m_callback();
        }
    }
    /// <summary>
    /// ボタンイベントです
    /// </summary>
    private void ButtonClick(string name)
    {
        // A tap is dropped when the same press was held long enough for HoldCheck to set
        // m_holdCheck.
        if (name == "tap" && !m_holdCheck)
        {
            m_tapCallback();
        }
    }

    private void ButtonDown(string name)
    {
        if (name == "hold")
        {
            Debug.Log("hold");
            // Cleared here so that a hold from an earlier press does not block this press's tap.
            m_holdCheck = false;
            StartCoroutine("HoldCheck");
        }
    }
    /// <summary>
    /// 長押しのチェックをします
    /// </summary>
    /// <returns></returns>
    private IEnumerator HoldCheck()
    {
        int time = 0;
        // Time is counted in whole milliseconds from each frame's deltaTime, with the fraction
        // dropped. At 60 fps each frame adds 16, so after 19 frames time reaches 304, the loop
        // ends and the press counts as a hold.
        int endTime = 300;
        while (time <= endTime)
        {
            // 時間を足す
            time += (int)(Time.deltaTime * 1000);
            // マウスボタン離されたら処理を抜けます
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                // Releasing the left mouse button first ends the check without setting
                // m_holdCheck, so the click still goes through.
                yield break;
            }
            yield return 0;
        }
        Debug.Log("通信かけて詳細ダイアログ表示");
        // Only the flag is set here; nothing else runs after a completed hold.
        m_holdCheck = true;
    }
}
