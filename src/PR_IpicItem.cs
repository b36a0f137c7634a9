/*
 * Backs one picture tile. Awake finds its child sprites, texts and buttons and adds a
 * LoadAssetSpriteManager to the picture. A click sends the tile's stored numbers, title text, good
 * count and flags to IpicScene. A tile not marked new opens the detail view directly. A new one
 * first hands its data over and then requests an update with types 3 and 4. The Set methods
 * recolour each two-state button from a flag.
 */
using UnityEngine;

// トレーニングシーンの画像のプレファブ用。

public class PR_IpicItem : MonoBehaviour 
{
	// master
	private IpicScene m_mainScript;

	// 全体アペクトなボタン
	private tk2dUIItem m_imageBtn;

	// ボタン(タイプ類)
	public GameObject[] m_buttonObj;
	public enum ButtonType
	{
		FAVORITE_ON  = 0,
		FAVORITE_OFF = 1,
		FOLLOW_ON    = 2,
		FOLLOW_OFF   = 3,
		PRESENT      = 4,
		ROOM_ON      = 5,
		ROOM_OFF     = 6,
		MAX          = 7,
	}

	/// <summary>
	/// Indexes m_buttonObj. MAX plus three sizes m_buttonOnFlag.
	/// </summary>
	public enum ViewItemType
	{
		FAVORITE = 0,
		GOOD     = 1,
		PRESENT  = 2,
		REQUEST  = 3,
		MAX      = 4,
	}

	public enum OnOffFlagType
	{
		OFF = 0,
		ON  = 1,
	}

	/// <summary>
	/// Indexes the two-element sprite arrays: 0 is the Up child and 1 the Down child.
	/// </summary>
	public enum ButtonStateType
	{
		UP   = 0,
		DOWN = 1,
		MAX  = 2,
	}

	// ボタン(ペラペラ部分)
	public GameObject m_pictureObj;

	// New(ペラペラ部分の左上の奴)
	public GameObject m_newObj;

	// RoomSet(部屋に設定済みの時のマーク)
	public GameObject m_roomSetObj;

	// new中フラグ
	public bool m_newFlag;

	public LoadAssetSpriteManager m_loadAssetSpriteManager;
	public TextMesh m_pictureTm;
	public SpriteRenderer m_pictureSpRd;

	// 画像番号
	public int m_ipicNumber;
	public int m_ipicSubNumber;

	public int m_goodNumber;
    
	/// <summary>
	/// Starts at 1. ButtonClick passes PRESENT_GET and NEW as the ints 3 and 4.
	/// </summary>
	public enum UpdateConnectType
	{
		FAVORITE    = 1,
		GOOD        = 2,
		PRESENT_GET = 3,
		NEW         = 4,
		ROOM        = 5,
	}

	// その次の押されたボタンの押下状態取得用(DetailViewに送る用)
	public bool[] m_buttonOnFlag; // お気に入り・好感度・プレゼント・リクエスト・allow,newアイコン,ルーム設定

	// DetailViewに送る用
	public bool m_publicViewFlag;

	/// <summary>
	/// Each array holds the Up sprite, then the Down sprite, of one button, and is created only in
	/// Awake.
	/// </summary>
	public tk2dSprite[] m_favoriteTkSp;
	public tk2dSprite[] m_goodTkSp;
	public tk2dSprite[] m_presentTkSp;
	public tk2dSprite[] m_requestTkSp;

	private string m_baseButtonPath = string.Empty;
	public tk2dTextMesh m_goodNumberTkTm;
	public GameObject m_goodNumberObj;

	/// <summary>
	/// Must run before any Set method, since the sprite arrays they index are created here. Every
	/// path below must exist in the prefab, or FindChild returns null.
	/// </summary>
	void Awake()
	{
		m_mainScript = GameObject.Find ("Scripts").GetComponent<IpicScene>();

		m_imageBtn = gameObject.GetComponent<tk2dUIItem>(); 

		// イベント追加
		m_imageBtn.OnClick += delegate() {
			ButtonClick();
		};

		m_pictureObj = transform.FindChild ("S_Picture").gameObject;
		m_pictureObj.AddComponent<LoadAssetSpriteManager>();
		m_loadAssetSpriteManager = m_pictureObj.GetComponent<LoadAssetSpriteManager>();
		m_pictureTm = transform.FindChild ("F_PictureText").GetComponent<TextMesh>();
		m_pictureSpRd = transform.FindChild ("S_Picture").GetComponent<SpriteRenderer>();

		// New関連
		m_newObj = transform.FindChild ("S_New").gameObject;

		// RoomSet関連
		m_roomSetObj = transform.FindChild ("S_RoomSet").gameObject;

		// DetailViewのボタンパス
		m_baseButtonPath = "UICamera/Anchor/Ipic/DownObject/PictureDetail/";

		// ファボ関連
		m_favoriteTkSp = new tk2dSprite[2];
		m_favoriteTkSp[0] = transform.FindChild ("B_Favorite/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_favoriteTkSp[1] = transform.FindChild ("B_Favorite/Down/ButtonSprite").GetComponent<tk2dSprite>();

		// 好感度関連
		m_goodTkSp = new tk2dSprite[2];
		m_goodTkSp[0] = transform.FindChild ("B_Good/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_goodTkSp[1] = transform.FindChild ("B_Good/Down/ButtonSprite").GetComponent<tk2dSprite>();

		// プレゼント関連
		m_presentTkSp = new tk2dSprite[2];
		m_presentTkSp[0] = transform.FindChild ("B_Present/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_presentTkSp[1] = transform.FindChild ("B_Present/Down/ButtonSprite").GetComponent<tk2dSprite>();

		// リクエスト関連
		m_requestTkSp = new tk2dSprite[2];
		m_requestTkSp[0] = transform.FindChild ("B_Request/Up/ButtonSprite").GetComponent<tk2dSprite>();
		m_requestTkSp[1] = transform.FindChild ("B_Request/Down/ButtonSprite").GetComponent<tk2dSprite>();
		
		// ボタンオブジェクト
		m_goodNumberObj = transform.FindChild("B_Good/F_GoodNum").gameObject;
		m_goodNumberTkTm = transform.FindChild("B_Good/F_GoodNum").GetComponent<tk2dTextMesh>();
		m_buttonObj = new GameObject[(int)ViewItemType.MAX];
		m_buttonObj[(int)ViewItemType.FAVORITE] = transform.FindChild("B_Favorite").gameObject;
		m_buttonObj[(int)ViewItemType.GOOD]     = transform.FindChild("B_Good").gameObject;
		m_buttonObj[(int)ViewItemType.PRESENT]  = transform.FindChild("B_Present").gameObject;
		m_buttonObj[(int)ViewItemType.REQUEST]  = transform.FindChild("B_Request").gameObject;
		// MAX 4 plus 3 gives 7 entries, all false at creation.
		m_buttonOnFlag = new bool[(int)ViewItemType.MAX + 3];
	}

	// Use this for initialization
	void Start () 
	{
	} // Start
	
	// Update is called once per frame
	void Update () 
	{
	}

	// タッチが離れた時(ボタンが押下された時)
	void ButtonClick()
	{
		// 非新規の時
		if (!m_newFlag)
		{
			Debug.Log ("new Flag");
			// A tile that is not new sends its cached number, sub number, title text, good count
			// and flags to the detail view.
			m_mainScript.SetDetailView(m_ipicNumber, m_ipicSubNumber, m_pictureTm.text, m_goodNumber, m_publicViewFlag, m_buttonOnFlag);
		}
		// 新規の時
		else
		{
			// A new tile hands its data over first, then requests the update with PRESENT_GET (3)
			// and NEW (4) for this picture.
			m_mainScript.SetNewConnectData(m_ipicNumber, m_ipicSubNumber, m_pictureTm.text, m_goodNumber, m_publicViewFlag, m_buttonOnFlag);
			m_mainScript.UpdateIpicConnect((int)UpdateConnectType.PRESENT_GET, (int)UpdateConnectType.NEW, m_ipicNumber, m_ipicSubNumber);
		}
	}

	#region ボタンの押下状態ごとに見た目を変化させる処理
	#region ファボセット
	/// <summary>
	/// A true flag gives Up the accent colour and Down grey; false swaps them.
	/// </summary>
	public void SetFavorite(bool argFlag)
	{
		// ファボされているとき
		if (argFlag)
		{
			m_favoriteTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FF4105FF");
			m_favoriteTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
		}
		// ファボされていないとき
		else
		{
			m_favoriteTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_favoriteTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FF4105FF");
		}
	}
	#endregion

	#region 好感度セット
	/// <summary>
	/// Same swap as SetFavorite with a different accent. The good count text also takes the colour
	/// that Up gets.
	/// </summary>
	public void SetGood(bool argFlag)
	{
		// 好感度があるとき
		if (argFlag)
		{
			m_goodTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FE5807FF");
			m_goodTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
			m_goodNumberTkTm.color = HexColorToColor("#FE5807FF");
		}
		// 好感度がないとき
		else
		{
			m_goodTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_goodTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FE5807FF");
			m_goodNumberTkTm.color = HexColorToColor("#797979FF");
		}
	}
	#endregion

	#region プレゼントセット
	/// <summary>
	/// Same swap, with the accent that SetRequest also uses.
	/// </summary>
	public void SetPresent(bool argFlag)
	{
		// プレゼントあるとき
		if (argFlag)
		{
			m_presentTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FC3089FF");
			m_presentTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
		}
		// プレゼントないとき
		else
		{
			m_presentTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_presentTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FC3089FF");
		}
	}
	#endregion

	#region リクエストセット
	/// <summary>
	/// Same swap and accent as SetPresent.
	/// </summary>
	public void SetRequest(bool argFlag)
	{
		// リクエストあるとき
		if (argFlag)
		{
			m_requestTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#FC3089FF");
			m_requestTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#797979FF");
		}
		// リクエストないとき
		else
		{
			m_requestTkSp[(int)ButtonStateType.UP].color = HexColorToColor("#797979FF");
			m_requestTkSp[(int)ButtonStateType.DOWN].color = HexColorToColor("#FC3089FF");
		}
	}
	#endregion
	#endregion

	// Hexからカラーへの変換
	private Color HexColorToColor( string argHex )
	{		
		// Accepts RRGGBB or RRGGBBAA after every # and 0x is removed, so #FF4105FF gives r 255, g
		// 65, b 5, a 255. Fewer than six digits makes Substring throw, and a non-hex pair makes
		// byte.Parse throw. A seven-digit string keeps alpha at 255.
		string hex = argHex;
		
		hex = hex.Replace("0x", string.Empty );
		hex = hex.Replace("#", string.Empty );
		
		byte a = 255;	// アルファは指定がなければ１００％不透明
		byte r = byte.Parse( hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber );
		byte g = byte.Parse( hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber );
		byte b = byte.Parse( hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber );
		
		if( hex.Length == 8 )
		{
			a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber );
		}
		// Color32 converts implicitly to Color by scaling each byte to the range 0 to 1, so 65
		// becomes about 0.255.
		return new Color32( r, g, b, a );
	}
}
