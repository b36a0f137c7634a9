/*
 * Plays the gacha draw presentation for the response that the previous scene left in
 * GlobalManager.g_jsonData, then shows the result and offers a repeat draw. Awake parses that
 * response, finds scene objects by fixed paths and builds the per-item lists. The first Update
 * starts InitUpdate, which downloads each item's dress and character textures, waits for them, the
 * 3D icons and any tutorial dialog, and then sets m_startFlag. After that, Update runs six timers
 * indexed by TimeType, each firing its step once through m_aniStartFlag, then reveals the items
 * one by one and finally calls GachaResultView. Taps arrive through OnFingerDown and shorten or
 * skip these steps; the again buttons either rerun the draw and reload this scene with the new
 * response, open a buy or message dialog, or return to the Gacha scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gacha direction scene.
/// </summary>
public class GachaDirectionScene : MonoBehaviour {


    //===============================================
    // ANIMATION DATA
    //===============================================

	//Animator Type   
	public enum AnimatorType                                                  
	{
		//=====================================
		MAIN_AC,                                //0.MainDirection
		/// <summary>
		/// Each value is an index into m_animator. InitAnimation sizes that array with MAX, so a
		/// new animator needs a value placed before MAX and a matching lookup in InitAnimation.
		/// </summary>
		MAIN_ICON_AC,                           //1.MainIconManager
		ORDER_AC,                               //2.OrderManager
		WAVE_AC,                                //3.WaveManager
		RESULT_RIGHT_AC,                        //4.RightDirection
		NORMAL_FLOAT,                           //5.NormalFloatManager
		RARE_FLOAT,                             //6.RareFloatManager
		SUB_PROMOTION,                          //7.PromotionManager
		//=====================================
		MAX                                     //8.Max
	}  

	//Main Gacha Animation Type
	public enum MainGachaAniType
	{
		/// <summary>
		/// Values index m_mainCachaAniTypeText by position, so END plays GachaMain_Waiting_AN and
		/// SKIP plays GachaMain_Skip_AN. Reordering either the enum or the table changes which clip
		/// plays.
		/// </summary>
		STAND,                                  //0.Stand
		NORMAL,                                 //1.Normal
		RARE,                                   //2.Rare
		SKIP,                                   //3.Skip
		END,                                    //4.End
	}

	//GachaOrder Animation Type
	private enum GachaOrderAniType
	{
		/// <summary>
		/// Values index m_gachaOrderAniTypeText. Update also indexes that table directly with
		/// m_rareNumber, so tier 3 plays the SR clip and the capped value 5 plays
		/// GachaOrder_005_AN. SetAnimationStop and the skip tap use WAIT to reset the order
		/// animation.
		/// </summary>
		WAIT,                                   //0.Wait
		N,                                      //1.N
		R,                                      //2.R
		SR,                                     //3.SR
		SSR,                                    //4.SSR
		END_SSR,                                //5.EndSSR
	}

	//GachaIcon Animation Type
	private enum GachaIconAniType
	{
		/// <summary>
		/// Values index m_gachaIconAniTypeText. The ICON step writes the ONE entry to the log when
		/// it fires.
		/// </summary>
		WAIT,                                   //0.Wait
		ONE,                                    //1.One
		TWO,                                    //2.Two
	}

	//WaveAni Animation Type
	private enum WaveAniType
	{
		/// <summary>
		/// Values index m_waveAniTypeText. When the WAVE timer fires, SR is picked for m_rareNumber
		/// 3 or more, R for 2, and WAIT otherwise.
		/// </summary>
		WAIT, //Wait
		R,    //R
		SR,   //SR
	}

	//Result Right Animation Type
	private enum ResultRightAniType
	{
		/// <summary>
		/// Values index m_resultRightAniTypeText. GachaResultView plays IN on the right-hand result
		/// panel animator.
		/// </summary>
		IN,    //In
		OUT,   //Out
		WAIT,  //Wait
		OFF,   //Off
	}

	//Gacha Float Animation Type
	private enum GachaFloatAniType
	{
		/// <summary>
		/// Values index m_gachaFloatAniTypeText. InitUpdate plays NORMAL on the normal float
		/// animator when m_state is 1, and RARE on the rare float animator when m_state is 2.
		/// </summary>
		WAIT,                                   //0.Wait
		NORMAL,                                 //1.Normal
		RARE,                                   //2.Rare
	}

	//Gacha Sub Promotion Animation Type
	private enum GachaSubPromotionAniType
	{
		/// <summary>
		/// IN is played on the promotion animator when the PROMOTION timer fires and grresPuf is 1;
		/// OFF is not played here.
		/// </summary>
		OFF,                                    //0.Off
		IN,                                     //1.In
	}

	//Gacha Type
	private enum GachaType
	{
		/// <summary>
		/// Compared with grresGt from the draw response. Awake maps NORMAL to m_state 1 and both
		/// RARE and NON to m_state 2. GachaRunAginConnectEndEvent reloads the scene only for NORMAL
		/// or RARE.
		/// </summary>
		NON,                                    //0.Non
		NORMAL,                                 //1.Normal
		RARE,                                   //2.Rare
	}

	//Right Button Type
	private enum ButtonType
	{
		/// <summary>
		/// Each value is both an index into m_rightButton and the argument that the button's
		/// OnClick lambda passes to ButtonClick.
		/// </summary>
		BACK_BT,                                //0.Back
		RARE_AGIN_BT,                           //1.RareAgain
		NORMAL_AGIN_BT,                         //2.NormalAgain
		TICKET_AGIN_BT,                         //3.TicketAgain
		//=====================================
		MAX                                     //4.Max
	}

	//Again Object Type
	private enum AginObjectType
	{
		/// <summary>
		/// Each value indexes the four-element again arrays for the rare, normal and ticket groups.
		/// ViewAginButton turns BTN_NOT_OPEN on to mark a draw the player cannot afford.
		/// </summary>
		AGIN_OBJ,                               //0.AgainButton
		POINT_OBJ,                              //1.HavePoint
		BTN_NOT_OPEN,                           //2.NotOpen
		NUMBER_TKTM,                            //3.Number
		//=====================================
		MAX                                     //4.Max
	}

	//Animator Name
	private string[] m_mainCachaAniTypeText = new string[]
	{
        //===================================
        "GachaMain_Standby_AN",                 //0.GachaMain_Standby_AC
        "GachaMain_N_AN",                       //1.GachaMain_N_AC
		"GachaMain_R_AN",                       //2.GachaMain_R_AC
		"GachaMain_Skip_AN",                    //3.GachaMain_Skip_AC
		"GachaMain_Waiting_AN",                 //4.GachaMain_Waiting_AC
        //===================================
	};

	/// <summary>
	/// Like the other clip tables here, entries are looked up by the integer value of the matching
	/// enum, so entry order must follow enum order.
	/// </summary>
	private string[] m_gachaIconAniTypeText = new string[]
	{
        //================================
        "GachaIcon_001_Wait_AN",                //0.GachaIcon_001_Wait_AC
        "GachaIcon_002_AN",                     //1.GachaIcon_002_AC
		"GachaIcon_003_AN",                     //2.GachaIcon_003_AC
        //================================
	};

	/// <summary>
	/// Indexed both by GachaOrderAniType and directly by m_rareNumber. InitGachaMainIcon caps
	/// m_rareNumber at this table's last index, which is 5.
	/// </summary>
	private string[] m_gachaOrderAniTypeText = new string[]
	{
        //==================================
        "GachaOrder_000_AN",                    //0.GachaOrder_000_AC
        "GachaOrder_N_AN",                      //1.GachaOrder_N_AC
		"GachaOrder_R_AN",                      //2.GachaOrder_R_AC
		"GachaOrder_SR_AN",                     //3.GachaOrder_SR_AC
		"GachaOrder_SSR_AN",                    //4.GachaOrder_SSR_AC
		"GachaOrder_005_AN",                    //5.GachaOrder_005_AC
        //==================================
	};

	/// <summary>
	/// The WAVE step picks one of these names from m_rareNumber and writes it to the log.
	/// </summary>
	private string[] m_waveAniTypeText = new string[]
	{
        //===================================
        "GachaWave_001_AN", //0.GachaWave_001_AC
        "GachaWave_002_AN", //1.GachaWave_002_AC
		"GachaWave_003_AN", //2.GachaWave_003_AC
        //===================================
	};

	/// <summary>
	/// Clips for the GachaResult_Right animator; GachaResultView plays index 0 (IN).
	/// </summary>
	private string[] m_resultRightAniTypeText = new string[]
	{
		//==========================
		"LiveStoryIn_AN",           //0.LiveStoryIn_AC
		"LiveStoryOut_AN",          //1.LiveStoryOut_AC
		"LiveStoryWait_AN",         //2.LiveStoryWait_AC
		"LiveStoryOff_AN",          //3.LiveStoryOff_AC
		//==========================
	};

	/// <summary>
	/// Indices 1 and 2 match the NORMAL and RARE values that InitUpdate plays on the two float
	/// animators.
	/// </summary>
	private string[] m_gachaFloatAniTypeText = new string[]
	{
        //=============================
		"GachaFloatWait_AN",        //0.GachaFloatWait_AC
		"Gacha_FloatN_AN",          //1.Gacha_FloatN_AC
		"GachaFloatR_AN",           //2.Gacha_FloatR_AC
		//=============================
	};

	private string[] m_gachaSubPromotionAniTypeText = new string[]
	{
        //============================
        "GachaSubPromotionOff_AN",  //0.GachaSubPromotionOff_AC
        "GachaSubPromotionIn_AN",   //1.GachaSubPromotionIn_AC
        //============================
	};


    //===============================================
    // WAIT TIME DATA
    //===============================================

	//Time Type
	private enum TimeType
	{
		/// <summary>
		/// Each value indexes three parallel arrays, m_waitTime, m_nowTime and m_aniStartFlag,
		/// which together form one one-shot countdown per presentation step.
		/// </summary>
		ORDER,
		WAVE,
		ICON,
		ONE_BY_ONE,
		ONE_BY_NEXT,
		PROMOTION,
	}

	//Time
	private float[] m_waitTime = new float[]
	{
		//===============
		4.5f,  //ORDER,
		9.5f,  //WAVE,
		11.0f, //ICON,
		13.8f, //ONE_BY_ONE,
		4.0f,  //ONE_BY_NEXT,
		7.5f,  //PROMOTION,
		//===============
	}; 

	/// <summary>
	/// Seconds elapsed for each TimeType step. All six count from the moment m_startFlag becomes
	/// true, so the m_waitTime values are offsets from that moment: order at 4.5 s, promotion check
	/// at 7.5 s, wave at 9.5 s, icons at 11.0 s, icons hidden and reveal started at 13.8 s. A timer
	/// advances only while its step flag is false, so a fired step's time stays where it stopped.
	/// ONE_BY_NEXT advances only while the one-by-one object is active. OnFingerDown relies on the
	/// frozen ORDER value.
	/// </summary>
	private float[] m_nowTime = new float[6];

    //===============================================
    // SOUND TIMER DATA
    //===============================================

	private float m_soundNowTime;
	/// <summary>
	/// Index into m_soundPlayTime and m_soundPlayNumber. InitUpdate plays entry 0 directly and then
	/// sets this to 1. Update plays entries 1 to 3 as their times pass; at 4 the switch falls to
	/// default and no more cues play.
	/// </summary>
	private int   m_soundPlayIndex;
	/// <summary>
	/// Set at the end of InitUpdate. From then on Update keeps adding to m_soundNowTime every
	/// frame.
	/// </summary>
	private bool  m_soundPlayStartFlag;
	/// <summary>
	/// Offsets in seconds from the start of the presentation, paired by index with
	/// m_soundPlayNumber. A cue plays on the first frame whose elapsed time is strictly greater
	/// than its offset.
	/// </summary>
	private float[] m_soundPlayTime = new float[]
	{
		//===============
		0.0f,  //注目開始
		4.50f, //下から出てくる
		6.46f, //舞い始め
		7.00f, //光が出る
		//===============
	}; 

	/// <summary>
	/// SE numbers passed to GlobalManager.GetSeFilename, in the same order as m_soundPlayTime.
	/// </summary>
	private int[] m_soundPlayNumber = new int[]
	{
		//===============
		14,  //注目開始
		15, //下から出てくる
		16, //舞い始め
		17, //光が出る
		//===============
	}; 


	//Wait Start Flag
	private bool m_soundCheckFlag;
    /// <summary>
    /// One flag per TimeType. Once a flag is set, that step counts as done and its timer stops.
    /// SetAnimationStop sets all six at once.
    /// </summary>
    private bool[] m_aniStartFlag = new bool[6];

    //===============================================
    // VIEW BUTTON DATA
    //===============================================

	private float m_viewClickMinusTime = 1.2f;

	/// <summary>
	/// Assigned in the Inspector. CharDownload and DressDownload start every texture load through
	/// it, and the download callbacks release each asset through it by id.
	/// </summary>
	[SerializeField]
	//AssetBundleManager Prefab
	public AssetBundleManager m_assetBundleManager;


	//Gacha one by ona script
	GachaOneByOne    m_gachaOneByOneScript;

	//Gacha animator
	private Animator[]     m_animator;

	//Main Gacha GameObject
	private GameObject[]   m_gachaMainIcon;

	//Gacha Order tkSprite Array
	private tk2dSprite[]   m_gachaOrderTkSp;

	//Gacha One By One Object
	private GameObject     m_gachaOneByOneObj;

	//Gacha result Object
	private GameObject     m_gachaResultObj;

	//Dress icon
	private GameObject[]   m_dressIconObj;

	//Now playing prefab
	private Dictionary<int, GameObject> m_prDressIcon;

	//Create icon position
	private Vector3[] m_prDressIconPosition;

	//Single Icon manager
	private Dictionary<int, DressIconManager>m_dressIconManager;

	//Right button
	private tk2dUIItem[]   m_rightButton;

	//Rare gacha agin object
	private GameObject[]   m_rareGachaAginObj;

	//Normal gacha agin object
	private GameObject[]   m_normalGachaAginObj;

	//Ticket gacha agin object
	private GameObject[]   m_ticketGachaAginObj;

	//BackButton GameObject
	private GameObject     m_backButtonObj;

	//Gacha Float Object
	private GameObject[]   m_gachaFloatObj;

	//Gacha Result Sewing Pt Obj
	private GameObject[]   m_resultSewingPtObj;


	//Gacha Result Improved PT Object 
	private GameObject[]   m_resultImprovedPtObj;

	//Gacha Objecct Type
	private enum GachaFloatObjectType
	{
		RARE,
		NORMAL,
	}

	//Gacha Result Sewing and Improved Object
	private GameObject[]   m_resultSewingNImprovedObj;

	//Aseet bundle data container
	private Dictionary<int, AssetBundleData> m_assetBundleData;

	//Asset bundle chara data container
	private Dictionary<int, AssetBundleData> m_charAssetBundleData;

	//Image sp data container
	private Dictionary<int, Sprite> m_dressSp;

	//Char sp data container
	private Dictionary<int, Sprite> m_charSp;

	//Dress asset bundle data count
	private int  m_dressLoadCount;

	//DressLoadFlag
	private bool m_dressLoadFlag;

	//listGachaDress display state
	private int  m_state;

	//Parts type
	private enum PartsType
	{
		NON,
		HEAD,
		BODY,
		LEG,
		SHOES,
	}

	//Gacha One By One Data Class
	public class OneByOneDataClass
	{
		//Gacha data index
		public int m_index;

		//Dress data class
		public DressData m_dressData;
	}


	//Gacha Main Icon Class
	private List<Gacha3dIcon> m_gacha3dIconScripts;

	//Rare number
	private int m_rareNumber;

	//Dress Rare Number
	private int m_dressRareNumber;
	
	//Start flag
	private bool m_startFlag;

	//Wave start flag
	private bool m_waveStartFlag;

	//Result start flag
	private bool m_resultStartFlag;

	//One by one data
	private List<OneByOneDataClass> m_oneByOneData;

	//Connect Dress data
	private List<DressData> m_connectDressData;

	//One by one dress data
	private List<DressGachaData> m_oneByOneDressData;

	//One by one count
	private int  m_oneByOneCount;

	//One by one position setting Flag
	private bool m_oneByOnePosSettingFlag;

	//One by one click flag
	private bool m_oneByOneClickFlag;

	//One by one next flag
	private bool m_oneByOneNextFlag;
    


    //===============================================
    // GACHA RUN CONNECT DATA
    //===============================================

	//GachaRun connect
	public gachaRunMethodConnect m_gachaRunMethodConnect;

	//GachaRun reponse
	private GachaRunResponse     m_gachaRunResponse;



    //===============================================
    // TUTORIAL GACHA MAKE CONNECT DATA
    //===============================================

	//makeTutorialGacha connect
	private makeTutorialGachaMethodConnect m_makeTutorialGachaMethodConnect;



    //===============================================
    // BUY CONNECT DATA
    //===============================================

	//Shop connect
	private shopMethodConnect m_shopMethodConnect;

	//buy connect
	private shopBuyMethodConnect m_shopBuyMethodConnect;

	//buy reponse
	private ShopResponse m_shopResponse;

	//buy reponse
	private ShopBuyResponse m_shopBuyResponse;



    //===============================================
    // DIALOG DATA
    //===============================================

	private bool m_tutorialDialogStartFlg;
	/// <summary>
	/// TutorialDialog shown from Start when a tutorial is running and its dialog bit is not yet
	/// set.
	/// </summary>
	public GameObject m_dialog0902;
	/// <summary>
	/// TutorialGachaDialog shown at the end of GachaResultView during a tutorial. It is given
	/// GachaRunAginConnect and makeTutorialGachaConnect as its two callbacks.
	/// </summary>
	public GameObject m_dialog0903;

	//Buy sakura gem dialog
	public BuySakuraGemDialog m_buySakuraGemDialog;

	//Buy question message dialog
	public MessageCommonDialog m_buyQuestionDialog;

	//Message dialog
	public MessageDialog m_messageDialog;

	//Not gain gacha flag
	private bool m_notAginGachaFlag;



    //===============================================
    // SOUND DATA
    //===============================================

	//Sound manager
	private BGMEffectManager m_soundManager;



	/// <summary>
	/// Runs before Start and before the first Update, so every later method reads the
	/// m_gachaRunResponse parsed here. Init must run before InitDressIconCreate, because
	/// InitDressIconCreate parents prefabs under m_dressIconObj, which InitObject fills.
	/// </summary>
	private void Awake()
	{
		//Connect data store
		m_gachaRunResponse = new GachaRunResponse ();
		m_gachaRunResponse.setData (SingletonMonoBehaviour<GlobalManager>.Instance.g_jsonData);

		//Download data init
		m_assetBundleData = new Dictionary<int, AssetBundleData> ();
		m_assetBundleData.Clear ();

		//Chara download data init
		m_charAssetBundleData = new Dictionary<int, AssetBundleData> ();
		m_charAssetBundleData.Clear ();

		//Dress sp data init
		m_dressSp = new Dictionary<int, Sprite> ();
		m_dressSp.Clear ();
        
		//Chara sp data init
		m_charSp = new Dictionary<int, Sprite> ();
		m_charSp.Clear ();

		//One by one data init
		m_oneByOneData = new List<OneByOneDataClass>();
		m_oneByOneData.Clear ();

		//ConnectDress data init
		m_connectDressData = new List<DressData>();
		m_connectDressData.Clear ();

		//One by one dress data init
		m_oneByOneDressData = new List<DressGachaData>();
		m_oneByOneDressData.Clear ();

		//Pr dress icon container init
		m_prDressIcon = new Dictionary<int, GameObject> ();
		m_prDressIcon.Clear ();

		//Dress icon manager container init
		m_dressIconManager = new Dictionary<int, DressIconManager> ();
		m_dressIconManager.Clear ();

		//Init
		Init ();

		//DressIcon
		InitDressIconCreate ();

		// grresGt picks the presentation through m_state: 1 plays the normal main and float clips,
		// 2 the rare ones. In m_gachaFloatObj, index 0 is the rare float object and index 1 the
		// normal one (GachaFloatObjectType), so each case hides the float object of the other
		// kind.
		switch(m_gachaRunResponse.grresGt)
		{
		case (int)GachaType.NORMAL : 

			m_state = 1;

			m_gachaFloatObj[0].SetActive(false);

			break;
		case (int)GachaType.RARE:
			m_state = 2;

			m_gachaFloatObj[1].SetActive(false);

			break;
		// NON gets the same setup as RARE: state 2, with the normal float object hidden.
		case (int)GachaType.NON:
			//Error

			m_state = 2;

			m_gachaFloatObj[1].SetActive(false);

			break;
		default:
			break;
		}


		// grresPuf also gates the promotion clip in Update. With grresPuf 0, each revealed item
		// stays on screen at least 2.7 s before the next may appear; otherwise it stays at least
		// 8.1 s.
		if(m_gachaRunResponse.grresPuf == 0)
		{
			m_waitTime[(int)TimeType.ONE_BY_NEXT] = 2.7f;

			Debug.Log ("One by one 2.6 Second");
		}
		else 
		{
			m_waitTime[(int)TimeType.ONE_BY_NEXT] = 8.1f;

			Debug.Log ("One by one 8.0 Second");
		}

		// All three again groups are created with four elements in InitObject, so this one loop
		// hides every group. ViewAginButton later shows only the group that matches the draw type.
		for(int i=0;i<m_rareGachaAginObj.Length;i++)
		{
			m_rareGachaAginObj[i].SetActive(false);
			m_normalGachaAginObj[i].SetActive(false);
			m_ticketGachaAginObj[i].SetActive(false);

			m_backButtonObj.SetActive(false);
		}

		// Builds three per-item lists in the response's original order. m_oneByOneData keeps each
		// item's original index for later grresGer lookups. m_connectDressData stays unsorted and
		// feeds the result icons. m_oneByOneDressData feeds the one-by-one reveal.
		for(int i=0;i<m_gachaRunResponse.grresDgd.Length;i++)
		{   
			//Dress data store
			DressData dressData = new DressData();
			dressData = m_gachaRunResponse.grresDgd[i];

			//One by one data store
			OneByOneDataClass oneByOneD = new OneByOneDataClass();
			oneByOneD.m_index = i;
			oneByOneD.m_dressData = new DressData();
			oneByOneD.m_dressData = dressData;
			m_oneByOneData.Add(oneByOneD);

			//Connect dress data store
			m_connectDressData.Add(dressData);

			//One by one dress data store
			m_oneByOneDressData.Add(m_gachaRunResponse.grresDgd[i]);

			// Reduces ddRe to a tier. Values of 10 or more are divided by 10 with integer
			// division, so 42 becomes 4, while 7 stays 7. m_dressRareNumber keeps the largest tier
			// seen across all items.
			int dressDataValue = 0;

			if(m_gachaRunResponse.grresDgd[i].ddRe >= 10)
			{
				dressDataValue = m_gachaRunResponse.grresDgd[i].ddRe / 10;
			}
			else
			{
				dressDataValue = m_gachaRunResponse.grresDgd[i].ddRe;
			}

			if(dressDataValue > m_dressRareNumber)
			{
				m_dressRareNumber = dressDataValue;
			}
		}

		// Both lists are sorted ascending by ddRe, so the reveal runs from the lowest value to the
		// highest. InitUpdate keys downloads by position in the sorted m_oneByOneData, so the keys
		// of m_dressSp and m_charSp follow the sorted order, while m_index still points back into
		// grresGer.
		m_oneByOneData.Sort((x, y) => x.m_dressData.ddRe.CompareTo(y.m_dressData.ddRe));
		m_oneByOneDressData.Sort((x, y) => x.ddRe.CompareTo(y.ddRe));
	}
    
    /// <summary>
    /// ガシャショップ接続
    /// </summary>
	private void GachaShopMethodConnect(bool argFlag)
	{
		//Set connect data
		m_shopMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		// The request carries the user, session and world ids from GlobalManager, and argFlag is
		// passed to connect unchanged. This is reached from BuyQuestionOKEvent when the player
		// accepts the buy prompt.
		m_shopMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_shopMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;

		//Connect
		m_shopMethodConnect.connect (GachaShopMethodConnectEndEvent, argFlag);
	}

	/// <summary>
	/// Completion callback of the shop request. It clears the scene-change wait flag and parses the
	/// reply. It then opens the gem purchase dialog, passing the sum of udCj and udCjs as the held
	/// amount along with the shop item fields. BuySakuraCallback runs when that dialog finishes.
	/// </summary>
	private void GachaShopMethodConnectEndEvent()
	{
		//Flag off
		FadeInOut.SceneChangeWaitFlagSetting(false);

		//Json data store
		m_shopResponse = new ShopResponse ();
		m_shopResponse.setData (m_shopMethodConnect.resultData);

		//Draw dialog
		m_buySakuraGemDialog.Draw(m_shopResponse.gcresUd.udCj + m_shopResponse.gcresUd.udCjs,
                                  m_shopResponse.sresCi,
                                  m_shopResponse.sresCn,
                                  m_shopResponse.sresCm,
                                  m_shopResponse.sresSc,                                                                                                                                                                                                                                                                                          
		                          BuySakuraCallback);
	}

	/// <summary> ガシャショップ購入完了後にコールバックされます </summary>
	private void BuySakuraCallback(){
		// A zero from GetMySakuraJam leaves the again buttons unchanged. Any other value
		// overwrites the held amount in the draw response, and ViewAginButton recomputes
		// affordability. That can clear m_notAginGachaFlag, so the next tap on the again button
		// runs the draw.
		if (m_buySakuraGemDialog.GetMySakuraJam () != 0) {

			//Set sakura jamt
			m_gachaRunResponse.grresId.idInu = m_buySakuraGemDialog.GetMySakuraJam ();

			//再抽選ボタン表示
			ViewAginButton ();
		}
	}

	/// <summary>
	/// Order matters here: InitObject fills m_gachaMainIcon and m_gachaOrderTkSp, which
	/// InitGachaMainIcon then indexes.
	/// </summary>
	private void Init()
	{
        //Animation Setting
        InitAnimation();

        //Object Setting
        InitObject();

        //Main Icon Object
        InitGachaMainIcon();
    }

    //Animation Setting
    private void InitAnimation()
    {
		// Each animator is found by a fixed scene path. GameObject.Find returns null for a missing
		// path, so the GetComponent call would throw; every path must exist in the scene.
		m_animator    = new Animator[(int)AnimatorType.MAX];
		m_animator[(int)AnimatorType.MAIN_AC]      = GameObject.Find("3DObject/GachaMainDirection").GetComponent<Animator>();
		m_animator[(int)AnimatorType.MAIN_ICON_AC] = GameObject.Find("3DObject/GachaMainDirection/Icon").GetComponent<Animator>();
		m_animator[(int)AnimatorType.ORDER_AC]     = GameObject.Find("3DObject/GachaSubDirection/Order").GetComponent<Animator>();
		m_animator[(int)AnimatorType.WAVE_AC]      = GameObject.Find("3DObject/GachaSubDirection/Wave").GetComponent<Animator>();
		m_animator[(int)AnimatorType.RESULT_RIGHT_AC] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right").GetComponent<Animator>();
		m_animator[(int)AnimatorType.NORMAL_FLOAT] = GameObject.Find("3DObject/GachaSubDirection/NomalGacha_Float/3DFloatN").GetComponent<Animator>();
		m_animator[(int)AnimatorType.RARE_FLOAT]   = GameObject.Find("3DObject/GachaSubDirection/ReaGacha_Float/3DFloatR").GetComponent<Animator>();
		m_animator[(int)AnimatorType.SUB_PROMOTION]    = GameObject.Find("3DObject/GachaSubDirection/Promotion").GetComponent<Animator>();
    }

    //Object Setting
    private void InitObject()
    {
		// The shop connect component lives on the Connect object, which Start also uses for the
		// tutorial draw connect.
		m_shopMethodConnect = GameObject.Find("Connect").GetComponent<shopMethodConnect>();

		// Ten fixed slots are used for main icons, order chits, result icons and their labels.
		// Paths are numbered from 001, so slot i uses i + 1 formatted to three digits: slot 0
		// finds Icon_001 and slot 9 finds Icon_010.
		m_gachaMainIcon = new GameObject[10];

		for(int i=0;i<m_gachaMainIcon.Length;i++)
		{
			int count = i + 1;
            string path = string.Format("3DObject/GachaMainDirection/Icon/Icon_{0:D3}", count);
			m_gachaMainIcon[i] = GameObject.Find(path).gameObject;
		}

		m_gachaOrderTkSp = new tk2dSprite[10];

		for(int i=0;i<m_gachaOrderTkSp.Length;i++)
		{
			int count = i + 1;
            string path = string.Format("3DObject/GachaSubDirection/Order/Order{0:D3}", count);
			m_gachaOrderTkSp[i] = GameObject.Find(path).GetComponent<tk2dSprite>();
		}
        
        //Gacha one by one script
        m_gachaOneByOneScript = GameObject.Find("Scripts").GetComponent<GachaOneByOne>();

        //Gacha one by one object
        m_gachaOneByOneObj = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne").gameObject;

        //Gacha result object                                                
        m_gachaResultObj = GameObject.Find("UICamera/Anchor/GachaDirection/GachaResult").gameObject;

        //Dress icon object
        m_dressIconObj = new GameObject[10];                                    //0.Max

        // Result-panel slots. InitDressIconCreate later parents one PR_DressIcon prefab under
        // each, and GachaResultView shows or hides each slot by item count.
        for(int i = 0; i < m_dressIconObj.Length; i++)                          //0.Max
        {
            //Count
            int count = i + 1;

            //Path
            string path = string.Format("UICamera/Anchor/GachaDirection/GachaResult/DressIcon/Icon_{0:D3}", count);

            //Store
            m_dressIconObj[i] = GameObject.Find(path).gameObject;               //0.DressIcon(i)
        }



        //Right button
        m_rightButton = new tk2dUIItem[4];                                      //0.Max

        //BackButton
        m_rightButton[(int)ButtonType.BACK_BT] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/UpObject/B_Back").GetComponent<tk2dUIItem>();

        //RareGachaAgainButton
        m_rightButton[(int)ButtonType.RARE_AGIN_BT] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_RareGachaAgain").GetComponent<tk2dUIItem>();

        //NormalGachaAgainButton
        m_rightButton[(int)ButtonType.NORMAL_AGIN_BT] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_NormalGachaAgain").GetComponent<tk2dUIItem>();

        //TicetGachaAgainButton
        m_rightButton[(int)ButtonType.TICKET_AGIN_BT] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_TickeGachaAgain").GetComponent<tk2dUIItem>();
        
        //Event setting
        m_rightButton[(int)ButtonType.BACK_BT].OnClick += () => ButtonClick((int)ButtonType.BACK_BT);             //0.BackBT
        // Each lambda captures a constant button value, so ButtonClick learns which button was
        // pressed. The handlers are attached once, during Awake.
        m_rightButton[(int)ButtonType.RARE_AGIN_BT].OnClick += () => ButtonClick((int)ButtonType.RARE_AGIN_BT);   //1.RareGachaAgainBT
        m_rightButton[(int)ButtonType.NORMAL_AGIN_BT].OnClick += () => ButtonClick((int)ButtonType.NORMAL_AGIN_BT); //2.NormalGachaAgainBT
        m_rightButton[(int)ButtonType.TICKET_AGIN_BT].OnClick += () => ButtonClick((int)ButtonType.TICKET_AGIN_BT); //3.TicetGachaAgainBT



        //Rare gacha agin object
        m_rareGachaAginObj = new GameObject[4];                                 //0.Max

        //RareGachaAgainButton AgainObject
        m_rareGachaAginObj[(int)AginObjectType.AGIN_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_RareGachaAgain").gameObject;

        //HavePoint AgainObject
        m_rareGachaAginObj[(int)AginObjectType.POINT_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/Havejem").gameObject;

        //NotOpenButton Object
        m_rareGachaAginObj[(int)AginObjectType.BTN_NOT_OPEN] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_RareGachaAgain/S_NotOpen").gameObject;

        //NumberTextMesh Object
        m_rareGachaAginObj[(int)AginObjectType.NUMBER_TKTM] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_RareGachaAgain/Number").gameObject;



        //Normal gacha agin object
        m_normalGachaAginObj = new GameObject[4];                               //0.Max

        //NomalGachaAgainButton AgainObject
        m_normalGachaAginObj[(int)AginObjectType.AGIN_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_NormalGachaAgain").gameObject;

        //HavePoint AgainObject
        m_normalGachaAginObj[(int)AginObjectType.POINT_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/HaveFriendPoint").gameObject;

        //NotOpenButton Object
        m_normalGachaAginObj[(int)AginObjectType.BTN_NOT_OPEN] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_NormalGachaAgain/S_NotOpen").gameObject;

        //NumberTextMesh Object
        m_normalGachaAginObj[(int)AginObjectType.NUMBER_TKTM] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_NormalGachaAgain/Number").gameObject;



        //Ticket gacha agin object
        m_ticketGachaAginObj = new GameObject[4];                               //0.Max

        //TicetGachaAgainButton AgainObject
        m_ticketGachaAginObj[(int)AginObjectType.AGIN_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_TickeGachaAgain").gameObject;

        //HavePoint AgainObject
        m_ticketGachaAginObj[(int)AginObjectType.POINT_OBJ] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/HaveGachaTicket").gameObject;

        //NotOpenButton Object
        m_ticketGachaAginObj[(int)AginObjectType.BTN_NOT_OPEN] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_TickeGachaAgain/S_NotOpen").gameObject;

        //NumberTextMesh Object
        m_ticketGachaAginObj[(int)AginObjectType.NUMBER_TKTM] = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/DownObject/B_TickeGachaAgain/Number").gameObject;



        //BackButton Object
        m_backButtonObj = GameObject.Find("UICamera/RightAnchor/GachaResult_Right/UpObject/B_Back").gameObject;



        //Gacha Float Object
        m_gachaFloatObj = new GameObject[2];                                    //0.Max

        //RareGachaFloat
        m_gachaFloatObj[(int)GachaFloatObjectType.RARE]   = GameObject.Find("3DObject/GachaSubDirection/ReaGacha_Float").gameObject;

        //NormalGachaFloat
        m_gachaFloatObj[(int)GachaFloatObjectType.NORMAL] = GameObject.Find("3DObject/GachaSubDirection/NomalGacha_Float").gameObject;



        //Sewing pt object
        m_resultSewingPtObj = new GameObject[10];                               //0.Max

        // The three per-slot label arrays sit under the same Icon_{n} parents as m_dressIconObj,
        // so index i in each array refers to the same result slot. GachaResultView switches them
        // by dgdGf.
        for(int i = 0; i < m_resultSewingPtObj.Length; i++)                     //0.Max
        {
            //Count
            int count = i + 1;

            //Path
            string path = string.Format("UICamera/Anchor/GachaDirection/GachaResult/DressIcon/Icon_{0:D3}/F_SewingPt", count);

            //Store
            m_resultSewingPtObj[i] = GameObject.Find(path).gameObject;          //0.DressSewingPt(i)
        }



        //Improved pt object
        m_resultImprovedPtObj = new GameObject[10];                             //0.Max

        for(int i = 0; i < m_resultImprovedPtObj.Length; i++)                   //0.Max
        {
            //Count
            int count = i + 1;

            //Path
            string path = string.Format("UICamera/Anchor/GachaDirection/GachaResult/DressIcon/Icon_{0:D3}/F_ImprovedPt", count);

            //Store
            m_resultImprovedPtObj[i] = GameObject.Find(path).gameObject;        //0.DressImprovedPt(i)
        }



        //Sewing and improved object
        m_resultSewingNImprovedObj = new GameObject[10];                        //0.Max

        for(int i = 0; i < m_resultSewingNImprovedObj.Length; i++)              //0.Max
        {
            //Count
            int count = i + 1;

            //Path
            string path = string.Format("UICamera/Anchor/GachaDirection/GachaResult/DressIcon/Icon_{0:D3}/F_ResultImprove", count);

            //Store
            m_resultSewingNImprovedObj[i] = GameObject.Find(path).gameObject;   //0.DressImprpvedObj(i)
        }
    }

	/// <summary>
	/// Runs after every Awake and before the first Update, so the tutorial hold flag set here is in
	/// place before InitUpdate starts and checks it.
	/// </summary>
	private void Start()
	{
		
		GameObject soundObj;
		soundObj= GameObject.Find("SoundManager");
		m_soundManager = soundObj.GetComponent<BGMEffectManager>();
		// Starts the scene BGM by downloading it from the asset URL. The last two arguments are
		// passed to BGMEffectManager as they are.
		m_soundManager.BGMAudioDownloadAndPlayOfURL (SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, 
		                                             SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(28, 7), 
		                                             SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(28, 7),
		                                             true, 1);

		//Message event setting
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerUserMultiTap(false);

		// m_tutorialDialogStartFlg stays true unless a tutorial dialog opens below. InitUpdate
		// waits on it before starting the presentation, and TutorialDialogStart sets it back to
		// true when that dialog closes.
		m_tutorialDialogStartFlg = true;
		if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState !=0)
		{

			// The dialog opens only when three things hold: a tutorial is running, BitFlgBase[7]
			// is non-zero, and that bit is not yet set in g_tutorialDialogFlg.
			if(TutorialDialogTextData.BitFlgBase[7] != 0){
				if(!SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialDialogFlg, TutorialDialogTextData.BitFlgBase[7]))
				{
					m_tutorialDialogStartFlg = false;

					m_dialog0902.GetComponent<TutorialDialog>().Draw(7, TutorialDialogStart);
				}
			}

		}	
		// Used by makeTutorialGachaConnect, which runs from the tutorial result dialog.
		m_makeTutorialGachaMethodConnect = GameObject.Find("Connect").GetComponent<makeTutorialGachaMethodConnect>();
	}

	/// <summary>
	/// Inits the dress icon create.
	/// </summary>
	private void InitDressIconCreate()
	{

		//Dress icon position
		m_prDressIconPosition = new Vector3[10];
		// Local positions of the ten PR_DressIcon prefabs. They are mirrored left to right (x of
		// 0.75, 2 and 2.5 and their negatives) and run clockwise from the upper right, so index i
		// lands in result slot i.
		m_prDressIconPosition[0] = new Vector3(  0.75f,  2.2f, 0.0f);
		m_prDressIconPosition[1] = new Vector3(  2f,    1.25f, 0.0f);
		m_prDressIconPosition[2] = new Vector3(  2.5f, -0.08f, 0.0f);
		m_prDressIconPosition[3] = new Vector3(  2f,   -1.4f,  0.0f);
		m_prDressIconPosition[4] = new Vector3(  0.75f, -2.4f, 0.0f);
		m_prDressIconPosition[5] = new Vector3( -0.75f, -2.4f, 0.0f);
		m_prDressIconPosition[6] = new Vector3( -2f,   -1.4f,  0.0f);
		m_prDressIconPosition[7] = new Vector3( -2.5f, -0.08f, 0.0f);
		m_prDressIconPosition[8] = new Vector3( -2f,    1.25f, 0.0f);
		m_prDressIconPosition[9] = new Vector3( -0.75f, 2.2f, 0.0f);
		
		// Creates one prefab per slot whether or not the response fills it. Both dictionaries are
		// keyed by slot index, and Dictionary.Add throws if a key is added twice.
		for(int i = 0; i < m_dressIconObj.Length; i++)
		{
			//Instantiate
			m_prDressIcon.Add(i, Instantiate((GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon"), Vector3.zero, m_dressIconObj[i].transform.rotation) as GameObject);
			
			//Parent
			m_prDressIcon[i].transform.SetParent(m_dressIconObj[i].transform);
			// The instance is renamed to drop Unity's (Clone) suffix. The local position is set
			// after SetParent, so it is relative to the slot.
			m_prDressIcon[i].name = "PR_DressIcon";
			m_prDressIcon[i].transform.localPosition = m_prDressIconPosition[i];
			
			//Store component
			m_dressIconManager.Add(i, m_prDressIcon[i].GetComponent<DressIconManager>());
		}
	}

	/// <summary>
	/// Inits the dress manager.
	/// </summary>
	private void InitDressManager()
	{
		// Called once, from the first Update. Only slots below the item count are set up. Each
		// LoadStart registers DressLoadEvent, and InitUpdate compares the resulting count with
		// m_connectDressData.Count before the presentation starts.
		for(int i = 0; i < m_gachaMainIcon.Length; i++)
		{
			int count = i;

			if(m_gachaRunResponse.grresDgd.Length > count)
			{
				//Init
				m_dressIconManager[count].Init(m_connectDressData[count]);

				//Like mark
				m_dressIconManager[count].DefaultDraw(0, true);

				//LoadStart
				m_dressIconManager[count].LoadStart(DressLoadEvent);

				//Holding button setting
				m_dressIconManager[count].HoldButtonSetting(0, null);
			}
		}
	}

	
	/// <summary>
	/// Inits the gacha main icon.
	/// </summary>
	private void InitGachaMainIcon()
	{
		// Icons are added in slot order and only while i is below the item count, so list position
		// i matches slot i. Slots beyond the item count are deactivated instead and get no
		// Gacha3dIcon.
		m_gacha3dIconScripts = new List<Gacha3dIcon>();
		m_gacha3dIconScripts.Clear();
		
		for(int i=0;i<m_gachaMainIcon.Length;i++)
		{
			if(m_gachaRunResponse.grresDgd.Length > i)
			{
				//3dIcon script add
				m_gacha3dIconScripts.Add(m_gachaMainIcon[i].AddComponent<Gacha3dIcon>());
				
				m_gacha3dIconScripts[i].Init(i, m_gachaRunResponse.grresDgd[i]);
				
				// The tens digit of grresGer picks the chit sprite: 12 gives 1 and the first
				// sprite, and 35 gives 3 and the third. A value below 10 or of 50 and up matches
				// no case and leaves the sprite as it was.
				switch(m_gachaRunResponse.grresGer[i] / 10)
				{
				case 1://Normal
					m_gachaOrderTkSp[i].SetSprite("Gacha_Chit_001_S");
					break;
				case 2://Rare
					m_gachaOrderTkSp[i].SetSprite("Gacha_Chit_002_S");
					break;
				case 3://SR
					m_gachaOrderTkSp[i].SetSprite("Gacha_Chit_003_S");
					break;
				case 4://SSR
					m_gachaOrderTkSp[i].SetSprite("Gacha_Chit_004_S");
					break;
				default:
					break;
				}

				int greatDataValue = 0;
				// Same tens rule as for ddRe. For example, grresGer 41 gives 4. m_rareNumber is
				// later used as an index into m_gachaOrderAniTypeText, so it is capped at 5.
				if(m_gachaRunResponse.grresGer[i] >= 10)
				{
					greatDataValue = m_gachaRunResponse.grresGer[i] / 10;
				}
				else
				{
					greatDataValue = m_gachaRunResponse.grresGer[i];
				}


				// m_rareNumber keeps the highest tier across all filled slots. It starts at 0, so
				// if every grresGer is 0 the order step plays the WAIT clip.
				if(greatDataValue > m_rareNumber)
				{
					m_rareNumber = Mathf.Min(greatDataValue, m_gachaOrderAniTypeText.Length - 1);
				}
			}
			else
			{
				m_gachaMainIcon[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Dresses the load event.
	/// </summary>
	private void DressLoadEvent()
	{
		// Counts completed DressIconManager loads. InitUpdate waits until this reaches the number
		// of items.
		m_dressLoadCount++;
	}

	/// <summary>
	/// Three parts run every frame: the SE cue timer, a one-time start of InitUpdate while
	/// m_startFlag is false, and, once started, the timed steps followed by the one-by-one reveal.
	/// </summary>
	private void Update()
	{
		if (m_soundPlayStartFlag) 
		{
			m_soundNowTime+=Time.deltaTime;

			// The first skip tap sets m_soundCheckFlag, after which none of the remaining cues
			// play.
			if(!m_soundCheckFlag)
			{
				// Cases 1 to 3 do the same work for their index. Each plays its cue once
				// m_soundNowTime passes the offset, then moves on. For example, cue 1 at 4.5 s
				// plays on the first frame after 4.5 s, because the test is strictly greater than.
				switch(m_soundPlayIndex)
				{
				case 1:

					if(m_soundNowTime > m_soundPlayTime[m_soundPlayIndex])
					{
						Debug.Log ("m_soundPlayIndex >> " + SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (m_soundPlayNumber[m_soundPlayIndex]));
						m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(m_soundPlayNumber[m_soundPlayIndex]), false, 100, 0);
						
						m_soundPlayIndex++;
					}
					
					break;
				case 2:

					if(m_soundNowTime > m_soundPlayTime[m_soundPlayIndex])
					{
						Debug.Log ("m_soundPlayIndex >> " + SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (m_soundPlayNumber[m_soundPlayIndex]));
						m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(m_soundPlayNumber[m_soundPlayIndex]), false, 100, 0);

						m_soundPlayIndex++;
					}
					
					break;
				case 3://RARE以上だけ鳴らす

					if(m_soundNowTime > m_soundPlayTime[m_soundPlayIndex])
					{
						Debug.Log ("m_soundPlayIndex >> " + SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (m_soundPlayNumber[m_soundPlayIndex]));
						m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(m_soundPlayNumber[m_soundPlayIndex]), false, 100, 0);

						m_soundPlayIndex++;
					}
					
					break;
				default:
					break;
				}

			}



		}


		// m_dressLoadFlag makes this branch run once. While InitUpdate is still waiting,
		// m_startFlag stays false and this path does nothing more.
		if(!m_startFlag)
		{
			if(!m_dressLoadFlag)
			{
				//DressSetting
				InitDressManager();
				
				m_dressLoadFlag = true;

				
				//Coroutine
				StartCoroutine(InitUpdate());
			}
		}
		else
		{
			// The steps below are independent timers that started together. A step fires on the
			// first frame its elapsed time reaches its wait, then sets its flag so it never fires
			// again.
			if(!m_aniStartFlag[(int)TimeType.ORDER])
			{
				m_nowTime[(int)TimeType.ORDER] += Time.deltaTime;
				
				if(m_nowTime[(int)TimeType.ORDER] >= m_waitTime[(int)TimeType.ORDER])
				{
					Debug.Log(m_gachaOrderAniTypeText[m_rareNumber]);
					m_aniStartFlag[(int)TimeType.ORDER] = true;
					
					// m_rareNumber indexes the order clip table directly, so tier 4 plays
					// GachaOrder_SSR_AN.
					m_animator[(int)AnimatorType.ORDER_AC].Play(m_gachaOrderAniTypeText[m_rareNumber]);
				}
			}

			// The PROMOTION step is marked done at 7.5 s either way; the promotion clip plays only
			// when grresPuf is 1.
			if(!m_aniStartFlag[(int)TimeType.PROMOTION])
			{
				m_nowTime[(int)TimeType.PROMOTION] += Time.deltaTime;
				
				if(m_nowTime[(int)TimeType.PROMOTION] >= m_waitTime[(int)TimeType.PROMOTION])
				{
					if(m_gachaRunResponse.grresPuf == 1)
					{
						Debug.Log("m_gachaSubPromotionAniTypeText : " + m_rareNumber + ", " + m_dressRareNumber);
						m_aniStartFlag[(int)TimeType.PROMOTION] = true;
						
						m_animator[(int)AnimatorType.SUB_PROMOTION].Play(m_gachaSubPromotionAniTypeText[(int)GachaSubPromotionAniType.IN]);
					}
					else
					{
						Debug.Log("m_gachaSubPromotionAniTypeText : " + m_rareNumber + ", " + m_dressRareNumber);
						m_aniStartFlag[(int)TimeType.PROMOTION] = true;
					}
				}
			}
			
			// At 9.5 s the WAVE step sets its flag and logs the wave clip chosen from
			// m_rareNumber. For tier 2 that is GachaWave_002_AN.
			if(!m_aniStartFlag[(int)TimeType.WAVE])
			{
				m_nowTime[(int)TimeType.WAVE] += Time.deltaTime;
				
				if(m_nowTime[(int)TimeType.WAVE] >= m_waitTime[(int)TimeType.WAVE])
				{
					m_aniStartFlag[(int)TimeType.WAVE] = true;
					
					if(m_rareNumber >= 3)
					{
						Debug.Log(m_waveAniTypeText[(int)WaveAniType.SR]);
					}
					else if(m_rareNumber >= 2)
					{
						Debug.Log(m_waveAniTypeText[(int)WaveAniType.R]);
					}
					else
					{
						Debug.Log(m_waveAniTypeText[(int)WaveAniType.WAIT]);
					}
				}
			}

			if(!m_aniStartFlag[(int)TimeType.ICON])
			{
				m_nowTime[(int)TimeType.ICON] += Time.deltaTime;

				if(m_nowTime[(int)TimeType.ICON] >= m_waitTime[(int)TimeType.ICON])
				{
					Debug.Log(m_gachaIconAniTypeText[(int)GachaIconAniType.ONE]);
					m_aniStartFlag[(int)TimeType.ICON] = true;

                    // Only slots with data own a Gacha3dIcon, so the test against
                    // m_connectDressData.Count keeps the index inside m_gacha3dIconScripts.
                    for (int i=0;i<m_gachaMainIcon.Length;i++)
					{

						if(m_connectDressData.Count > i)
						{
							m_gacha3dIconScripts[i].SetView();
						}
						
					}

					// The main animator switches to the skip clip here even without a tap, and SE
					// 18 plays. OnFingerDown plays the same pair when a tap skips to this stage.
					m_animator[(int)AnimatorType.MAIN_AC].Play(m_mainCachaAniTypeText[(int)MainGachaAniType.SKIP]);

					Debug.Log ("SoundManager SE : 18 - Play");
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(18), false, 100, 0);

				}
			}

			
			// When this step fires at 13.8 s the 3D icons are hidden. From the next frame the else
			// branch runs the one-by-one reveal.
			if(!m_aniStartFlag[(int)TimeType.ONE_BY_ONE])
			{
				
				m_nowTime[(int)TimeType.ONE_BY_ONE] += Time.deltaTime;
				
				if(m_nowTime[(int)TimeType.ONE_BY_ONE] >= m_waitTime[(int)TimeType.ONE_BY_ONE])
				{
					m_aniStartFlag[(int)TimeType.ONE_BY_ONE] = true;
					
					for(int i=0;i<m_gachaMainIcon.Length;i++)
					{
						m_gachaMainIcon[i].SetActive(false);
					}
				}
			}
			else
			{
				
				// Starts the reveal. This branch needs the one-by-one object inactive and items
				// remaining, which is only true before the first item. The object then stays
				// active through every item, and once the last item closes m_oneByOneCount equals
				// m_dressSp.Count.
				if(!m_gachaOneByOneObj.activeInHierarchy && m_oneByOneCount < m_dressSp.Count)
				{
					
					Debug.Log(m_oneByOneCount + " -> " + m_dressSp.Count);
					m_oneByOneCount = 0;
					
					// The object starts 200 units to the right. OneByOnePositionSetting moves it
					// to the origin 0.1 s later, and from then on taps on it are accepted.
					m_gachaOneByOneObj.transform.localPosition = new Vector3(200,0,0);
					m_gachaOneByOneObj.SetActive(true);
					// Sprites and dress data are keyed by sorted position, while grresGer is read
					// through m_index, the item's position in the original response.
					m_gachaOneByOneScript.Init(m_dressSp[m_oneByOneCount], m_charSp[m_oneByOneCount], m_oneByOneDressData[m_oneByOneCount], m_gachaRunResponse.grresGer[m_oneByOneData[m_oneByOneCount].m_index], false);
					StartCoroutine(OneByOnePositionSetting());
					
					m_oneByOneCount++;
					
				}
				
				//Gacha on
				else if(m_gachaOneByOneObj.activeInHierarchy)
				{
					// ONE_BY_NEXT measures how long the current item has been on screen.
					m_nowTime[(int)TimeType.ONE_BY_NEXT] += Time.deltaTime;
					
					if(m_oneByOneCount < m_dressSp.Count)
					{
						// Both conditions are needed: the minimum display time from m_waitTime,
						// and GachaOneByOne reporting that the item's animation has ended. With
						// grresPuf 0, an item whose animation ends after 2 s still waits until 2.7
						// s.
						if(m_nowTime[(int)TimeType.ONE_BY_NEXT] >= m_waitTime[(int)TimeType.ONE_BY_NEXT]
						   && m_gachaOneByOneScript.GetAnimatorEndFlag())
						{
							Debug.Log(m_oneByOneCount + " -> " + m_dressSp.Count);
							m_gachaOneByOneObj.SetActive(false);
							// The object is toggled off and on before Init loads the next item.
							// The timer and both tap flags are reset so the new item starts fresh.
							m_gachaOneByOneObj.SetActive(true);
							m_gachaOneByOneScript.Init(m_dressSp[m_oneByOneCount], m_charSp[m_oneByOneCount], m_oneByOneDressData[m_oneByOneCount], m_gachaRunResponse.grresGer[m_oneByOneData[m_oneByOneCount].m_index], false);
							m_nowTime[(int)TimeType.ONE_BY_NEXT] = 0;
							
							m_oneByOneCount++;
							
							m_oneByOneClickFlag = false;
							m_oneByOneNextFlag  = false;
						}
					}
					else
					{
						// After the last item, the same two conditions close the reveal.
						// m_resultStartFlag keeps GachaResultView from running twice and also
						// stops OnFingerDown from handling reveal taps.
						if(!m_resultStartFlag)
						{
							if(m_nowTime[(int)TimeType.ONE_BY_NEXT] >= m_waitTime[(int)TimeType.ONE_BY_NEXT]
							   && m_gachaOneByOneScript.GetAnimatorEndFlag())
							{
								m_resultStartFlag = true;
								
								m_gachaOneByOneObj.SetActive(false);
								
								//GachaResultView
								GachaResultView();
							}
						}
						
					}
					
					
					
				}
				
			}
			
		}
	}
	
	
	
	/// <summary>
	/// Delays the move by 0.1 s. m_oneByOnePosSettingFlag is not cleared again, so after the first
	/// item it no longer holds back taps.
	/// </summary>
	private IEnumerator OneByOnePositionSetting()
	{
		yield return new WaitForSeconds(0.1f);
		
		m_gachaOneByOneObj.transform.localPosition = new Vector3(0,0,0);
		m_oneByOnePosSettingFlag = true;
	}
	
	
	/// <summary>
	/// Gachas the result view.
	/// </summary>
	private void GachaResultView()
	{
        // Outside the tutorial the again buttons appear at once. During the tutorial, the tutorial
        // dialog opened at the end of this method is shown instead.
        if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
        {
            //再抽選ボタンアクティブ
            ViewAginButton();
        }
        
        
		m_gachaResultObj.SetActive(true);
		
		// Slots without an item are hidden. Filled slots use m_connectDressData's order, which
		// matches grresDgd, so slot i shows response item i.
		for(int i = 0; i < m_gachaMainIcon.Length; i++)
		{
			if(m_connectDressData.Count > i)
			{
				m_dressIconObj[i].SetActive(true);
				
				Debug.Log("[GachaResultView] : " + i + " -> " + m_gachaRunResponse.grresDgd[i].dgdGf);
				// dgdGf picks one label. 0 hides all three. 1 shows ddDsr as +N on the sewing
				// label, so 100 reads +100. 2 shows the improve frame with dgdGp as +Npt. Any
				// other value leaves the labels as they were.
				switch(m_gachaRunResponse.grresDgd[i].dgdGf)
				{
				case 0://非表示
					m_resultSewingNImprovedObj[i].SetActive(false);
					m_resultImprovedPtObj[i].SetActive(false);
					m_resultSewingPtObj[i].SetActive(false);
					break;
				case 1://裁縫-> ex: +100裁縫pt
					m_resultSewingNImprovedObj[i].SetActive(false);
					m_resultImprovedPtObj[i].SetActive(false);
					m_resultSewingPtObj[i].SetActive(true);

					m_resultSewingPtObj[i].GetComponent<tk2dTextMesh>().text = "+" + m_gachaRunResponse.grresDgd[i].ddDsr;
					break;
				case 2://改造-> ex: +100改造pt
					m_resultSewingNImprovedObj[i].SetActive(true);
					m_resultSewingPtObj[i].SetActive(false);
					m_resultImprovedPtObj[i].SetActive(true);

					m_resultImprovedPtObj[i].GetComponent<tk2dTextMesh>().text = "+" + m_gachaRunResponse.grresDgd[i].dgdGp + "pt";
					break;
				}
			}
			else
			{
				m_dressIconObj[i].SetActive(false);
			}
		}
		
		// The right panel slides in after the slots are filled.
		m_animator[(int)AnimatorType.RESULT_RIGHT_AC].Play(m_resultRightAniTypeText[(int)ResultRightAniType.IN]);
		
		
		if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState !=0)
		{
			m_dialog0903.GetComponent<TutorialGachaDialog>().Draw(m_gachaRunResponse.grresDgd, GachaRunAginConnect, makeTutorialGachaConnect);
			
		}
	}


	/// <summary>
	/// メイン処理の動画が終了し、3dIconの表示が終了したらtrueになる
	/// </summary>
	/// <returns><c>true</c>, if 3d icon setting flag was checked, <c>false</c> otherwise.</returns>
	private bool CheckGacha3DSettingFlag()
	{
		// Returns true only when every Gacha3dIcon reports m_newMarkSettingFlag. With no icons the
		// loop never runs and the result is true. InitUpdate polls this once per frame.
		bool checkFlag = true;
	
		for(int i=0;i<m_gacha3dIconScripts.Count;i++)
		{
			if(!m_gacha3dIconScripts[i].m_newMarkSettingFlag)
			{
				checkFlag = false;
			}
		}
		
		return checkFlag;
	}

	/// <summary>
	/// Init the update.
	/// </summary>
	private IEnumerator InitUpdate()
	{
		//Wait Timer Init
		for(int i=0;i<m_nowTime.Length;i++)
		{
			// The timers are zeroed here, but Update advances them only after m_startFlag becomes
			// true at the end of this coroutine. All steps therefore count from that point.
			m_nowTime[i] = 0;
		}

		//Download
		for(int i = 0; i < m_oneByOneData.Count; i ++)
		{
			// Each item gets one dress texture, chosen by ddDi and part type ddPt, and one
			// character texture, chosen by ddIi with skin 1. Both are keyed by sorted position i.
			DressDownload(i, m_oneByOneData[i].m_dressData.ddDi, m_oneByOneData[i].m_dressData.ddPt);
			CharDownload (i, m_oneByOneData[i].m_dressData.ddIi, 1);
		}


		//wait data load
		while(m_dressLoadCount < m_connectDressData.Count
			|| m_dressSp.Count < m_oneByOneData.Count
			|| m_charSp.Count < m_oneByOneData.Count
			) 
		{
			// Polls once per frame until three things hold: every result icon has loaded, and both
			// sprite dictionaries hold an entry for every item.
			yield return null;
		}

		//View setting
		m_gachaResultObj.SetActive(false);
		// Both panels stay hidden until the reveal and GachaResultView turn them on.
		m_gachaOneByOneObj.SetActive(false);

		//Setting Wait
		while(!CheckGacha3DSettingFlag())
		{
			yield return null;
		}


		//Flag off
		FadeInOut.SceneChangeWaitFlagSetting(false);

		// Holds here while the tutorial dialog opened in Start is still showing.
		while(!m_tutorialDialogStartFlg)
		{
			yield return null;
		}


		// Starts the main clip and the matching float clip. Any m_state other than 1 or 2 plays
		// neither.
		switch(m_state)
		{
		case 1://Normal
			
			Debug.Log("NORMAL ===================================");
			m_animator[(int)AnimatorType.MAIN_AC].Play(m_mainCachaAniTypeText[(int)MainGachaAniType.NORMAL]);
			m_animator[(int)AnimatorType.NORMAL_FLOAT].Play(m_gachaFloatAniTypeText[(int)GachaFloatAniType.NORMAL]);
			
			
			
			break;
		case 2://Rare
			
			Debug.Log("RARE ===================================");
			m_animator[(int)AnimatorType.MAIN_AC].Play(m_mainCachaAniTypeText[(int)MainGachaAniType.RARE]);
			m_animator[(int)AnimatorType.RARE_FLOAT].Play(m_gachaFloatAniTypeText[(int)GachaFloatAniType.RARE]);
			
			
			
			break;
        default:
            break;
		}


		// Cue 0 plays here at time zero. Setting the index to 1 hands the remaining cues to
		// Update.
		Debug.Log ("m_soundPlayIndex >> " + SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (m_soundPlayNumber[m_soundPlayIndex]));

		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(m_soundPlayNumber[m_soundPlayIndex]), false, 100, 0);

		m_soundPlayStartFlag = true;
		m_soundPlayIndex  = 1;
		
		// Setting m_startFlag last starts the step timers in Update and lets OnFingerDown react.
		m_startFlag = true;
		
		Debug.Log("Start");
	}

	/// <summary>
	/// Sets the animation stop.
	/// </summary>
	private void SetAnimationStop()
	{
		// Every step is marked done, including ONE_BY_ONE. On the next frame Update therefore goes
		// straight to the one-by-one reveal. Because the ONE_BY_ONE step no longer fires, the
		// icons are hidden here.
		for(int i=0;i<m_aniStartFlag.Length;i++)
		{
			m_aniStartFlag[i] = true;
		}

		// The ONE_BY_ONE step is marked done above, so the 3D icons are hidden here instead.
		for(int i=0;i<m_gachaMainIcon.Length;i++)
		{
			m_gachaMainIcon[i].SetActive(false);
		}
		
		m_animator[(int)AnimatorType.MAIN_AC].Play(m_mainCachaAniTypeText[(int)MainGachaAniType.END]);
		// The icon animator is stopped and disabled, while the main and order animators are sent
		// to their END and WAIT clips.
		m_animator[(int)AnimatorType.MAIN_ICON_AC].StopPlayback();
		m_animator[(int)AnimatorType.MAIN_ICON_AC].enabled = false;
		m_animator[(int)AnimatorType.ORDER_AC].Play(m_gachaOrderAniTypeText[(int)GachaOrderAniType.WAIT]);
	}

	/// <summary>
	/// Chars the download.
	/// </summary>
	/// <param name="argIndex">Argument index.</param>
	/// <param name="argCharNumber">Argument char number.</param>
	/// <param name="argSkinNum">Argument skin number.</param>
	/// <param name="argVer">Argument ver.</param>
	private void CharDownload(int argIndex, int argCharNumber, int argSkinNum, int argVer = 1)
	{
		// The key is added with null first and then filled with the load handle, and
		// Dictionary.Add throws if the index is already present. CharDownloadEvent reads the
		// handle back through the captured index.
		m_charAssetBundleData.Add(argIndex, null);
		m_charAssetBundleData[argIndex] = m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
		                                                                 SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(25, argCharNumber, argSkinNum),
		                                                                 SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(25, argCharNumber, argSkinNum), 
		                                                                 argVer, () => { CharDownloadEvent(argIndex); });
	}

	/// <summary>
	/// Chars the download event.
	/// </summary>
	private void CharDownloadEvent(int argIndex)
	{
		// Builds a sprite covering the whole texture with a centred pivot and stores it under the
		// item index, where InitUpdate counts it. It then releases the bundle asset by id.
		Debug.Log("[CharDownloadEvent] (" + argIndex + ") : " + m_charAssetBundleData[argIndex]._error);
		
		Texture2D tex = (Texture2D)m_charAssetBundleData[argIndex]._asset;
		Sprite sp = Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		m_charSp.Add(argIndex, sp);
		
		
		//Remove
		m_assetBundleManager.RemoveAsset(m_charAssetBundleData[argIndex]._id);
	}

	/// <summary>
	/// Dresses the download.
	/// </summary>
	/// <param name="argIndex">Argument index.</param>
	/// <param name="argDressNumber">Argument Dress number.</param>
	/// <param name="argPartType">Argument part type.</param>
	/// <param name="argVer">Argument ver.</param>
	private void DressDownload(int argIndex, int argDressNumber, int argPartType, int argVer = 1)
	{
		// Each part type maps to its own asset category for GetAssetFileName and
		// GetPrefabFilename. NON or any other value starts no load and leaves the entry null.
		// Dress textures load through BeginLoadNoCache, while character textures use BeginLoad.
		m_assetBundleData.Add(argIndex, null);
		
		
		switch(argPartType)
		{
			case (int)PartsType.HEAD:
				
				m_assetBundleData[argIndex] = m_assetBundleManager.BeginLoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(19, argDressNumber), 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(19, argDressNumber), 
				                                                            argVer,() => { DressDownloadEvent(argIndex); });
				
				break;
			case (int)PartsType.BODY:
				
				Debug.Log(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(18, argDressNumber));
				m_assetBundleData[argIndex] = m_assetBundleManager.BeginLoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(18, argDressNumber), 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(18, argDressNumber), 
				                                                            argVer, () => { DressDownloadEvent(argIndex); });
				
				break;
			case (int)PartsType.LEG:
				
				m_assetBundleData[argIndex] = m_assetBundleManager.BeginLoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(20, argDressNumber), 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(20, argDressNumber), 
				                                                            argVer, () => { DressDownloadEvent(argIndex); });
				
				break;
			case (int)PartsType.SHOES:
				
				m_assetBundleData[argIndex] = m_assetBundleManager.BeginLoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(21, argDressNumber), 
				                                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(21, argDressNumber), 
				                                                            argVer, () => { DressDownloadEvent(argIndex); });
				
				break;
		}
	}

	/// <summary>
	/// Dresses the download event.
	/// </summary>
	private void DressDownloadEvent(int argIndex)
	{
		// Same steps as CharDownloadEvent: sprite from the full texture with a centred pivot,
		// stored in m_dressSp under the item index, then the asset is released.
		Debug.Log("name = " + m_assetBundleData[argIndex]._asset_name);
		
		Texture2D tex = (Texture2D)m_assetBundleData[argIndex]._asset;
		Sprite sp = Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		m_dressSp.Add(argIndex, sp);
		
		
		//Remove
		m_assetBundleManager.RemoveAsset(m_assetBundleData[argIndex]._id);
	}

	/// <summary>
	/// Buttons the click.
	/// </summary>
	private void ButtonClick(int argButtonType)
	{
		// Each again button first checks m_notAginGachaFlag, which ViewAginButton set. If the draw
		// is affordable it reruns the draw; otherwise rare draws offer a gem purchase, and normal
		// and ticket draws show a message.
		switch(argButtonType)
		{
		case (int)ButtonType.BACK_BT:

			Debug.Log("Back button click");

			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);

			FadeInOut.SceneChangeWaitFlagSetting(true);
			
			// Back fades to the Gacha scene; the wait flag is set first so the fade waits for it.
			FadeInOut.LoadSceneFade("Gacha", 0.5f, Color.white);

			break;
		case (int)ButtonType.RARE_AGIN_BT:
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			Debug.Log("Rare Agin button click");

			//Check
			if(!m_notAginGachaFlag)
			{
				// Reruns the same draw with the parameters kept in g_gachaRunData.
				GachaRunAginConnect();
			}
			else
			{
				//question dialog
				m_buyQuestionDialog.DrawDialogBuySakuraJemQuestion(m_gachaRunResponse.grresId.idInu, false, BuyQuestionOKEvent, null);
				
			}
			break;
		case (int)ButtonType.NORMAL_AGIN_BT:
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			Debug.Log("Normal Agin button click");
			//Check
			if(!m_notAginGachaFlag)
			{
				GachaRunAginConnect();
			}
			else
			{
				m_messageDialog.DrawDialog(DialogTextData.TextData[154], null, null);
			}
			break;
		case (int)ButtonType.TICKET_AGIN_BT:
			Debug.Log("Ticket Agin button click");

			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);

			//Check
			if(!m_notAginGachaFlag)
			{
				GachaRunAginConnect();
			}
			else
			{
				m_messageDialog.DrawDialog(DialogTextData.TextData[155], null, null);
			}
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Buys the question OK event.
	/// </summary>
	private void BuyQuestionOKEvent()
	{
		// The shop request is sent with argFlag true; its completion opens the gem purchase
		// dialog.
		GachaShopMethodConnect(true);
	}

	/// <summary>
	/// Gachas the run agin connect.
	/// </summary>
	private void GachaRunAginConnect()
	{
		//Set connect data
		m_gachaRunMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		// The request repeats the previous draw's parameters from g_gachaRunData. For a normal
		// draw, ViewAginButton may have lowered greqIc in it. The same values are then copied into
		// a new GachaRunData and stored back as g_gachaRunData.
		m_gachaRunMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_gachaRunMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_gachaRunMethodConnect.m_data.greqBt = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqBt;
		m_gachaRunMethodConnect.m_data.greqIc = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqIc;

		m_gachaRunMethodConnect.m_data.greqSop= SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqSop;

		m_gachaRunMethodConnect.m_data.greqGi = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqGi;
		m_gachaRunMethodConnect.m_data.greqIt = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqIt;
		m_gachaRunMethodConnect.m_data.greqIi = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqIi;
		m_gachaRunMethodConnect.m_data.greqInu= SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData.greqInu;

		// tmpData is never created with new, so GachaRunData must be a struct, and all of its
		// fields must be set before it is assigned below.
		GlobalManager.GachaRunData tmpData;

		tmpData.greqGi = m_gachaRunMethodConnect.m_data.greqGi;
		tmpData.greqBt = m_gachaRunMethodConnect.m_data.greqBt;
		tmpData.greqIt = m_gachaRunMethodConnect.m_data.greqIt;
		tmpData.greqIi = m_gachaRunMethodConnect.m_data.greqIi;
		tmpData.greqIc = m_gachaRunMethodConnect.m_data.greqIc;
		tmpData.greqInu = m_gachaRunMethodConnect.m_data.greqInu;
		tmpData.greqSop = m_gachaRunMethodConnect.m_data.greqSop;

		SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData = tmpData;

		//Connect
		m_gachaRunMethodConnect.connect(GachaRunAginConnectEndEvent, true);
	}

	/// <summary>
	/// Gachas the run agin connect end event.
	/// </summary>
	private void GachaRunAginConnectEndEvent()
	{
		//Json data store
		m_gachaRunResponse = new GachaRunResponse ();
		// When state is "0", a NORMAL or RARE reply is stored as g_jsonData and the scene reloads
		// itself, so the next Awake reads that reply. The value pushed to g_oldScene is 8 for
		// normal and 9 for rare. A NON reply, or any other state, is only logged.
		m_gachaRunResponse.setData (m_gachaRunMethodConnect.resultData);

		if(m_gachaRunResponse.state == "0")
		{
			switch(m_gachaRunResponse.grresGt)
			{
				case (int)GachaType.NON :
				Debug.Log("GachaRun : Error 0");
					break;
				case (int)GachaType.NORMAL:
					SingletonMonoBehaviour<GlobalManager>.Instance.g_jsonData = m_gachaRunMethodConnect.resultData;
					SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add(8);//Gacha start normal
					FadeInOut.SceneChangeWaitFlagSetting(true);
					FadeInOut.LoadSceneFade("GachaDirection", 0.5f, Color.white);
					break;
				case (int)GachaType.RARE:
					SingletonMonoBehaviour<GlobalManager>.Instance.g_jsonData = m_gachaRunMethodConnect.resultData;
					SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add(9);//Gacha start rare
					FadeInOut.SceneChangeWaitFlagSetting(true);
					FadeInOut.LoadSceneFade("GachaDirection", 0.5f, Color.white);
					break;
			}
		}
		else
		{
			Debug.Log("GachaRun : Error " + m_gachaRunResponse.state);
		}
	}

	/// <summary>
	/// Views the agin button.
	/// </summary>
	private void ViewAginButton()
	{
		// _data is a copy of g_gachaRunData. Changes to it take effect only where it is stored
		// back. greqBt 0 picks the rare or normal group by m_state; 3 picks the ticket group.
		GlobalManager.GachaRunData _data = SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData;

		if(_data.greqBt == 0)//Gacha
		{
			switch(m_state)
			{
			case 2://Rare
				
				for(int i=0;i<m_rareGachaAginObj.Length;i++)
				{
					m_rareGachaAginObj[i].SetActive(true);
				}

				//消費必要祭事量
				int grsNum = _data.greqInu * _data.greqIc;

				// The cost is the unit price times the draw count: greqInu 50 and greqIc 10 give
				// 500. Holding 400 sets m_notAginGachaFlag and shows the not-open overlay, so the
				// button then opens the buy question dialog instead.
				if(m_gachaRunResponse.grresId.idInu < grsNum)
				{
					m_notAginGachaFlag = true;
					m_rareGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(true);
				}
				else
				{
					m_notAginGachaFlag = false;
					m_rareGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(false);
				}
				
				m_rareGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("F_JemExpenditure").GetComponent<tk2dTextMesh>().text = "" + grsNum;
				
				if(_data.greqIc == 1)
				{
					m_rareGachaAginObj[(int)AginObjectType.NUMBER_TKTM].GetComponent<tk2dTextMesh>().text = "" + _data.greqIc;
				}
				else
				{
					m_rareGachaAginObj[(int)AginObjectType.NUMBER_TKTM].GetComponent<tk2dTextMesh>().text = "" + _data.greqIc;
				}
				
				m_rareGachaAginObj[(int)AginObjectType.POINT_OBJ].transform.FindChild("F_HavePonit").GetComponent<TextMesh>().text = "" + m_gachaRunResponse.grresId.idInu;
				
				break;
			case 1://Normal
				
				for(int i=0;i<m_normalGachaAginObj.Length;i++)
				{
					m_normalGachaAginObj[i].SetActive(true);
				}
				
				//消費必要純金量
				int grsNum2 = _data.greqInu * _data.greqIc;
				
				int grsNum2Buy = 0;
				// A normal draw is blocked only when the player cannot afford even one unit.
				// Multi-draws are resized to fit below.
				if(m_gachaRunResponse.grresId.idInu < _data.greqInu)
				{
					m_notAginGachaFlag = true;
					m_normalGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(true);

					Debug.Log ("[1]");
				}
				else if(_data.greqIc != 1)
				{
					// Affordable draws are held divided by unit, capped at 10. For example, held
					// 1300 with unit 200 gives 6. If the request asked for 10, greqIc becomes 6
					// and the shown cost 1200, and the lowered count is written back to
					// GlobalManager for the next request.
					grsNum2Buy = (int)(m_gachaRunResponse.grresId.idInu / _data.greqInu);
					
					if(grsNum2Buy > 10)
					{
						grsNum2Buy = 10;
					}
						
					if(_data.greqIc != grsNum2Buy)
					{
						if(grsNum2 > 0)
						{
							grsNum2 = _data.greqInu * grsNum2Buy;
							_data.greqIc = grsNum2Buy;

							SingletonMonoBehaviour<GlobalManager>.Instance.g_gachaRunData = _data;

							m_normalGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(false);

							Debug.Log ("[2]");
						}
						else
						{
							m_notAginGachaFlag = true;
							m_normalGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(true);

							Debug.Log ("[3]");
						}
					}
					else
					{
						m_normalGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(false);
						
						Debug.Log ("[4]");
					}

				}
				else
				{
					m_normalGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(false);

					Debug.Log ("[5]");
				}

				// Shows the cost computed above, which is the lowered total when the count was
				// reduced.
				m_normalGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>().text = "" + grsNum2;

				if(_data.greqIc == 1)
				{
					m_normalGachaAginObj[(int)AginObjectType.NUMBER_TKTM].GetComponent<tk2dTextMesh>().text = "" + _data.greqIc;
				}
				else
				{
					m_normalGachaAginObj[(int)AginObjectType.NUMBER_TKTM].GetComponent<tk2dTextMesh>().text = "" + _data.greqIc;
				}
				
				m_normalGachaAginObj[(int)AginObjectType.POINT_OBJ].transform.FindChild("F_HavePonit").GetComponent<TextMesh>().text = "" + m_gachaRunResponse.grresId.idInu;
				
				break;
			}
		}
		else if(_data.greqBt == 3)//TicketGacha
		{
			for(int i=0;i<m_ticketGachaAginObj.Length;i++)
			{
				m_ticketGachaAginObj[i].SetActive(true);
			}
			
			// Ticket cost follows the same rule as gems: unit count times draw count, compared
			// with the held ticket count.
			int grsTicketNum = _data.greqInu * _data.greqIc;
			if(m_gachaRunResponse.grresId.idInu < grsTicketNum)
			{
				m_notAginGachaFlag = true;
				m_ticketGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(true);
			}
			else
			{
				m_notAginGachaFlag = false;
				m_ticketGachaAginObj[(int)(AginObjectType.BTN_NOT_OPEN)].SetActive(false);
			}
			
			m_ticketGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("F_JemExpenditure").GetComponent<tk2dTextMesh>().text = "" + grsTicketNum;
			m_ticketGachaAginObj[(int)AginObjectType.NUMBER_TKTM].GetComponent<tk2dTextMesh>().text = "" + _data.greqIc;
			m_ticketGachaAginObj[(int)AginObjectType.POINT_OBJ].transform.FindChild("F_HavePonit").GetComponent<TextMesh>().text = "" + m_gachaRunResponse.grresId.idInu;
			
			// The ticket icon sprites and the ticket name come from the draw type; m_state 2 uses
			// the rare ticket icon and 1 the normal one.
			switch(m_state)
			{
			case 2://Rare
				m_ticketGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("Down/I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_025");
				m_ticketGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("UP/I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_025");
				m_ticketGachaAginObj[(int)(AginObjectType.POINT_OBJ)].transform.FindChild("I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_025");
				
				m_ticketGachaAginObj[(int)(AginObjectType.POINT_OBJ)].transform.FindChild("F_TicketName").GetComponent<TextMesh>().text = m_gachaRunResponse.grresId.idIn;
				break;
			case 1://Normal
				m_ticketGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("Down/I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_024");
				m_ticketGachaAginObj[(int)(AginObjectType.AGIN_OBJ)].transform.FindChild("UP/I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_024");
				m_ticketGachaAginObj[(int)(AginObjectType.POINT_OBJ)].transform.FindChild("I_Ticket").GetComponent<tk2dSprite>().SetSprite("ItemIcon_002_024");
				
				m_ticketGachaAginObj[(int)(AginObjectType.POINT_OBJ)].transform.FindChild("F_TicketName").GetComponent<TextMesh>().text = m_gachaRunResponse.grresId.idIn;
				break;
			}
		}
		
		// The back button is shown whatever the draw type.
		m_backButtonObj.SetActive(true);
	}


	#region REGION_1

	/// <summary>
	/// Subscribes to LeanTouch taps while enabled, and OnDisable removes the handler, so taps reach
	/// OnFingerDown only while this object is enabled.
	/// </summary>
	protected virtual void OnEnable()
	{
		// Hook into the events we need
		Lean.LeanTouch.OnFingerDown += OnFingerDown;
	}
	
	protected virtual void OnDisable()
	{
		// Unhook the events
		Lean.LeanTouch.OnFingerDown -= OnFingerDown;
	}
	
	public void OnFingerDown(Lean.LeanFinger finger)
	{
		// Taps do nothing until m_startFlag is set. Before the reveal, a tap skips ahead. During
		// the reveal, the first tap replays the current item in skip mode and the second tap ends
		// it.
		if(m_startFlag)
		{
			//GachaResultView直前ならば、3dIconの表示を終了し、GachaResultView直前までスキップする
			if(!m_aniStartFlag[(int)TimeType.ONE_BY_ONE])
			{
				// m_nowTime[ORDER] stops at about 4.5 s once the order step fires, so this test
				// holds until a tap sets it to 11. The first tap skips to the icon stage; the
				// second reaches SetAnimationStop.
				if(m_nowTime[(int)TimeType.ORDER] < 11)
				{
					m_aniStartFlag[(int)TimeType.WAVE] = true;
					m_aniStartFlag[(int)TimeType.ORDER] = true;
					m_aniStartFlag[(int)TimeType.ICON] = true;
					
					// Setting the ONE_BY_ONE timer to 11 leaves 2.8 s before the 13.8 s wait hides
					// the icons and starts the reveal.
					m_nowTime[(int)TimeType.ONE_BY_ONE] = 11;

					m_nowTime[(int)TimeType.ORDER] = 11;
					
					m_animator[(int)AnimatorType.MAIN_AC].Play(m_mainCachaAniTypeText[(int)MainGachaAniType.SKIP]);
					m_animator[(int)AnimatorType.ORDER_AC].Play(m_gachaOrderAniTypeText[(int)GachaOrderAniType.WAIT]);

					for(int i=0;i<m_gachaMainIcon.Length;i++)
					{
						
						if(m_connectDressData.Count > i)
						{
							m_gacha3dIconScripts[i].SetView();
						}

					}

					m_soundCheckFlag = true;
					m_soundManager.EffectAudioAllStop();

					Debug.Log ("SoundManager SE : 18 - Skip");
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(18), false, 100, 0);
				}
				else
				{
					// A second tap ends the remaining intro at once through SetAnimationStop.
					SetAnimationStop();
				}
			}
			else if(m_gachaOneByOneObj.activeInHierarchy && !m_resultStartFlag && m_oneByOnePosSettingFlag)
			{


				// Reveal taps are accepted only after OneByOnePositionSetting has run and before
				// the result view starts.
				m_soundManager.EffectAudioAllStop();
				if(!m_oneByOneClickFlag && !m_oneByOneNextFlag && !m_gachaOneByOneScript.GetSkipNonFlag())
				{
					// m_oneByOneCount has already moved past the item on screen, so
					// m_oneByOneCount - 1 is that item. Init with true replays it in skip mode.
					if(m_oneByOneCount <= m_dressSp.Count)
					{
						m_oneByOneClickFlag = true;
						
						m_gachaOneByOneObj.SetActive(false);
						m_gachaOneByOneObj.SetActive(true);
						
						Debug.Log (m_dressSp.Count + " : " + m_charSp.Count + " => " + (m_oneByOneCount - 1));
						
						m_gachaOneByOneScript.Init(m_dressSp[m_oneByOneCount - 1], m_charSp[m_oneByOneCount - 1], m_oneByOneDressData[m_oneByOneCount - 1], m_gachaRunResponse.grresGer[m_oneByOneData[m_oneByOneCount - 1].m_index], true);
						// Leaves m_viewClickMinusTime until the next item. With a wait of 2.7 s
						// the timer becomes 1.5, so the next item may appear 1.2 s later, once its
						// animation has ended.
						m_nowTime[(int)TimeType.ONE_BY_NEXT] = m_waitTime[(int)TimeType.ONE_BY_NEXT] - m_viewClickMinusTime;
					}
				}
				else if(!m_oneByOneNextFlag)
				{
					// A second tap ends the current item's animation and fills the timer, so
					// Update advances on its next frame. Both flags stay set until Update moves to
					// the next item.
					m_oneByOneNextFlag = true;
					
					if(!m_gachaOneByOneScript.GetAnimatorEndFlag())
					{
						m_nowTime[(int)TimeType.ONE_BY_NEXT] = m_waitTime[(int)TimeType.ONE_BY_NEXT];
						
						m_gachaOneByOneScript.SetAnimatorEnd();
					}
				}
			}
		}
	}
#endregion REGION_1
	


	/// <summary>
	/// チュートリアルダイアログ表示処
	/// </summary>
	private void TutorialDialogStart()
	{
		
		// Releases the hold that Start placed on InitUpdate.
		m_tutorialDialogStartFlg = true;
		
	}
	
	
	private void makeTutorialGachaConnect()
	{
		//Set connect data
		m_makeTutorialGachaMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_makeTutorialGachaMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_makeTutorialGachaMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		// Sends 7 in mtreqTf. The completion handler sets g_tutorialState to the same 7 and then
		// moves on to the Story scene.
		m_makeTutorialGachaMethodConnect.m_data.mtreqTf = 7;
		//Connect
		m_makeTutorialGachaMethodConnect.connect(makeTutorialGachaConnectEnd, true);
	}
	
	private void makeTutorialGachaConnectEnd()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState = 7;
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Story", 0.5f, Color.white);
	}

	/// <summary>
	/// Gets the start flag.
	/// </summary>
	/// <returns><c>true</c>, if start flag was gotten, <c>false</c> otherwise.</returns>
	public bool GetStartFlag()
	{
		// Exposes m_startFlag. It becomes true at the end of InitUpdate and is not cleared again.
		return m_startFlag;
	}
}
