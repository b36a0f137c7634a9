/*
 * Fills one selectable entry in a live story friend/guest list from a UserLiveProfileData record
 * and toggles whether that entry is chosen. Awake caches the child objects that Init later writes
 * the icon, stats, dress slots, rank sprites and overlays into. When the idol icon finishes
 * loading, LoadIdolIconEvent tags it by the sort type stored in Init and reports this entry's
 * index to the LiveStoryScene. Clicks go through CheckBtnClickEvent, which keeps the scene's
 * selected count, remaining-slot number and m_friendSelectNumberIndex list in step, replacing the
 * oldest choice once the cap is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiveStoryFriend : MonoBehaviour
{
	/// <summary>
	/// Compared against Init's int drawType argument: BATTLE_MY shows Base2 and FriendHideObject
	/// and hides the guest marker, BATTLE_ENEMY shows only FriendHideObject, and NORMAL leaves both
	/// hidden.
	/// </summary>
	public enum DrawType : int
	{
		NORMAL = 0,
		BATTLE_ENEMY,
		BATTLE_MY,
	}

	/// <summary>
	/// LoadIdolIconEvent turns each value into a DrawSortType code; only the five attribute values
	/// also pass an attribute type.
	/// </summary>
	public enum GuestIconSortType : int
	{
		CUTE,
		POP,
		COOL,
		PURE,
		SEXY,
		APLEAL_POINT,
		CHARM_BONUS,
		FRIENDSHIP_LV,
	}
	
	public delegate void onComplete();
	/// <summary>
	/// Invoked on click only when m_parentsScript is null, in place of the selection toggle.
	/// </summary>
	private onComplete m_callBack;

	private LiveStoryScene		m_parentsScript;
	public GameObject			m_idolIconObj;
	public IdolIconManager		m_idolIconScript;
	private int					m_indexNumber;
	/// <summary>
	/// Seconds the icon must stay held before Update calls ContentsView.
	/// </summary>
	private float				m_iconContentViewTime = 2.0f;

	/*	情報欄					   */
	private	tk2dUIItem			m_friendBaseBtn;
	private tk2dTextMesh		m_idolAppealTkTm;
	private tk2dTextMesh		m_idolSkullTkTm;
	private tk2dTextMesh		m_charmBonusTkTm;
	private tk2dSlicedSprite	m_elementTkSp;
	private TextMesh[]			m_dressNameTm;
	private tk2dSprite[]		m_dressRareTkSp;
	private GameObject[]		m_dressNoneObj;
	private tk2dTextMesh[]		m_typeNumberTkTm;

	/// <summary>
	/// Public so that another entry can clear it when it evicts this one from a full selection.
	/// </summary>
	public	bool				m_selectFlag;
	private GameObject			m_checkMarkObj;
	private TextMesh			m_userNameTm;
	private tk2dTextMesh		m_userRankNumberTkTm;
	private tk2dTextMesh		m_friendLevelTkTm;
	private	tk2dTextMesh		m_dressPointTkTm;

	private GameObject			m_friendViewObj;

	private bool				m_idolIconDownBtnOnFlag;
	private float				m_iconContentViewNowTime;
	private bool				m_iconContentViewFlag;
	private GameObject			m_parentObject;
	private GuestIconSortType	m_guestIconSortType;

	void Awake()
	{
		// m_parentsScript is null if the Scripts object has no LiveStoryScene; clicks then run
		// m_callBack and icon loads skip the scene notification.
		m_parentsScript		= GameObject.Find("Scripts").GetComponent<LiveStoryScene>();
		m_friendBaseBtn		= this.transform.GetComponent<tk2dUIItem>();

		m_idolAppealTkTm	= this.transform.FindChild("Info1/F_IdolAppealNum").GetComponent<tk2dTextMesh>();
		m_idolSkullTkTm		= this.transform.FindChild("Info1/F_IdolSkillNum").GetComponent<tk2dTextMesh>();
		m_charmBonusTkTm	= this.transform.FindChild("Info1/F_CharmBonusNum").GetComponent<tk2dTextMesh>();
		m_elementTkSp		= this.transform.FindChild("Info1/W_IdolSkillBase").GetComponent<tk2dSlicedSprite>();

		// Each dress array has four slots, and the dress setters index them by input position, so
		// incoming dress arrays may hold at most four entries.
		m_dressNameTm	= new TextMesh[4];
		for(int count=0; count<m_dressNameTm.Length; count++)
		{
			m_dressNameTm[count] = this.transform.FindChild("Info2/DressName" + (count+1)).GetComponent<TextMesh>();
		}
		m_dressRareTkSp	= new tk2dSprite[4];
		for(int count=0; count<m_dressRareTkSp.Length; count++)
		{
			m_dressRareTkSp[count] = this.transform.FindChild("Info2/Rare" + (count+1)).GetComponent<tk2dSprite>();
		}
		m_dressNoneObj = new GameObject[4];
		for(int count=0; count<m_dressNoneObj.Length; count++)
		{
			m_dressNoneObj[count] = this.transform.FindChild("Info2/DressNone" + (count+1)).gameObject;
		}

		// Five type-number fields, so SetTypeNumberTkTm needs input arrays of at most five
		// entries.
		m_typeNumberTkTm	= new tk2dTextMesh[5];
		for(int count=0; count<m_typeNumberTkTm.Length; count++)
		{
			m_typeNumberTkTm[count] = this.transform.FindChild("Info3/F_TypeNumber" + (count+1)).GetComponent<tk2dTextMesh>();
		}

		m_checkMarkObj = this.transform.FindChild("S_CheckMark").gameObject;

		m_userNameTm = this.transform.FindChild("F_UserName").GetComponent<TextMesh>();
		m_userRankNumberTkTm = this.transform.FindChild("F_RankNumber").GetComponent<tk2dTextMesh>();
		m_friendLevelTkTm	= this.transform.FindChild("FriendStatus/F_FriendLevel").GetComponent<tk2dTextMesh>();
		m_dressPointTkTm	= this.transform.FindChild("F_DressPoint").GetComponent<tk2dTextMesh>();

		m_friendViewObj = this.transform.FindChild("FriendStatus").gameObject;
		// The parent is searched for sibling entries named "FriendSelect" plus an index when a
		// full selection evicts its oldest entry.
		m_parentObject = this.transform.parent.gameObject;
	}

	void Start()
	{
		Debug.Log("[LiveStartF]>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");

		/* アイドルアイコン */
		m_idolIconScript.Init();
		/* 情報欄 */
		SetCheckObj(false);
	}

	/// <summary>
	/// Held time accumulates only while the icon button is down and resets to zero on release.
	/// After it passes 2 seconds, ContentsView runs every frame, but its flag lets it log only
	/// once.
	/// </summary>
	void Update()
	{
		if(this.m_idolIconDownBtnOnFlag)
		{
			if(m_iconContentViewTime < m_iconContentViewNowTime)
			{
				ContentsView();
			}
			m_iconContentViewNowTime += Time.deltaTime;
		}
		else
		{
			m_iconContentViewNowTime = 0.0f;
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps disabled entries from reacting and
	/// stops handlers stacking across re-enables.
	/// </summary>
	void OnEnable()
	{
		m_friendBaseBtn.OnClick	+= CheckBtnClickEvent;
	}

	void OnDisable()
	{
		m_friendBaseBtn.OnClick	-= CheckBtnClickEvent;
	}

	void IdolIconBtnDownEvent()
	{
		Debug.Log("[IdolIconBtnDownEvent]");
		this.m_idolIconDownBtnOnFlag = true;
	}

	void IdolIconBtnUpEvent()
	{
		this.m_idolIconDownBtnOnFlag = false;
	}

	void CheckBtnClickEvent()
	{
		if(m_parentsScript != null)
		{
			if(!m_selectFlag)
			{
				// Selection is ignored while the scene reports a drag, so scrolling the list does
				// not pick entries; deselecting, in the else branch, is not blocked by a drag.
				if(!m_parentsScript.m_DragFlag)
				{
					if(m_parentsScript.GetFriendSelectMaxNumber() > m_parentsScript.GetFriendSelectNowNumber())
					{
						m_selectFlag = true;
						m_parentsScript.SetFriendSelectNowNumber(m_parentsScript.GetFriendSelectNowNumber()+1);
						// The scene is given the slots still free, e.g. max 3 with 2 now selected
						// gives 1.
						m_parentsScript.SetFriendNumber(m_parentsScript.GetFriendSelectMaxNumber() - m_parentsScript.GetFriendSelectNowNumber());
						m_parentsScript.m_friendSelectNumberIndex.Add(m_indexNumber);
						SetCheckObj(m_selectFlag);
					}
					else
					{
						// At the cap, the first index in the list (the oldest pick) is unchecked
						// and swapped for this one, so the selected count does not change.
						// Example: max 2, list [4,7], clicking entry 9 clears FriendSelect4 and
						// leaves [7,9].
						if(m_parentObject != null)
						{
							LiveStoryFriend tmpFriendScript = m_parentObject.transform.FindChild("FriendSelect" + m_parentsScript.m_friendSelectNumberIndex[0]).GetComponent<LiveStoryFriend>();
							tmpFriendScript.m_selectFlag = false;
							tmpFriendScript.SetCheckObj(tmpFriendScript.m_selectFlag);
							// List.Remove drops the first matching value, which is element 0 here.
							m_parentsScript.m_friendSelectNumberIndex.Remove(m_parentsScript.m_friendSelectNumberIndex[0]);

							m_selectFlag = true;
							m_parentsScript.m_friendSelectNumberIndex.Add(m_indexNumber);
							SetCheckObj(m_selectFlag);
						}
					}
				}
			}
			else
			{
				m_selectFlag = false;
				m_parentsScript.SetFriendSelectNowNumber(m_parentsScript.GetFriendSelectNowNumber()-1);
				m_parentsScript.SetFriendNumber(m_parentsScript.GetFriendSelectMaxNumber() - m_parentsScript.GetFriendSelectNowNumber());
				SetCheckObj(m_selectFlag);
				// Removes this entry's index by value, wherever it sits in the selection order.
				m_parentsScript.m_friendSelectNumberIndex.Remove(m_indexNumber);
			}
		}
		else
		{
			if(m_callBack != null)
			{
				m_callBack();
			}
		}
	}

	void ContentsView()
	{
		if(!m_iconContentViewFlag)
		{
			Debug.Log("[ContentsView]");
			m_iconContentViewFlag = true;
		}
	}

	/// <summary>
	/// SetIndexNumber runs before SetIdolIcon because the icon-load callback reports m_indexNumber
	/// to the scene.
	/// </summary>
	public void Init( int argIndex, UserLiveProfileData argProfileData, GuestIconSortType argSortType, int drawType = 0, onComplete callback = null )
	{
		m_callBack = callback;
		m_guestIconSortType = argSortType;
		SetIndexNumber( argIndex );
		SetIdolIcon(argProfileData.ulpdCid); /* アイドルアイコン */
		// Appeal shown is the sum of three values, e.g. 1000 + 200 + 50 gives "1250pt".
		SetIdolAppealTkTextMesh(argProfileData.ulpdCid.idItap + argProfileData.ulpdCid.idItabp + argProfileData.ulpdCid.idItalp); /* 情報欄 */
		SetIdolSkullTkTextMesh(argProfileData.ulpdCid.idIsv);/* 情報欄 */
		SetCharmBonusTkTextMesh(argProfileData.ulpdCid.idItch);/* 情報欄 */

		int tmpTypeNumberIndex = 0;
		for(int count=0; count<argProfileData.ulpdCid.idIap.Length; count++)
		{
			if(count>0)
			{
				int currentTypeNumber = argProfileData.ulpdCid.idIap[count]+argProfileData.ulpdCid.idIabp[count]+argProfileData.ulpdCid.idIalp[count];
				int beforeTypeNumber = argProfileData.ulpdCid.idIap[tmpTypeNumberIndex-1]+argProfileData.ulpdCid.idIabp[tmpTypeNumberIndex-1]+argProfileData.ulpdCid.idIalp[tmpTypeNumberIndex-1];
				if(currentTypeNumber > beforeTypeNumber)
				{
					tmpTypeNumberIndex = count + 1;
				}
			}
			else
			{
				tmpTypeNumberIndex = count + 1;
			}
		}
		SetElementTkSp(argProfileData.ulpdCid.idIst);/* 情報欄 */
		SetDressNameTextMesh(argProfileData.ulpdDn);/* 情報欄 */
		SetDressRareTkSp(argProfileData.ulpdDr);/* 情報欄 */
		SetTypeNumberTkTm(argProfileData.ulpdCid.idIap, argProfileData.ulpdCid.idIabp, argProfileData.ulpdCid.idIalp);/* 情報欄 */
		SetUserNameTextMesh(argProfileData.updUn); /* 情報欄 */
		SetUserRankNumberTkTextMesh(argProfileData.updUl);/* 情報欄 */
		SetFriendLevelTkTextMesh(argProfileData.updFl);/* 情報欄 */
		SetDressPointTkTextMesh(argProfileData.ulpdFp);/* 情報欄 */
		// SetFriendView(false) turns Base/Guest on, so the next line must follow it to hide the
		// marker again. The end state is: 1 or 2 shows the guest marker, 3 or 4 shows the friend
		// status, other positive values show neither, and zero or less shows the guest marker.
		if(argProfileData.updFus > 0)
		{
			SetFriendView(false);
			this.transform.FindChild("Base/Guest").gameObject.SetActive(false);
			if(argProfileData.updFus == 1 || argProfileData.updFus == 2)
			{
				this.transform.FindChild("Base/Guest").gameObject.SetActive(true);
			}
			else if(argProfileData.updFus == 3 || argProfileData.updFus == 4)
			{
				SetFriendView(true);
			}
		}
		else
		{
			SetFriendView(false);
		}

		// Sprite names pad the rank to three digits, e.g. 7 gives "ProducerRank_007_I".
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.transform.FindChild("I_PlayerRank").GetComponent<tk2dSprite>(),
		                                 string.Format("ProducerRank_{0:D3}_I", argProfileData.updUr), string.Empty);
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.transform.FindChild("I_VSRank").GetComponent<tk2dSprite>(),
		                                 string.Format("VersusRank_{0:D3}_I", argProfileData.updBr), string.Empty);

		// The bonus badge starts hidden and is shown only for a nonzero updBrb, so a reused entry
		// does not keep an old badge.
		this.transform.FindChild("I_VSRank/Bonus").gameObject.SetActive(false);
		if(argProfileData.updBrb != 0)
		{
			this.transform.FindChild("I_VSRank/Bonus").gameObject.SetActive(true);
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.transform.FindChild("I_VSRank/Bonus").GetComponent<tk2dSprite>(),
			                                                 string.Format("Ranking_{0:D3}_I", argProfileData.updBrb), string.Empty);
		}
		// Both overlays are reset before drawType is applied so earlier Init calls leave nothing
		// behind.
		this.transform.FindChild("FriendHideObject").gameObject.SetActive(false);
		this.transform.FindChild("Base2").gameObject.SetActive(false);
		if(drawType == (int)DrawType.BATTLE_MY)
		{
			this.transform.FindChild("Base2").gameObject.SetActive(true);
			this.transform.FindChild("FriendHideObject").gameObject.SetActive(true);
			// This overrides any guest marker turned on by the updFus branch above, so this step
			// must come after it.
			this.transform.FindChild("Base/Guest").gameObject.SetActive(false);
		}
		else if(drawType == (int)DrawType.BATTLE_ENEMY)
		{
			this.transform.FindChild("FriendHideObject").gameObject.SetActive(true);
		}
		else if(drawType == (int)DrawType.NORMAL)
		{

		}

	}

	public void SetIndexNumber(int argNumber)
	{
		m_indexNumber = argNumber;
	}

	public void SetIdolIcon(IdolData argIdolData)
	{
		m_idolIconScript.LoadIcon(argIdolData, LoadIdolIconEvent);
	}

	/// <summary>
	/// Called by the icon manager once LoadIcon finishes. The first DrawSortType argument is a
	/// display code and the second is an attribute type, with 0 for the non-attribute sorts.
	/// </summary>
	void LoadIdolIconEvent()
	{
		switch(m_guestIconSortType)
		{
		case GuestIconSortType.CUTE:
			m_idolIconScript.DrawSortType(18,(int)GlobalManager.ATTRIBUTE_TYPE.cute);
			break;
		case GuestIconSortType.POP:
			m_idolIconScript.DrawSortType(19,(int)GlobalManager.ATTRIBUTE_TYPE.pop);
			break;
		case GuestIconSortType.COOL:
			m_idolIconScript.DrawSortType(20,(int)GlobalManager.ATTRIBUTE_TYPE.cool);
			break;
		case GuestIconSortType.PURE:
			m_idolIconScript.DrawSortType(21,(int)GlobalManager.ATTRIBUTE_TYPE.pure);
			break;
		case GuestIconSortType.SEXY:
			m_idolIconScript.DrawSortType(22,(int)GlobalManager.ATTRIBUTE_TYPE.sexy);
			break;
		case GuestIconSortType.APLEAL_POINT:
			m_idolIconScript.DrawSortType(2,0);
			break;
		case GuestIconSortType.CHARM_BONUS:
			m_idolIconScript.DrawSortType(4,0);
			break;
		case GuestIconSortType.FRIENDSHIP_LV:
			m_idolIconScript.DrawSortType(9,0);
			break;
		}
		if(m_parentsScript != null)
		{
			m_parentsScript.IconLoadEvent(m_indexNumber);
		}
	}

	public void SetIdolAppealTkTextMesh(int argNumber)
	{
		m_idolAppealTkTm.text = (argNumber + "pt");
	}

	/// <summary>
	/// The skill value is shown as a percentage.
	/// </summary>
	public void SetIdolSkullTkTextMesh(int argNumber)
	{
		m_idolSkullTkTm.text = (argNumber + "%");
	}

	public void SetCharmBonusTkTextMesh(int argNumber)
	{
		m_charmBonusTkTm.text = (argNumber + "pt");
	}

	public void SetElementTkSp(int argNumber)
	{
		// Chooses the skill-type frame by number, e.g. 3 gives "Guest_IdolSkillType_003".
		m_elementTkSp.SetSprite(string.Format("Guest_IdolSkillType_{0:D3}", argNumber));
	}

	public void SetDressNameTextMesh(string[] argDressName)
	{
		for(int count=0; count<argDressName.Length; count++)
		{
			m_dressNameTm[count].text = argDressName[count];
		}
	}

	/// <summary>
	/// Integer division by 10 picks the rarity sprite, e.g. 25 gives "DressRare_002". Values from 0
	/// to 9, and negatives, give 0 or less, which shows the empty-slot placeholder instead.
	/// </summary>
	public void SetDressRareTkSp(int[] argNumber)
	{
		for(int count=0; count<argNumber.Length; count++)
		{
			int num = argNumber[count] / 10;
			if(num > 0)
			{
				m_dressNoneObj[count].SetActive(false);
				m_dressRareTkSp[count].SetSprite(string.Format("DressRare_{0:D3}", num));
			}
			else
			{
				m_dressNoneObj[count].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each field shows base plus bonus plus point for one type. The bonus and point arrays must be
	/// at least as long as argNumber.
	/// </summary>
	public void SetTypeNumberTkTm(int[] argNumber, int[] argBonusNumber, int[] argPoint)
	{
		for(int count=0; count<argNumber.Length; count++)
		{
			m_typeNumberTkTm[count].text = ("" + (argNumber[count] + argBonusNumber[count] + argPoint[count]));
		}
	}

	public void SetCheckObj(bool argFlag)
	{
		m_checkMarkObj.SetActive(argFlag);
	}

	public void SetUserNameTextMesh(string argUserName)
	{
		m_userNameTm.text = argUserName;
	}

	public void SetUserRankNumberTkTextMesh(int argNumber)
	{
		m_userRankNumberTkTm.text = ("" + argNumber);
	}

	public void SetFriendLevelTkTextMesh(int argNumber)
	{
		m_friendLevelTkTm.text = ("" + argNumber);
	}

	public void SetDressPointTkTextMesh(int argNumber)
	{
		m_dressPointTkTm.text = ("" + argNumber);
	}

	/// <summary>
	/// The friend status panel and the guest marker are always set opposite to each other here.
	/// </summary>
	public void SetFriendView(bool argFlag)
	{
		m_friendViewObj.SetActive(argFlag);

		if(argFlag)
		{
			this.transform.FindChild("Base/Guest").gameObject.SetActive(false);
		}
		else
		{
			this.transform.FindChild("Base/Guest").gameObject.SetActive(true);
		}
	}
}
