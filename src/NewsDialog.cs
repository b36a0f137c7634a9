/*
 * Shows a news dialog with two views: a scrolling list of news rows built from a NewsResponse, and
 * a paged detail view built from a news-read reply. DrawDialog builds and shows the list. A list
 * tap (ListButtonClick) or OpenDetailDialog sends a read request through newsReadlMethodConnect,
 * and its completion parses each page's tagged text in DetailDataSetting. That method either draws
 * the first page at once or waits for the first page that has an image to finish loading.
 * ChangeState picks which object groups are visible, DetailDraw fills one page, and the asset
 * callbacks fill sprites as bundles arrive. Start must run first, since the other methods use the
 * objects it caches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewsDialog : MonoBehaviour
{
    //コールバック
    public delegate void onComplete();
    /// <summary>
    /// Set by DrawDialog or OpenDetailDialog and invoked by ButtonClick on close; it may be null.
    /// </summary>
    private onComplete m_callback;

    private newsReadlMethodConnect m_newsReadMethodConnect;
    NewsResponse m_newsResponse;
    NewsReadResponse m_newsReadResponse;
    /// <summary>
    /// Holds a NEWS_DIALOG_STATE value as an int and starts at 0, which is LIST.
    /// </summary>
    int m_newsDialogState;

    /// <summary>
    /// ダイアログの各カテゴリーオブジェクト
    /// </summary>
    private enum COMMON_OBJ
    {
        ScrollArea,
        /// <summary>
        /// MAX counts the entries above it and sizes m_commonObj, so new objects must go before it;
        /// the same holds for the other two enums.
        /// </summary>
        MAX,
    }
    private enum LIST_OBJ
    {
        List,
        B_DialogClose,
        MAX
    }
    private enum DETAILE_OBJ
    {
        NewsDetail,
        B_DialogReturn,
        B_DialogNext,
        F_Page,
        B_Back,
        MAX
    }
    /// <summary>
    /// Arrays indexed by COMMON_OBJ, LIST_OBJ and DETAILE_OBJ, filled by child path in Start.
    /// </summary>
    GameObject[] m_commonObj;
    GameObject[] m_listObj;
    GameObject[] m_detailObj;

    /// <summary>
    /// DETAILE_ONLY is the detail view opened through OpenDetailDialog, where the back button to
    /// the list is hidden.
    /// </summary>
    enum NEWS_DIALOG_STATE
    {
        LIST,
        DETAILE,
        DETAILE_ONLY,
    }
    /// <summary>
    /// Rows created by ListDataSetting, in the same order as nresNi, so a row index is also an
    /// index into the response arrays and m_listBannerAsset.
    /// </summary>
    List<GameObject> m_newsList;

    /// <summary>
    /// 画像管理系
    /// </summary>
    AssetBundleManager m_assetBundleManager;
    /// <summary>
    /// One slot per list row, left null for rows without a banner.
    /// </summary>
    AssetBundleData[] m_listBannerAsset;
    /// <summary>
    /// Vertical space taken by a row with a banner; DetailDataSetting also uses it as the height of
    /// a detail image.
    /// </summary>
    const float LIST_IMG_MOVE_Y = 2.07f;
    /// <summary>
    /// Vertical space taken by a text-only row.
    /// </summary>
    const float LIST_NOIMG_MOVE_Y = 1.24f;

    /// <summary>
    /// 詳細ページの座標系
    /// </summary>
    const float DETAIL_IMG_Y = -0.13f;
    const float DETAIL_NOIMG_Y = 1.48f;
    /// <summary>
    /// Height added per text line on a detail page; a TEXT block with three lines adds 0.75.
    /// </summary>
    const float DETAIL_NEW_LINE_Y = 0.25f;

    /// <summary>
    /// 詳細ページの画像系
    /// </summary>
    AssetBundleData[] m_detailAsset;
    /// <summary>
    /// Like m_detailAsset and m_detailSpriteId, it holds one slot per detail page. A sprite stays
    /// null until DetailImageEnd fills it, and DetailDraw shows the page as text while it is null.
    /// </summary>
    Sprite[] m_detailSprite;
    int[] m_detailSpriteId;
    
    /// <summary>
    /// 1ページが持つ文字列
    /// </summary>
    string[] m_detailString;
    /// <summary>
    /// STRING_ABSTRACTION value of each page's image tag; DetailDraw reads it only for pages that
    /// have a sprite.
    /// </summary>
    int[] m_detailImgType;

    /// <summary>
    /// Opening and closing tags, parallel to m_endAbs and STRING_ABSTRACTION by index.
    /// DetailDataSetting tries them in this order, so an IMG pair is taken before a TEXT pair on
    /// the same page, wherever each sits.
    /// </summary>
    string[] m_startAbs = { "<IMG>",  "<TEXT>", "<BANNER>" };
    string[] m_endAbs = { "</IMG>", "</TEXT>", "</BANNER>" };
    enum STRING_ABSTRACTION
    {
        IMG,
        TEXT,
        BANNER,
    }
    /// <summary>
    /// 詳細ページに何枚かの可能性がある
    /// </summary>
    /// 
    int m_nowPage;
    /// <summary>
    /// Equals the number of strings in the read reply; after DetailDraw, m_nowPage lies in
    /// 0..m_maxPage-1.
    /// </summary>
    int m_maxPage;
    /// <summary>
    /// Scroll content length per page, summed from the heights of the tags found on it.
    /// </summary>
    float[] m_detailContentLength;


    /// <summary>
    /// 戻った時に座標を記憶する
    /// </summary>
    /// 
    float m_listContentLength;
    /// <summary>
    /// Index into the list response of the news being read; DetailDraw takes the date and title
    /// from it.
    /// </summary>
    int m_selectIndex;
    /// <summary>
    /// Saved with m_scrollPos when a read starts, and restored by the back button.
    /// </summary>
    float m_scrollBarPer;
    private Vector3 m_scrollPos;

    /// <summary>
    /// First page that waits for an image, or -1; when that page's image arrives, DetailImageEnd
    /// shows the detail view.
    /// </summary>
    int m_detailLoadIndex;
    /// <summary>
    /// True from the moment a news read is sent until a page is drawn. While it is true, list
    /// taps are ignored, so a second read can't start over a pending one.
    /// </summary>
    bool m_detailLoadCheck;

    /// <summary>
    /// Position of the first list row; each later row is lowered by the heights of the rows before
    /// it.
    /// </summary>
    Vector3 BASE_LIST_POS = new Vector3( 0,0,-0.05f );

    BGMEffectManager m_soundManager;
    /// <summary>
    /// Guards close so the global dialog count is decremented only once for each open.
    /// </summary>
    bool m_isOpen;

    // Use this for initialization
    void Start()
    {
        // A renamed or missing child makes FindChild return null, and the .gameObject access then
        // throws here.
        m_commonObj = new GameObject[(int)COMMON_OBJ.MAX];
        m_commonObj[(int)COMMON_OBJ.ScrollArea] = transform.FindChild("W_Dialog/ScrollArea").gameObject;

        m_listObj = new GameObject[(int)LIST_OBJ.MAX];
        m_listObj[(int)LIST_OBJ.List] = transform.FindChild("W_Dialog/ScrollArea/Content/List").gameObject;
        m_listObj[(int)LIST_OBJ.B_DialogClose] = transform.FindChild("W_Dialog/B_DialogClose").gameObject;

        m_detailObj = new GameObject[(int)DETAILE_OBJ.MAX];
        m_detailObj[(int)DETAILE_OBJ.NewsDetail] = transform.FindChild("W_Dialog/ScrollArea/Content/NewsDetail").gameObject;
        m_detailObj[(int)DETAILE_OBJ.B_DialogReturn] = transform.FindChild("W_Dialog/B_DialogReturn").gameObject;
        m_detailObj[(int)DETAILE_OBJ.B_DialogNext] = transform.FindChild("W_Dialog/B_DialogNext").gameObject;
        m_detailObj[(int)DETAILE_OBJ.F_Page] = transform.FindChild("W_Dialog/F_Page").gameObject;
        m_detailObj[(int)DETAILE_OBJ.B_Back] = transform.FindChild("W_Dialog/B_Back").gameObject;

        m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
        m_listBannerAsset = null;
        m_newsList = new List<GameObject>();

        // Each button passes a fixed name to a dispatcher; the strings must match the ones
        // compared in ButtonClick and DetailButtonClick.
        m_listObj[(int)LIST_OBJ.B_DialogClose].transform.GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("close"); };
        m_detailObj[(int)DETAILE_OBJ.B_DialogReturn].transform.GetComponent<tk2dUIItem>().OnClick += () => { DetailButtonClick("return"); };
        m_detailObj[(int)DETAILE_OBJ.B_DialogNext].transform.GetComponent<tk2dUIItem>().OnClick += () => { DetailButtonClick("next"); };
        m_detailObj[(int)DETAILE_OBJ.B_Back].transform.GetComponent<tk2dUIItem>().OnClick += () => { DetailButtonClick("back"); };

        //ダイアログが呼ばれたら最初にほとんど隠しておく
        m_detailObj[0].SetActive(false);
        // The children are hidden one by one because DetailDraw toggles them one by one;
        // activating NewsDetail alone does not turn them back on.
        m_detailObj[0].transform.FindChild("Base").gameObject.SetActive(false);
        m_detailObj[0].transform.FindChild("F_Day").gameObject.SetActive(false);
        m_detailObj[0].transform.FindChild("F_DetailTitle").gameObject.SetActive(false);
        m_detailObj[0].transform.FindChild("F_Detail").gameObject.SetActive(false);

        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        // Must sit on the same GameObject; list taps and OpenDetailDialog both write the request
        // into its m_data.
        m_newsReadMethodConnect = GetComponent<newsReadlMethodConnect>();
    }
    /// <summary>
    /// Opens the dialog on the list view. It counts the dialog as open globally, clears the
    /// pending-read flag so rows accept taps, and rebuilds the rows when the response has ids. With
    /// a null nresNi, the rows and content length from an earlier call stay in place.
    /// </summary>
    public void DrawDialog(NewsResponse newsResponse, onComplete callback = null)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        m_isOpen = true;

        m_detailLoadCheck = false;

        transform.GetComponent<Animator>().Play("DialogIn_AN");

        m_newsResponse = newsResponse;

        if (newsResponse.nresNi != null)
        {
            ListDataSetting();
        }

        // Runs after the rebuild so ChangeState takes the scroll length from the new
        // m_listContentLength.
        ChangeState((int)NEWS_DIALOG_STATE.LIST);

        m_callback = callback;
    }

    //トップからお知らせを開く際自動的に詳細ダイアログを呼ぶ
    public void OpenDetailDialog(NewsResponse newsResponse,int index, onComplete callback)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        m_isOpen = true;

        m_newsResponse = newsResponse;
        
        // Records the scroll state and selection the same way ListButtonClick does; index must be
        // valid for nresNi.
        m_scrollPos = m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition;
        m_scrollBarPer = m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.Value;
        m_selectIndex = index;

        m_newsReadMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
        m_newsReadMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
        m_newsReadMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
        m_newsReadMethodConnect.m_data.nrreqNi = m_newsResponse.nresNi[m_selectIndex];

        // The reply goes to NewsReadMethodConnectEndDialogOpen, which also plays the open
        // animation.
        m_newsReadMethodConnect.connect(NewsReadMethodConnectEndDialogOpen, true);

        // In DETAILE_ONLY, later requests for DETAILE keep this mode, so the back button stays
        // hidden and the close button stays shown.
        ChangeState((int)NEWS_DIALOG_STATE.DETAILE_ONLY);

        m_callback = callback;
    }

    //ニュースの一覧を作成する
    private void ListDataSetting()
    {
        Debug.Log("ListDataSetting start");
        if (m_newsList == null)
        {
            m_newsList = new List<GameObject>();
        }

        Debug.Log("count = " + m_newsList.Count);

        //前回分のデータがあるかもしれない
        for (int i = 0; i < m_newsList.Count; i++)
        {
            // Old rows are destroyed before the rebuild, and their tap handlers go with them.
            UnityEngine.Object.Destroy(m_newsList[i]);
        }
        m_newsList.Clear();

        if(m_listBannerAsset != null)
        {
            m_listBannerAsset = null;
        }
        // A fresh array per rebuild. loadBannerAsset keeps this instance, so a banner callback
        // from an earlier rebuild sees a different array and does nothing.
        m_listBannerAsset = new AssetBundleData[m_newsResponse.nresNi.Length];
        AssetBundleData[] loadBannerAsset = m_listBannerAsset;

        GameObject infomation = (GameObject)UnityEngine.Resources.Load("Prefabs/List/Infomation");
        GameObject imageInfomation = (GameObject)UnityEngine.Resources.Load("Prefabs/List/NewsBanner");

        // Running total of row heights. Example: a banner row followed by a text row puts the
        // second row at y = -2.07 and leaves moveY at 3.31, giving a content length of 3.71.
        float moveY = 0;
        for(int i = 0; i < m_newsResponse.nresNi.Length; i++)
        {
            // Copy of i for the lambdas below, so each callback sees its own row rather than the
            // final loop value.
            int index = i;
            //生成したオブジェクト
            GameObject obj;
            Vector3 pos = BASE_LIST_POS;
            pos.y -= moveY;

            //サブテキストがない場合は画像付き
            if (m_newsResponse.nresNst[i] == string.Empty)
            {
                Debug.Log("画像表示");
                obj = UnityEngine.Object.Instantiate(imageInfomation);
                moveY += LIST_IMG_MOVE_Y;

                obj.transform.FindChild("F_Day").GetComponent<TextMesh>().text = m_newsResponse.nresNd[i]; 
                obj.transform.FindChild("F_NewsTitle").GetComponent<TextMesh>().text = m_newsResponse.nresNt[i];



                // Cleared so the row shows no image until ListImageEnd sets the loaded one.
                obj.transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = null;
                //画像
                m_listBannerAsset[i] = m_assetBundleManager.BeginLoadNoCache(
                    SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(AssetBundleType.AssetNewsListBanner, m_newsResponse.nresNi[i]),
                    SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(AssetBundleType.AssetNewsListBanner, m_newsResponse.nresNi[i]),
                    1,
                    () => { if (loadBannerAsset == m_listBannerAsset) { ListImageEnd(index); } }
                );
            }
            else
            {
                obj = UnityEngine.Object.Instantiate(infomation);
                moveY += LIST_NOIMG_MOVE_Y;


                obj.transform.FindChild("F_Day").GetComponent<TextMesh>().text = m_newsResponse.nresNd[i]; 
                obj.transform.FindChild("F_NewsTitle").GetComponent<TextMesh>().text = m_newsResponse.nresNt[i];
                obj.transform.FindChild("F_NewsDetail").GetComponent<TextMesh>().text = m_newsResponse.nresNst[i];
            }
            
            // Row names are 1-based, while index is 0-based.
            obj.name = "listObj" + (i + 1);
            obj.transform.SetParent(m_listObj[(int)LIST_OBJ.List].transform);
            obj.transform.localPosition = pos;
            obj.transform.localScale = new Vector3(1, 1, 1);

            // The captured index ties the tap to this row's position in the response arrays.
            obj.transform.GetComponent<tk2dUIItem>().OnClick += () => { ListButtonClick(index); };

            m_newsList.Add(obj);
        }

        m_listContentLength = moveY + 0.4f;//少し余白調整

        Debug.Log("ListDataSetting end");
    }

    //詳細の情報を作る
    void DetailDataSetting()
    {
        // One string per detail page, each holding IMG, TEXT and BANNER tagged sections.
        string[] textData = m_newsReadResponse.nrresNt;

        //すでに入っているデータ削除
        if (m_detailString != null)
        {
            m_detailString = null;
        }
        // Every per-page array is reallocated. loadAsset pins this m_detailAsset, so image
        // callbacks from an earlier read, or after close sets it to null, are ignored.
        m_detailString = new string[textData.Length];

        if (m_detailSprite != null)
        {
            m_detailSprite = null;
        }
        m_detailSprite = new Sprite[textData.Length];

        if(m_detailAsset != null)
        {
            m_detailAsset = null;
        }
        m_detailAsset = new AssetBundleData[textData.Length];
        AssetBundleData[] loadAsset = m_detailAsset;

        if (m_detailSpriteId != null)
        {
            m_detailSpriteId = null;
        }
        m_detailSpriteId = new int[textData.Length];

        if(m_detailContentLength != null)
        {
            m_detailContentLength = null;
        }
        m_detailContentLength = new float[textData.Length];

        if (m_detailImgType != null)
        {
            m_detailImgType = null;
        }
        m_detailImgType = new int[textData.Length];

        /////詳細のデータ作成

        //読み込まれるのを待つ画像があるかどうか
        bool imageCheck = false;

        //どこから読み込んでいるかを記憶する
        m_detailLoadIndex = -1;

        m_detailLoadCheck = true;//ニュースリード終了

        m_nowPage = 0;
        m_maxPage = textData.Length;

        for (int i = 0; i < textData.Length; i++)
        {
            int index = i;//無名関数実行時での変数の変化を防ぐ
            // cutStr loses each tag pair once it is handled, so the while loop ends when no
            // complete pair remains.
            string cutStr = textData[i];

            int createStart = 0;
            int createLength = 0;

            float moveY = 0;


            //デフォルトを入れておく
            m_detailString[i] = string.Empty;
            m_detailAsset[i] = null;
            m_detailSpriteId[i] = 0;
            m_detailContentLength[i] = 0;

            // Each pass handles one tag pair. Example: "<TEXT>a\nb</TEXT><IMG>5</IMG>" takes IMG
            // first (moveY 2.07), then TEXT with two lines (+0.5), so the page length is 2.57.
            while (true)
            {
                string stockStr = string.Empty;
                int checkNum = 0;

                for (int j = 0; j < m_startAbs.Length; j++)
                {
                    // Uses the first occurrence of each tag, so a page with two pairs of the same
                    // kind is handled over two passes.
                    if (cutStr.IndexOf(m_startAbs[j]) != -1 && cutStr.IndexOf(m_endAbs[j]) != -1)
                    {
                        createStart = cutStr.IndexOf(m_startAbs[j]) + m_startAbs[j].Length;
                        createLength = cutStr.IndexOf(m_endAbs[j]) - createStart;
                        stockStr = cutStr.Substring(createStart, createLength);

                        Debug.Log("start = " + createStart + " end = " + createLength);

                        Debug.Log("cutStr = " + stockStr);

                        // createStart and createLength switch from the inner text to the whole
                        // span, both tags included, for the Remove at the end of the pass.
                        createStart = cutStr.IndexOf(m_startAbs[j]);
                        createLength = (cutStr.IndexOf(m_endAbs[j]) + m_endAbs[j].Length) - cutStr.IndexOf(m_startAbs[j]);

                        checkNum = j;
                        break;
                    }
                }

                // Ends the page when no pair was found, and also when a pair encloses nothing.
                if (stockStr == string.Empty)
                {
                    break;
                }
                if (checkNum == (int)STRING_ABSTRACTION.IMG)
                {
                    //まだデータが確定していない
                    if (m_detailSpriteId[i] == 0)
                    {
                        // int.Parse throws on non-numeric content. Once a page has a nonzero id,
                        // any later image or banner tag on it is removed from the text without
                        // loading or adding height.
                        int spriteId = int.Parse(stockStr);

                        m_detailSpriteId[i] = spriteId;
                        imageCheck = true;
                        //通常画像
                        m_detailAsset[i] = m_assetBundleManager.BeginLoadNoCache(
                            SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(AssetBundleType.AssetTextImage, spriteId),
                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(AssetBundleType.AssetTextImage, spriteId),
                            1,
                            () => { if (loadAsset == m_detailAsset) { DetailImageEnd(index); } }
                        );

                        moveY += LIST_IMG_MOVE_Y;//リストと同じ大きさ

                        m_detailImgType[i] = checkNum;
                    }

                }
                else if (checkNum == (int)STRING_ABSTRACTION.TEXT)
                {
                    // A later TEXT pair on the same page replaces this string but still adds its
                    // lines to the height.
                    m_detailString[i] = stockStr;
                    string[] lineStr = stockStr.Split('\n');

                    moveY += DETAIL_NEW_LINE_Y * lineStr.Length;
                }
                else if (checkNum == (int)STRING_ABSTRACTION.BANNER)
                {
                    // Same as IMG, but loads the list-banner bundle type; m_detailImgType records
                    // the kind so DetailDraw can choose the banner's height.
                    if (m_detailSpriteId[i] == 0)
                    {
                        int spriteId = int.Parse(stockStr);
                        m_detailSpriteId[i] = spriteId;
                        imageCheck = true;
                        //バナー
                        m_detailAsset[i] = m_assetBundleManager.BeginLoadNoCache(
                            SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(AssetBundleType.AssetNewsListBanner, spriteId),
                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(AssetBundleType.AssetNewsListBanner, spriteId),
                            1,
                            () => { if (loadAsset == m_detailAsset) { DetailImageEnd(index); } }
                        );
                        moveY += LIST_IMG_MOVE_Y;//リストと同じ大きさ

                        m_detailImgType[i] = checkNum;
                    }
                }

                //文字数情報を代入
                m_detailContentLength[i] = moveY;

                //文字列設定中に不要になった部分を削除
                cutStr = cutStr.Remove(createStart, createLength);

                Debug.Log("text = " + cutStr);
            }

            //詳細を読み込み始める位置
            if (imageCheck && m_detailLoadIndex == -1)
            {
                // imageCheck is not reset per page, so this records the first page whose tags
                // started an image load.
                m_detailLoadIndex = i;
            }
        }

        //ローディングが必要ないとき
        if(!imageCheck)
        {
            // With no images to wait for, the first page is drawn now; DetailDraw runs before
            // ChangeState, which then shows every detail object.
            DetailDraw(m_nowPage);
            ChangeState((int)NEWS_DIALOG_STATE.DETAILE);
        }
    }

    //詳細の描画
    void DetailDraw(int page)
    {
        // Clearing the flag here lets list taps through again once a page is on screen.
        m_detailLoadCheck = false;

        //違うページを要求された場合
        if (page < 0)
        {
            // Wraps around: with 3 pages, -1 becomes 2 and 3 becomes 0.
            page = m_maxPage - 1;
        }
        else if (page > m_maxPage - 1)
        {
            page = 0;
        }

        m_nowPage = page;

        // The arrows appear only when there is more than one page.
        m_detailObj[(int)DETAILE_OBJ.B_DialogReturn].SetActive(false);
        m_detailObj[(int)DETAILE_OBJ.B_DialogNext].SetActive(false);

        if (m_maxPage > 1)
        {
            m_detailObj[(int)DETAILE_OBJ.B_DialogReturn].SetActive(true);
            m_detailObj[(int)DETAILE_OBJ.B_DialogNext].SetActive(true);
        }

        // 1-based label, for example "1/3" on the first of three pages.
        m_detailObj[(int)DETAILE_OBJ.F_Page].transform.GetComponent<tk2dTextMesh>().text = "" + (m_nowPage + 1) + "/" + m_maxPage;


        m_detailObj[0].SetActive(true);
        m_detailObj[0].transform.FindChild("Base").gameObject.SetActive(true);
        m_detailObj[0].transform.FindChild("F_Day").gameObject.SetActive(true);
        m_detailObj[0].transform.FindChild("F_DetailTitle").gameObject.SetActive(true);
        m_detailObj[0].transform.FindChild("F_Detail").gameObject.SetActive(true);

        // Default text position, used when the page has no sprite.
        Vector3 pos = m_detailObj[0].transform.FindChild("F_Detail").localPosition;
        pos.y = DETAIL_NOIMG_Y;

        m_detailObj[0].transform.FindChild("Banner").gameObject.SetActive(false);
        m_detailObj[0].transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = null;

        // A page with a loaded sprite shows only the Banner object; the date, title and text below
        // are still filled but stay hidden.
        if (m_detailSprite[page] != null)
        {
            m_detailObj[0].transform.FindChild("Base").gameObject.SetActive(false);
            m_detailObj[0].transform.FindChild("F_Day").gameObject.SetActive(false);
            m_detailObj[0].transform.FindChild("F_DetailTitle").gameObject.SetActive(false);
            m_detailObj[0].transform.FindChild("F_Detail").gameObject.SetActive(false);


            pos = m_detailObj[0].transform.FindChild("Banner").localPosition;
            pos.z = -0.1f;

            // Detail sprites are pivoted at their top centre, so this y places the top edge, which
            // differs between IMG and BANNER.
            if (m_detailImgType[page] == (int)STRING_ABSTRACTION.IMG)
            {
                pos.y = 1.96f;
            }
            else if (m_detailImgType[page] == (int)STRING_ABSTRACTION.BANNER)
            {
                pos.y = 1.5f;
            }
            m_detailObj[0].transform.FindChild("Banner").gameObject.SetActive(true);
            m_detailObj[0].transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = m_detailSprite[page];

            m_detailObj[0].transform.FindChild("Banner").localPosition = pos;

            // pos now holds the F_Detail position for image pages, applied further down.
            pos = m_detailObj[0].transform.FindChild("F_Detail").localPosition;
            pos.y = DETAIL_IMG_Y;
        }



        m_detailObj[0].transform.FindChild("F_Day").GetComponent<TextMesh>().text = m_newsResponse.nresNd[m_selectIndex]; 
        m_detailObj[0].transform.FindChild("F_DetailTitle").GetComponent<TextMesh>().text = m_newsResponse.nresNt[m_selectIndex];

        m_detailObj[0].transform.FindChild("F_Detail").GetComponent<TextMesh>().text = m_detailString[page];

        m_detailObj[0].transform.FindChild("F_Detail").localPosition = pos;

        // Sets the scroll length to this page's summed height and moves the view back to the top.
        m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = m_detailContentLength[page];
        m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0, 0, -0.1f);
        m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0);
    }

    //処理するオブジェクトの変更
    void ChangeState(int state)
    {
        //詳細のみの判定の場合は状態変化させない
        if (m_newsDialogState != (int)NEWS_DIALOG_STATE.DETAILE_ONLY || state != (int)NEWS_DIALOG_STATE.DETAILE)
        {
            // Only a move from DETAILE_ONLY to DETAILE is refused; any other request, LIST
            // included, replaces the state.
            m_newsDialogState = state;
        }

        //まずは全部隠す
        for(int i = 0;i < m_listObj.Length;i++)
        {
            m_listObj[i].SetActive(false);
        }
        for (int i = 0; i < m_detailObj.Length; i++)
        {
            m_detailObj[i].SetActive(false);
        }

        switch(m_newsDialogState)
        {
            case (int)NEWS_DIALOG_STATE.LIST:
                // The list length comes from the latest ListDataSetting call.
                m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = m_listContentLength;
                for (int i = 0; i < m_listObj.Length; i++)
                {
                    m_listObj[i].SetActive(true);
                }
                break;
            case (int)NEWS_DIALOG_STATE.DETAILE:
            case (int)NEWS_DIALOG_STATE.DETAILE_ONLY:
                //スクロール必要な場合はその際ない場合はスクロール問題ないように
                for (int i = 0;i < m_detailObj.Length ;i++)
                {
                    // Shows every detail object, arrows included; DetailDraw, or
                    // NewsReadMethodConnectEnd, hides the arrows again where needed.
                    m_detailObj[i].SetActive(true);
                }

                //トップ画面から詳細だけ呼んだ場合は一覧に戻れないように
                if (m_newsDialogState == (int)NEWS_DIALOG_STATE.DETAILE_ONLY)
                {
                    m_detailObj[(int)DETAILE_OBJ.B_Back].SetActive(false);
                    // The close button belongs to m_listObj, so it is turned back on here as the
                    // only way out of this mode.
                    m_listObj[(int)LIST_OBJ.B_DialogClose].SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Banner callback for list row index: turns the loaded texture into a centre-pivoted sprite on
    /// that row's Banner, or clears the sprite when the asset is null.
    /// </summary>
    void ListImageEnd(int index)
    {
        Debug.Log("object = " + m_listBannerAsset[index]._asset);

        Texture2D tex = (Texture2D)m_listBannerAsset[index]._asset;
        if (tex != null)
        {
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            m_newsList[index].transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = sprite;
        }
        else
        {
            m_newsList[index].transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    /// <summary>
    /// Image callback for detail page index: stores a top-centre-pivoted sprite for DetailDraw.
    /// Images for other pages only fill m_detailSprite and show when that page is next drawn.
    /// </summary>
    void DetailImageEnd(int index)
    {
        Debug.Log("obj = " + m_detailAsset[index]._asset + " index=" + index);

        Texture2D tex = (Texture2D)m_detailAsset[index]._asset;
        if (tex != null)
        {
            m_detailSprite[index] = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 1.0f));
        }
        else
        {
            m_detailSprite[index] = null;
        }

        //画像読み込みを開始した位置を読み込んだ時表示する
        if (index == m_detailLoadIndex)
        {
            // ChangeState runs first so that showing every detail object does not override the
            // arrow settings DetailDraw makes.
            ChangeState((int)NEWS_DIALOG_STATE.DETAILE);
            DetailDraw(m_nowPage);
        }
    }

    /// <summary>
    /// Handles the close button; any other name does nothing.
    /// </summary>
    void ButtonClick(string name)
    {
        if (name == "close")
        {
            if (!m_isOpen)
            {
                return;
            }
            m_isOpen = false;
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(CommonSE.SeCommonCancel));

            //アニメーション中にポップアップが必要な際に消えないように
            transform.GetComponent<Animator>().Play("DialogOut_AN");


            // Dropping m_detailAsset makes pending detail image callbacks see a different array
            // from the one they captured, so they skip DetailImageEnd.
            m_detailObj[0].SetActive(false);
            m_detailObj[0].transform.FindChild("Banner").GetComponent<SpriteRenderer>().sprite = null;
            m_detailAsset = null;

            if (m_callback != null)
            {
                m_callback();
            }
        }
    }
    /// <summary>
    /// Starts a read for list row index unless one is already pending.
    /// </summary>
    void ListButtonClick(int index)
    {
        if (m_detailLoadCheck == false)
        {
            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(CommonSE.SeCommonPopup));

            // Saved so the back button can return the list to the same scroll place.
            m_scrollPos = m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition;
            m_scrollBarPer = m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.Value;
            m_selectIndex = index;

            m_newsReadMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
            m_newsReadMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
            m_newsReadMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
            m_newsReadMethodConnect.m_data.nrreqNi = m_newsResponse.nresNi[m_selectIndex];

            // Set before connect so taps during the request are ignored; DetailDraw clears it.
            m_detailLoadCheck = true;
            m_newsReadMethodConnect.connect(NewsReadMethodConnectEnd, true);
        }
    }

    /// <summary>
    /// Dispatches the detail buttons: return and next step one page, with DetailDraw wrapping the
    /// index, and back restores the saved list scroll and shows the list.
    /// </summary>
    void DetailButtonClick(string name)
    {
        if (name == "return")
        {
            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(CommonSE.SeCommonPopup));

            DetailDraw(m_nowPage - 1);
        }
        else if (name == "next")
        {
            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(CommonSE.SeCommonPopup));
            
            DetailDraw(m_nowPage + 1);
        }
        else if (name == "back")
        {
            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(CommonSE.SeCommonCancel));

            // Restored before ChangeState, which then sets the list content length.
            m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = m_scrollPos;
            m_commonObj[(int)COMMON_OBJ.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(m_scrollBarPer);

            ChangeState((int)NEWS_DIALOG_STATE.LIST);
        }
    }


    //ニュースリードを行った
    void NewsReadMethodConnectEnd()
    {
        // Builds a new NewsReadResponse from the raw reply on each read, and DetailDataSetting
        // then builds the pages from it.
        m_newsReadResponse = new NewsReadResponse();
        m_newsReadResponse.setData(m_newsReadMethodConnect.resultData);

        DetailDataSetting();

        // DetailDataSetting may already have shown every detail object. The arrows are shown again
        // only when there is more than one page and a page has been drawn.
        m_detailObj[(int)DETAILE_OBJ.B_DialogReturn].SetActive(false);
        m_detailObj[(int)DETAILE_OBJ.B_DialogNext].SetActive(false);
        if (m_maxPage > 1 && !m_detailLoadCheck)
        {
            m_detailObj[(int)DETAILE_OBJ.B_DialogReturn].SetActive(true);
            m_detailObj[(int)DETAILE_OBJ.B_DialogNext].SetActive(true);
        }
    }

    //ニュースリードを行った(トップ)
    void NewsReadMethodConnectEndDialogOpen()
    {
        // Same handling as a read started from the list, then plays the open animation, which
        // OpenDetailDialog does not play itself.
        NewsReadMethodConnectEnd();

        transform.GetComponent<Animator>().Play("DialogIn_AN");
    }
}
