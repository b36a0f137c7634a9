/*
 * Shows one dialog in one of two layouts, a rival challenge or a special live. Awake caches the
 * child objects of both layouts into arrays indexed by the two private enums, and pre-builds an
 * item icon and a dress icon in each reward slot of each layout. Each DrawDialog overload runs
 * only while the dialog is closed. It sets m_openFlag, picks the layout through SetViewObject, and
 * fills the texts and reward icons through LoadItemData. CloseDialog clears the flag with a sound
 * and an out animation, so the next DrawDialog can run.
 */
using UnityEngine;

/// <summary>ライバル挑戦/スペシャルライブダイアログクラス.</summary>
public class RivalDialog : MonoBehaviour
{
	/// <summary>
	/// Both reward areas have child slots named Icon1 to Icon4, and the loops use i+1, so i=0 finds
	/// Icon1.
	/// </summary>
	private const int ITEM_ICON_MAX = 4; //アイテムアイコン最大数

	private Animator m_animator;
	private BGMEffectManager m_soundManager;
	private TextMesh m_titleTm;
	private GameObject m_char2DParentObj;
	private Char2DManager m_char2DManager;
	private SpriteRenderer m_albumImageSpSr;
	private RivalData m_rivalData;
	private SpliveData m_spLiveData;
	private GameObject m_rivalBaseObj;
	private GameObject m_spLiveBaseObj;
	private GameObject[] m_rivalObj;
	private GameObject[] m_spliveObj;
	/// <summary>
	/// True from a DrawDialog call until CloseDialog. While it is true, further DrawDialog calls do
	/// nothing; while it is false, CloseDialog does nothing.
	/// </summary>
	private bool m_openFlag;
	/// <summary>
	/// Animator state names, looked up by casting an AnimationType value to an index, so this order
	/// must match that enum: IN (1) gives DialogIn_AN.
	/// </summary>
	private string[] m_animationTypeStr = new string[]
	{
		"DialogWait_AN",
		"DialogIn_AN",
		"DialogOut_AN",
		"DialogWait2_AN",
	};

	/// <summary>ライバル挑戦のオブジェクト列挙.</summary>
	private enum RIVAL_OBJ_NAME
	{
		F_IdolName = 0,	//アイドル名
		F_MusicTitle,	//曲名
		F_TImeLimitNumber,	//制限時間
		F_RemainingNumber,	//ライバル残数
		RivalGauge,	//ライバルゲージ
		Reward,	//報酬
		MAX	//列挙最大
	}

	/// <summary>スペシャルライブのオブジェクト列挙.</summary>
	private enum SPLIVE_OBJ_NAME
	{
		F_MusicTitle = 0,	//曲名
		F_Difficulty,	//難易度
		F_TImeLimitNumber,	//制限時間
		ClearConditions_F_TImeLimitNumber,	//クリア条件数
		Reward,	//報酬
		CDJacketSprite,	// CDジャケット
		MAX	//列挙最大
	}

	//ダイアログアニメーションタイプ
	public enum AnimationType
	{
		WAIT,
		IN,
		OUT,
		WAIT2,
	}

	/// <summary>ライバル挑戦タイプ.</summary>
	public enum DRAW_TYPE
	{
		/// <summary>
		/// SetViewObject compares its int argument with these values; the rival overload of
		/// DrawDialog passes 1 and the special live overload passes 2.
		/// </summary>
		RIVAL = 1,	//ライバル挑戦
		SP_LIVE	//スペシャルライブ
	}

	/// <summary>初期起動.</summary>
	private void Awake()
	{
		//アニメーター
		m_animator = GetComponent<Animator>();
		//サウンドマネージャー
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		//タイトル
		m_titleTm = transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>();
		//キャラクター2Dのデータを読み込み
		m_char2DParentObj = transform.FindChild("W_Dialog/2DCharacter").gameObject;
		// The Char2DManager is added at runtime to the character holder, which SetViewObject shows
		// only for the rival layout; CharacterDownload feeds it the rival's data.
		m_char2DManager = m_char2DParentObj.AddComponent<Char2DManager>();

		//ライバル挑戦
		m_rivalBaseObj = transform.FindChild("W_Dialog/Rival").gameObject;
		m_rivalObj = new GameObject[(int)RIVAL_OBJ_NAME.MAX];
		m_rivalObj[(int)RIVAL_OBJ_NAME.F_IdolName] = m_rivalBaseObj.transform.FindChild("TargetName/F_IdolName").gameObject;
		m_rivalObj[(int)RIVAL_OBJ_NAME.F_MusicTitle] = m_rivalBaseObj.transform.FindChild("TargetName/F_MusicTitle").gameObject;
		m_rivalObj[(int)RIVAL_OBJ_NAME.F_TImeLimitNumber] = m_rivalBaseObj.transform.FindChild("TImeLimit/F_TImeLimitNumber").gameObject;
		m_rivalObj[(int)RIVAL_OBJ_NAME.F_RemainingNumber] = m_rivalBaseObj.transform.FindChild("Remaining/F_RemainingNumber").gameObject;
		m_rivalObj[(int)RIVAL_OBJ_NAME.RivalGauge] = m_rivalBaseObj.transform.FindChild("Remaining/RivalGauge").gameObject;
		m_rivalObj[(int)RIVAL_OBJ_NAME.Reward] = m_rivalBaseObj.transform.FindChild("Reward").gameObject;

		//スペシャルライブ
		m_spLiveBaseObj = transform.FindChild("W_Dialog/SpecialLive").gameObject;
		m_spliveObj = new GameObject[(int)SPLIVE_OBJ_NAME.MAX];
		m_spliveObj[(int)SPLIVE_OBJ_NAME.F_MusicTitle] = m_spLiveBaseObj.transform.FindChild("TargetName/F_MusicTitle").gameObject;
		m_spliveObj[(int)SPLIVE_OBJ_NAME.F_Difficulty] = m_spLiveBaseObj.transform.FindChild("TargetName/F_Difficulty").gameObject;
		m_spliveObj[(int)SPLIVE_OBJ_NAME.F_TImeLimitNumber] = m_spLiveBaseObj.transform.FindChild("TImeLimit/F_TImeLimitNumber").gameObject;
		m_spliveObj[(int)SPLIVE_OBJ_NAME.ClearConditions_F_TImeLimitNumber] = m_spLiveBaseObj.transform.FindChild("ClearConditions/F_TImeLimitNumber").gameObject;
		m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward] = m_spLiveBaseObj.transform.FindChild("Reward").gameObject;
		// The CD jacket sits directly under W_Dialog, outside the SpecialLive base, so
		// SetViewObject toggles it separately; m_albumImageSpSr below reads the same object.
		m_spliveObj[(int)SPLIVE_OBJ_NAME.CDJacketSprite] = transform.FindChild("W_Dialog/CDJacketSprite").gameObject;

		GameObject itemIcon = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		GameObject dressIcon = (GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon");
		// Each of the four passes places one item icon and one dress icon in slot Icon(i+1) of
		// both layouts, 16 instances in all. The fixed names ItemIcon and PR_DressIcon are the
		// paths DrawDialog and LoadItemData later look up.
		for(int i = 0; i < ITEM_ICON_MAX; i++)
		{
			GameObject icon = Object.Instantiate(itemIcon) as GameObject;
			icon.name = "ItemIcon";
			icon.transform.SetParent(m_rivalObj[(int)RIVAL_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)));
			icon.transform.localPosition = new Vector3(0, 0, -0.01f);

			icon = Object.Instantiate(itemIcon) as GameObject;
			icon.name = "ItemIcon";
			icon.transform.SetParent(m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)));
			icon.transform.localPosition = new Vector3(0, 0, -0.01f);

			icon = Object.Instantiate(dressIcon) as GameObject;
			icon.name = "PR_DressIcon";
			icon.transform.SetParent(m_rivalObj[(int)RIVAL_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)));
			icon.transform.localPosition = new Vector3(0, 0, -0.01f);

			icon = Object.Instantiate(dressIcon) as GameObject;
			icon.name = "PR_DressIcon";
			icon.transform.SetParent(m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)));
			icon.transform.localPosition = new Vector3(0, 0, -0.01f);
		}

		m_albumImageSpSr = transform.FindChild("W_Dialog/CDJacketSprite").GetComponent<SpriteRenderer>();
	}

	/// <summary>初期化.</summary>
	private void Start()
	{
		//ダイアログを閉じるボタン
		transform.FindChild("W_Dialog/B_DialogClose").GetComponent<tk2dUIItem>().OnClick += () => {
			// Closing goes through CloseDialog, so a click while the dialog is already closed
			// plays no sound and no animation.
			CloseDialog();
		};
	}

	/// <summary>更新.</summary>
	private void Update()
	{

	}

	/// <summary>ダイアログを表示.</summary>
	public void DrawDialog(RivalData argRivalData, string argTime, string argAlbumTitle, int argDifficultyNumber)
	{
		// Ignored entirely while open, so a second call cannot replace the rival already shown.
		if(m_openFlag == false)
		{
			m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
			
			m_openFlag = true;

			// 1 is DRAW_TYPE.RIVAL: this hides the special live layout and jacket and shows the
			// rival layout and the character holder.
			SetViewObject(1);

			// Stored because CharacterDownload reads the rival from this field. The remaining
			// count is shown as rdRhp/rdRmhp and the gauge as their ratio, e.g. 30 and 120 give
			// "30/120" and 0.25.
			m_rivalData = argRivalData;

			//ダイアログタイトル
			m_titleTm.text = DialogTextData.TextData[117];
			//アイドル名
			m_rivalObj[(int)RIVAL_OBJ_NAME.F_IdolName].GetComponent<TextMesh>().text = IdolNameTextData.IdolName[m_rivalData.rdRc];
			//曲名
			m_rivalObj[(int)RIVAL_OBJ_NAME.F_MusicTitle].GetComponent<TextMesh>().text = argAlbumTitle;
			//制限時間
			m_rivalObj[(int)RIVAL_OBJ_NAME.F_TImeLimitNumber].GetComponent<TextMesh>().text = argTime;
			//ライバル残数
			m_rivalObj[(int)RIVAL_OBJ_NAME.F_RemainingNumber].GetComponent<tk2dTextMesh>().text = m_rivalData.rdRhp + "/" + m_rivalData.rdRmhp;
			//ライバルゲージ
			m_rivalObj[(int)RIVAL_OBJ_NAME.RivalGauge].GetComponent<tk2dUIProgressBar>().Value = (float)m_rivalData.rdRhp / (float)m_rivalData.rdRmhp;

			//アイテムアイコン取得
			for(int i = 0; i < ITEM_ICON_MAX; i++)
			{
				// Both icons in every slot are hidden first, so slots past the end of rdRi, or
				// with a null entry, stay empty instead of showing the previous rewards.
				m_rivalObj[(int)RIVAL_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1) + "/ItemIcon").gameObject.SetActive(false);
				m_rivalObj[(int)RIVAL_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1) + "/PR_DressIcon").gameObject.SetActive(false);

				// Only the first four entries of rdRi are shown; with two rewards, Icon3 and Icon4
				// stay hidden.
				if(i < argRivalData.rdRi.Length)
				{
					LoadItemData(argRivalData.rdRi[i], m_rivalObj[(int)RIVAL_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)).gameObject);
				}
			}

			// Runs last and depends on m_rivalData being set above.
			CharacterDownload();
		}
	}

	/// <summary>ダイアログを表示.</summary>
	public void DrawDialog(SpliveData argSpLiveData, string argTime, string argAlbumTitle, Sprite argAlbumSprite, int argDifficultyNumber)
	{
		// Same open gate as the rival overload; this layout's data is kept in m_spLiveData.
		if(m_openFlag == false)
		{
			m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
			
			m_openFlag = true;

			// 2 is DRAW_TYPE.SP_LIVE: this hides the character holder and shows the special live
			// layout and the CD jacket.
			SetViewObject(2);
			
			m_spLiveData = argSpLiveData;
			
			//ダイアログタイトル
			m_titleTm.text = DialogTextData.TextData[132];
			//曲名
			m_spliveObj[(int)SPLIVE_OBJ_NAME.F_MusicTitle].GetComponent<TextMesh>().text = argAlbumTitle;
			//難易度
			string tmpStr = string.Format("LiveModeOn_{0:D3}_F", argDifficultyNumber+1);
			// Difficulty is drawn as a sprite chosen by name: the number is raised by one and
			// padded to three digits, so 0 selects LiveModeOn_001_F and 11 selects
			// LiveModeOn_012_F.
			m_spliveObj[(int)SPLIVE_OBJ_NAME.F_Difficulty].GetComponent<tk2dSprite>().SetSprite(tmpStr);
			//制限時間
			m_spliveObj[(int)SPLIVE_OBJ_NAME.F_TImeLimitNumber].GetComponent<TextMesh>().text = argTime;
			//クリア条件
			m_spliveObj[(int)SPLIVE_OBJ_NAME.ClearConditions_F_TImeLimitNumber].GetComponent<TextMesh>().text = argSpLiveData.sdStt;
			//アイテムアイコン取得
			for(int i = 0; i < ITEM_ICON_MAX; i++)
			{
				// Same reset as the rival loop: both icons are hidden before the slots that have
				// an entry in sdSr are refilled.
				m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1) + "/ItemIcon").gameObject.SetActive(false);
				m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1) + "/PR_DressIcon").gameObject.SetActive(false);

				if(i < argSpLiveData.sdSr.Length)
				{
					LoadItemData(argSpLiveData.sdSr[i], m_spliveObj[(int)SPLIVE_OBJ_NAME.Reward].transform.FindChild("Icon" + (i+1)).gameObject);
				}
			}

			// CDジャケット
			m_albumImageSpSr.sprite = argAlbumSprite;
		}
	}

	/// <summary>オブジェクト表示設定処理.</summary>
	private void SetViewObject(int drawType)
	{
		// Both bases are hidden first so that one at most is visible afterwards. A value other
		// than 1 or 2 leaves both hidden and the character holder and jacket as they were.
		m_rivalBaseObj.SetActive(false);
		m_spLiveBaseObj.SetActive(false);
		if(drawType == (int)DRAW_TYPE.RIVAL)
		{
			m_spliveObj[(int)SPLIVE_OBJ_NAME.CDJacketSprite].SetActive(false);
			m_char2DParentObj.SetActive(true);
			m_rivalBaseObj.SetActive(true);
		}
		else if(drawType == (int)DRAW_TYPE.SP_LIVE)
		{
			m_char2DParentObj.SetActive(false);
			m_spLiveBaseObj.SetActive(true);
			m_spliveObj[(int)SPLIVE_OBJ_NAME.CDJacketSprite].SetActive(true);
		}
	}

	/// <summary>ダイアログを閉じる.</summary>
	public void CloseDialog()
	{
		// Only an open dialog closes, so repeated clicks play the sound and the out animation
		// once.
		if(m_openFlag == true)
		{
			//SE:再生
			m_soundManager.EffectAudioPlayName(
				GlobalManager.Instance.GetSeFilename(3),
				false, 100, 0);

			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
			// Clears the rival reference read by CharacterDownload; the next rival DrawDialog sets
			// it again before use.
			m_rivalData = null;
			m_openFlag = false;
		}
	}

	/// <summary>キャラクター.</summary>
	private void CharacterDownload()
	{
		// Reads m_rivalData, so it only works after the rival DrawDialog has stored it; rdRc is
		// also the key into IdolNameTextData.IdolName.
		Debug.Log("[CharacterDownload] : " + m_rivalData.rdRc);

		//キャラクター2D
		m_char2DManager.Init(m_rivalData.rdRc, 1, 0);
	}

	/// <summary>アイテムデータを読み込む.</summary>
	/// <param name="itemData">アイテムデータ.</param>
	/// <param name="icon">アイテムアイコン.</param>
	private void LoadItemData(ItemData itemData, GameObject icon)
	{
		// A null entry leaves the slot with both icons hidden, as DrawDialog set them.
		if(itemData == null)
		{
			return;
		}

		//ドレス
		if(itemData.idIt == 3)
		{
			// When idIt is 3, the dress icon is shown and prepared in three steps: Init,
			// LoadStartItemData, then DrawItem. Any other idIt uses the plain item icon.
			icon.transform.FindChild("ItemIcon").gameObject.SetActive(false);
			icon.transform.FindChild("PR_DressIcon").gameObject.SetActive(true);
			
			GameObject obj = icon.transform.FindChild("PR_DressIcon").gameObject;
			obj.GetComponent<DressIconManager>().Init(itemData);
			obj.GetComponent<DressIconManager>().LoadStartItemData();
			obj.GetComponent<DressIconManager>().DrawItem(true);
		}
		else
		{
			icon.transform.FindChild("ItemIcon").gameObject.SetActive(true);
			icon.transform.FindChild("PR_DressIcon").gameObject.SetActive(false);

			GameObject obj = icon.transform.FindChild("ItemIcon").gameObject;
			// Item icons get Init(false) before LoadIcon receives the data.
			obj.GetComponent<ItemIconManager>().Init(false);
			obj.GetComponent<ItemIconManager>().LoadIcon(itemData);
		}
	}
}
