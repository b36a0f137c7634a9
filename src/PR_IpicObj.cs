/*
 * Controls one picture entry with favourite, good, present and request buttons. Awake caches the
 * child sprites and texts by path, and Start routes every button's click to one handler. A
 * favourite or good click fills the shared request data on the IpicScene update connection with
 * the user, session and world ids, this entry's number, a request type and an on/off value, then
 * flips the shown state at once. A present click does the same on the gift connection, only while
 * the present shows as on. The Set methods keep m_buttonViewFlag, the paired up/down colours and
 * the scene's stored data in step, and while IpicScene's m_connectFlag is set no request is built.
 */
using UnityEngine;

public class PR_IpicObj : MonoBehaviour
{
	/// <summary>
	/// Indexes m_button, m_buttonObj, m_buttonFlag and m_buttonViewFlag; MAX is the array length,
	/// 4.
	/// </summary>
	public enum ButtonType
	{
		FAVORITE,
		GOOD,
		PRESENT,
		REQUEST,
		MAX
	}
	
	/// <summary>
	/// Indexes the Up and Down sprites of each button; MAX gives length 2.
	/// </summary>
	public enum ButtonStateType
	{
		UP,
		DOWN,
		MAX
	}
	
	/// <summary>
	/// Written to the request as the update type and kept in m_updateTypeNumber; these start at 1
	/// and differ from ButtonType indices, e.g. GOOD is 2 here but 1 there.
	/// </summary>
	public enum UpdateConnectType
	{
		FAVORITE = 1,
		GOOD = 2,
		PRESENT_GET = 3
	}
	
	/// <summary>
	/// Cast to int as the request's on/off value.
	/// </summary>
	public enum OnOffFlagType
	{
		OFF = 0,
		ON = 1
	}
	
	public tk2dUIItem[] m_button;	// ))tk2dUIItem
	public GameObject[] m_buttonObj;	// @{^ 
	public bool[] m_buttonFlag;
	public tk2dSprite[] m_favoriteTkSp;
	public tk2dTextMesh m_goodNumberTkTm;
	public GameObject m_goodNumberObj;
	public tk2dSprite[] m_goodTkSp;
	public tk2dSprite[] m_presentTkSp;
	public tk2dSprite[] m_requestTkSp;
	public GameObject m_newObj;
	public SpriteRenderer m_pictureSpRd;
	public GameObject m_pictureObj;	// !][Xv
	public TextMesh m_pictureTm;	// !eLXg
	public LoadAssetSpriteManager m_loadAssetSpriteManager;
	
	/// <summary>
	/// Scene object holding both connections, the connect flag and the stored per-picture data.
	/// </summary>
	public IpicScene m_mainScript;
	
	/// <summary>
	/// Sent as iureqIi and used as the key in the scene's Set*Data calls.
	/// </summary>
	public int m_ipicNumber;	// \ÌCDIMGÔ†
	
	public CommonResponse m_commonResponse;		// GbZ[W
	public IpicGiftResponse m_ipicGiftResponse;	// GÆ
	
	/// <summary>
	/// Current on/off state of each button; clicks read it to choose the request and the Set
	/// methods write it.
	/// </summary>
	public bool[] m_buttonViewFlag;		// ÌÔiópÌtO
	
	/// <summary>
	/// Last UpdateConnectType sent, read by the end-event handlers to pick the state to flip.
	/// </summary>
	public int m_updateTypeNumber;
	
	// Use this for initialization
	void Awake()
	{
		// ))ŽæŸ
		m_button = new tk2dUIItem[(int)ButtonType.MAX];	// }N
		// These lookups depend on the child names and the Up/Down/ButtonSprite paths below, which
		// must exist under this object.
		m_button[(int)ButtonType.FAVORITE] = transform.FindChild("B_Favorite").GetComponent<tk2dUIItem>();
		m_button[(int)ButtonType.GOOD] = transform.FindChild("B_Good").GetComponent<tk2dUIItem>();
		m_button[(int)ButtonType.PRESENT] = transform.FindChild("B_Present").GetComponent<tk2dUIItem>();
		m_button[(int)ButtonType.REQUEST] = transform.FindChild("B_Request").GetComponent<tk2dUIItem>();
		
		// @{^ Ž
		m_buttonObj = new GameObject[(int)ButtonType.MAX];	// }N
		m_buttonObj[(int)ButtonType.FAVORITE] = transform.FindChild("B_Favorite").gameObject;
		m_buttonObj[(int)ButtonType.GOOD] = transform.FindChild("B_Good").gameObject;
		m_buttonObj[(int)ButtonType.PRESENT] = transform.FindChild("B_Present").gameObject;
		m_buttonObj[(int)ButtonType.REQUEST] = transform.FindChild("B_Request").gameObject;
		
		m_buttonFlag = new bool[(int)ButtonType.MAX];
		
		m_buttonFlag[(int)ButtonType.FAVORITE] = false;
		m_buttonFlag[(int)ButtonType.GOOD] = false;
		m_buttonFlag[(int)ButtonType.PRESENT] = false;
		m_buttonFlag[(int)ButtonType.REQUEST] = false;
		
		// Favorite
		m_favoriteTkSp = new tk2dSprite[(int)ButtonStateType.MAX];
		m_favoriteTkSp[(int)ButtonStateType.UP] = transform.FindChild("B_Favorite/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_favoriteTkSp[(int)ButtonStateType.DOWN] = transform.FindChild("B_Favorite/Down/ButtonSprite").GetComponent<tk2dSprite>();
		
		// Good
		m_goodNumberObj = transform.FindChild("B_Good/F_GoodNum").gameObject;
		m_goodNumberTkTm = transform.FindChild("B_Good/F_GoodNum").GetComponent<tk2dTextMesh>();
		m_goodTkSp = new tk2dSprite[(int)ButtonStateType.MAX];
		m_goodTkSp[(int)ButtonStateType.UP] = transform.FindChild("B_Good/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_goodTkSp[(int)ButtonStateType.DOWN] = transform.FindChild("B_Good/Down/ButtonSprite").GetComponent<tk2dSprite>();
		
		// Present
		m_presentTkSp = new tk2dSprite[(int)ButtonStateType.MAX];
		m_presentTkSp[(int)ButtonStateType.UP] = transform.FindChild("B_Present/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_presentTkSp[(int)ButtonStateType.DOWN] = transform.FindChild("B_Present/Down/ButtonSprite").GetComponent<tk2dSprite>();
		
		// Request
		m_requestTkSp = new tk2dSprite[(int)ButtonStateType.MAX];
		m_requestTkSp[(int)ButtonStateType.UP] = transform.FindChild("B_Request/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_requestTkSp[(int)ButtonStateType.DOWN] = transform.FindChild("B_Request/Down/ButtonSprite").GetComponent<tk2dSprite>();
		
		// ViO
		m_newObj = transform.FindChild("S_New").gameObject;
		
		
		// ^C	
		m_pictureSpRd = transform.FindChild("S_Picture").GetComponent<SpriteRenderer>();
		m_pictureObj = transform.FindChild("S_Picture").gameObject;
		// Adding and then fetching gives each entry its own LoadAssetSpriteManager on the picture
		// object.
		m_pictureObj.AddComponent<LoadAssetSpriteManager>();
		m_loadAssetSpriteManager = m_pictureObj.GetComponent<LoadAssetSpriteManager>();
		
		
		// xe
		m_pictureTm = transform.FindChild("F_PictureText").GetComponent<TextMesh>();
		
		
		
		// }JÇw
		m_mainScript = GameObject.Find("Scripts").GetComponent<IpicScene>();
		
		
		// ÌÔiópz
		m_buttonViewFlag = new bool[(int)ButtonType.MAX];
	}
	
	// Use this for initialization
	void Start()
	{
		// ÉÝè
		m_button[(int)ButtonType.FAVORITE].OnClick += () => {
			// Each handler passes a fixed ButtonType index, so the four buttons share ButtonClick.
			ButtonClick((int)ButtonType.FAVORITE);
		};
		m_button[(int)ButtonType.GOOD].OnClick += () => {
			ButtonClick((int)ButtonType.GOOD);
		};
		m_button[(int)ButtonType.PRESENT].OnClick += () => {
			ButtonClick((int)ButtonType.PRESENT);
		};
		m_button[(int)ButtonType.REQUEST].OnClick += () => {
			ButtonClick((int)ButtonType.REQUEST);
		};
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	// ))öƒÔ
	private void ButtonClick(int _argType)
	{
		// Favourite and good toggle: shown as on sends OFF, shown as off sends ON. Present sends
		// only while shown as on, with OFF; request does nothing.
		switch(_argType)
		{
			case (int)ButtonType.FAVORITE:
				
				// Žõö
				if(m_buttonViewFlag[(int)ButtonType.FAVORITE] == true)
				{
					UpdateIpicConnect(
						(int)UpdateConnectType.FAVORITE,
						OnOffFlagType.OFF
					);
				}
				else
				{
					UpdateIpicConnect(
						(int)UpdateConnectType.FAVORITE,
						OnOffFlagType.ON
					);
				}
				break;
			case (int)ButtonType.GOOD:
				// Žõö
				
				if(m_buttonViewFlag[(int)ButtonType.GOOD] == true)
				{
					UpdateIpicConnect(
						(int)UpdateConnectType.GOOD,
						OnOffFlagType.OFF
					);
				}
				else
				{
					UpdateIpicConnect(
						(int)UpdateConnectType.GOOD,
						OnOffFlagType.ON
					);
				}
				break;
			case (int)ButtonType.PRESENT:
				// ðêðÝ½çžæããÝžæ
				if(m_buttonViewFlag[(int)ButtonType.PRESENT] == true)
				{
					// ÆACxgðJn^Ä
					IpicGiftConnect(
						(int)UpdateConnectType.PRESENT_GET,
						OnOffFlagType.OFF
					);
				}
				break;
			case (int)ButtonType.REQUEST:
				break;
		}
	}
	
	// C^XC´
	private void UpdateIpicConnect(int _argType, OnOffFlagType _argOnOffFlag)
	{
		// Xg[[ÀsêÍÈ¢
		if(m_mainScript.m_connectFlag == false)
		{
			// Xg[[ÃÝè
			m_mainScript.m_ipicUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;// UID
			m_mainScript.m_ipicUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;// Zbg
			m_mainScript.m_ipicUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;// WorldId
			
			// The request is written into the scene's shared m_ipicUpdateMethodConnect data, so
			// every entry fills the same fields.
			m_mainScript.m_ipicUpdateMethodConnect.m_data.iureqIi = m_ipicNumber;
			// iureqUt carries the UpdateConnectType value and iureqUf the 0 or 1 of OnOffFlagType.
			m_mainScript.m_ipicUpdateMethodConnect.m_data.iureqUt = _argType;
			m_mainScript.m_ipicUpdateMethodConnect.m_data.iureqUf = (int)_argOnOffFlag;
			
			
			
			// The state then flips right away through TestConnectEndEvent, without reading any
			// response.
			Debug.Log("[UpdateIpicConnect] : " + m_ipicNumber + ", " + _argType + ", " + (int)_argOnOffFlag);
			
			// C^XC´
			m_updateTypeNumber = _argType;
			
			// `E
			TestConnectEndEvent();
		}
	}
	
	// ÆÚ®
	private void IpicGiftConnect(int _argType, OnOffFlagType _argOnOffFlag)
	{
		// Xg[[ÀsêÍÈ¢
		if(m_mainScript.m_connectFlag == false)
		{
			// Xg[[ÃÝè
			m_mainScript.m_ipicGiftMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;// UID
			m_mainScript.m_ipicGiftMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;// Zbg
			m_mainScript.m_ipicGiftMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;// WorldId
			
			// Same fields as the update request, written into the gift connection's data.
			m_mainScript.m_ipicGiftMethodConnect.m_data.iureqIi = m_ipicNumber;
			m_mainScript.m_ipicGiftMethodConnect.m_data.iureqUt = _argType;
			m_mainScript.m_ipicGiftMethodConnect.m_data.iureqUf = (int)_argOnOffFlag;
			
			
			Debug.Log("[IpicGiftConnect] : " + m_ipicNumber + ", " + _argType + ", " + (int)_argOnOffFlag);
			
			// Kept so TestConnectEndEvent flips the present state.
			m_updateTypeNumber = _argType;
			
			// `E
			TestConnectEndEvent();
		}
	}
	
	// C ÆÚ®êÒÓÂÑð
	public void IpicGiftMethodConnectEndEvent()
	{
		// Xg[[ÀsêÍÈ¢
		if(m_mainScript.m_connectFlag == false)
		{
			// Parses the gift connection's resultData into a new IpicGiftResponse, replacing any
			// earlier one, only while no request is marked as running.
			m_ipicGiftResponse = new IpicGiftResponse();
			m_ipicGiftResponse.setData(m_mainScript.m_ipicGiftMethodConnect.resultData);
		}
	}
	
	// `E
	private void TestConnectEndEvent()
	{
		// Flips the button matching the last request type; each call toggles, so it must run once
		// per request.
		switch(m_updateTypeNumber)
		{
			case (int)UpdateConnectType.FAVORITE:
				
				if(m_buttonViewFlag[(int)ButtonType.FAVORITE] == true)
				{
					SetFavorite(false);
				}
				else
				{
					SetFavorite(true);
				}
				break;
			case (int)UpdateConnectType.GOOD:
				
				if(m_buttonViewFlag[(int)ButtonType.GOOD] == true)
				{
					SetGood(false);
				}
				else
				{
					SetGood(true);
				}
				break;
			case (int)UpdateConnectType.PRESENT_GET:
				
				if(m_buttonViewFlag[(int)ButtonType.PRESENT] == true)
				{
					SetPresent(false);
				}
				else
				{
					SetPresent(true);
				}
				break;
		}
	}
	
	// C^XC´êÒÓÂÑð
	private void IpicUpdateMethodConnectEndEvent()
	{
		// Same toggle as TestConnectEndEvent after parsing the update connection's resultData into
		// a new CommonResponse; running both for one request would flip the state twice.
		Debug.Log("[IpicUpdateMethodConnectEndEvent]");
		
		if(m_commonResponse != null)
		{
			m_commonResponse = null;
		}
		m_commonResponse = new CommonResponse();
		m_commonResponse.setData(m_mainScript.m_ipicUpdateMethodConnect.resultData);
		
		switch(m_updateTypeNumber)
		{
			case (int)UpdateConnectType.FAVORITE:
				
				if(m_buttonViewFlag[(int)ButtonType.FAVORITE] == true)
				{
					SetFavorite(false);
				}
				else
				{
					SetFavorite(true);
				}
				break;
			case (int)UpdateConnectType.GOOD:
				
				if(m_buttonViewFlag[(int)ButtonType.GOOD] == true)
				{
					SetGood(false);
				}
				else
				{
					SetGood(true);
				}
				break;
			case (int)UpdateConnectType.PRESENT_GET:
				
				if(m_buttonViewFlag[(int)ButtonType.PRESENT] == true)
				{
					SetPresent(false);
				}
				else
				{
					SetPresent(true);
				}
				break;
		}
	}
	
	// Favorite
	public void SetFavorite(bool _argFlag)
	{
		// On colours the Up sprite orange and the Down sprite grey, off swaps them, so the two
		// children show opposite colours; the scene stores 1 or 0 for this picture number.
		if(_argFlag == true)
		{
			// Favorite Flg ON
			m_buttonViewFlag[(int)ButtonType.FAVORITE] = true;
			m_favoriteTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FF4105FF");
			m_favoriteTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
			m_mainScript.SetFavoriteData(m_ipicNumber, 1);// ±ê bKద
		}
		else
		{
			// Favorite Flg OFF
			m_buttonViewFlag[(int)ButtonType.FAVORITE] = false;
			m_favoriteTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_favoriteTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FF4105FF");
			
			m_mainScript.SetFavoriteData(m_ipicNumber, 0);// ±ê È
		}
	}
	
	// Good
	public void SetGood(bool _argFlag)
	{
		// Same pattern as SetFavorite, and the good count text takes the Up colour too.
		if(_argFlag == true)
		{
			// Good Flg ON
			m_buttonViewFlag[(int)ButtonType.GOOD] = true;
			m_goodTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FE5807FF");
			m_goodTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
			
			m_goodNumberTkTm.color = HexColorToColor("#FE5807FF");
			m_mainScript.SetGoodData(m_ipicNumber, 1);// ±ê bKద
		}
		else
		{
			// Good Flg OFF
			m_buttonViewFlag[(int)ButtonType.GOOD] = false;
			m_goodTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_goodTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FE5807FF");
			
			m_goodNumberTkTm.color = HexColorToColor("#797979FF");
			m_mainScript.SetGoodData(m_ipicNumber, 0);// ±ê È
		}
	}
	
	// ÆÚ®
	public void SetPresent(bool _argFlag)
	{
		// Same pattern, but off is stored in the scene as 2 rather than 0.
		if(_argFlag == true)
		{
			// Present Flg ON
			m_buttonViewFlag[(int)ButtonType.PRESENT] = true;
			m_presentTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FC3089FF");
			m_presentTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
			m_mainScript.SetPresentData(m_ipicNumber, 1);// ±ê bKద
		}
		else
		{
			// Present Flg OFF
			m_buttonViewFlag[(int)ButtonType.PRESENT] = false;
			m_presentTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_presentTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FC3089FF");
			
			m_mainScript.SetPresentData(m_ipicNumber, 2);// ±ê È
		}
	}
			
	// Request
	public void SetRequest(bool _argFlag)
	{
		// Only the view flag and colours change; nothing is stored in the scene.
		if(_argFlag == true)
		{
			// Request Flg ON
			m_buttonViewFlag[(int)ButtonType.REQUEST] = true;
			m_requestTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FC3089FF");
			m_requestTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
		}
		else
		{
			// Request Flg OFF
			m_buttonViewFlag[(int)ButtonType.REQUEST] = false;
			m_requestTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_requestTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FC3089FF");
		}
	}

	// æF
	private Color HexColorToColor(string _argHex)
	{
		// Strips "0x" and "#" anywhere in the text, then reads hex pairs. The variable names do
		// not follow the channels: Color32 receives the pairs in text order as red, green, blue,
		// alpha, so "#FF4105FF" gives 255, 65, 5, 255. Six digits keep alpha 255; fewer than six
		// make Substring throw.
		string hex = _argHex;
		hex = hex.Replace("0x", string.Empty);
		hex = hex.Replace("#", string.Empty);
		
		byte r = 255;
		byte g = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte a = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		
		if(hex.Length == 8)
		{
			r = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
		}
		
		Color color = new Color32(g, b, a, r);
		
		return color;
	}
}
