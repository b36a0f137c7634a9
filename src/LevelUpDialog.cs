/*
 * Drives one result dialog that can show three views: a player level-up, a bond level-up for one
 * idol, and a battle rank-up. Start caches the child objects by path into arrays and wires the OK
 * button to ButtonClick. Each Draw method raises the global open-dialog count, records its view in
 * m_dialogState, plays that view's in-animation, fills the texts and stores the callback. On OK,
 * ButtonClick plays the matching out-animation, lowers the count and then calls the callback.
 * Start must have run before any Draw call, because the Draw methods read the cached arrays.
 */
using System;
using UnityEngine;

public class LevelUpDialog : MonoBehaviour
{
	public delegate void onComplete();

	/// <summary>
	/// These enums are not referenced in code, but their member order mirrors the literal indices
	/// used for the cached arrays, and each MAX equals that array's length: 2, 4, 4 and 5.
	/// </summary>
	private enum CommonObj
	{
		F_DialogText,
		B_DialogOK,
		MAX
	}

	private enum LevelUpObj
	{
		LevelObject,
		EnergyObject,
		BattleObject,
		FriendObject,
		MAX
	}

	private enum BondLevelUpObj
	{
		Icon,
		F_LevelUpText,
		BondsObject,
		BondsAppealObject,
		MAX
	}

	private enum BattleRankUpObj
	{
		Icon,
		F_SubName,
		F_Rank_L,
		F_Rank_R,
		F_RankUpText,
		MAX
	}

	/// <summary>
	/// The implicit values NON=0, LevelUp=1, BondLevelUp=2 and BattleRankUp=3 are the plain ints
	/// written to m_dialogState.
	/// </summary>
	private enum DialogState
	{
		NON,
		LevelUp,
		BondLevelUp,
		BattleRankUp
	}

	/// <summary>
	/// Holds the callback from the most recent Draw call, so each Draw call replaces the previous
	/// one.
	/// </summary>
	private LevelUpDialog.onComplete m_callback;

	private int m_dialogState;

	private GameObject[] m_commonObj;

	private GameObject m_levelUpBaseObj;

	private GameObject[] m_levelUpObj;

	private GameObject m_bondLevelUpBaseObj;

	private GameObject[] m_bondLevelUpObj;

	private GameObject m_battleRankUpBaseObj;

	private GameObject[] m_battleRankUpObj;

	private BGMEffectManager m_soundManager;

	/// <summary>
	/// Set by every Draw call and cleared by the first OK click after it, so a repeated click
	/// cannot lower the global count twice.
	/// </summary>
	private bool m_isOpen;

	private void Start()
	{
		this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		this.m_commonObj = new GameObject[2];
		this.m_commonObj[0] = base.transform.FindChild("W_Dialog/F_DialogText").gameObject;
		this.m_commonObj[1] = base.transform.FindChild("W_Dialog/B_DialogOK").gameObject;
		// The handler passes "ok", which is the only name that ButtonClick acts on.
		this.m_commonObj[1].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			this.ButtonClick("ok");
		};
		this.m_levelUpBaseObj = base.transform.FindChild("W_Dialog/PlayerLevelUp").gameObject;
		this.m_levelUpObj = new GameObject[4];
		this.m_levelUpObj[0] = this.m_levelUpBaseObj.transform.FindChild("LevelObject").gameObject;
		this.m_levelUpObj[1] = this.m_levelUpBaseObj.transform.FindChild("EnergyObject").gameObject;
		this.m_levelUpObj[2] = this.m_levelUpBaseObj.transform.FindChild("BattleObject").gameObject;
		this.m_levelUpObj[3] = this.m_levelUpBaseObj.transform.FindChild("FriendObject").gameObject;
		this.m_bondLevelUpBaseObj = base.transform.FindChild("W_Dialog/BondsLevelUp").gameObject;
		this.m_bondLevelUpObj = new GameObject[4];
		this.m_bondLevelUpObj[0] = this.m_bondLevelUpBaseObj.transform.FindChild("Icon").gameObject;
		this.m_bondLevelUpObj[1] = this.m_bondLevelUpBaseObj.transform.FindChild("F_LevelUpText").gameObject;
		this.m_bondLevelUpObj[2] = this.m_bondLevelUpBaseObj.transform.FindChild("BondsObject").gameObject;
		this.m_bondLevelUpObj[3] = this.m_bondLevelUpBaseObj.transform.FindChild("BondsAppealObject").gameObject;
		// One icon instance is created here and named "IdolIcon" under the Icon child, so
		// DrawBondLevelUpDialog finds it by that name and reuses it on every call.
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/PR_IdolS") as GameObject) as GameObject;
		gameObject.name = "IdolIcon";
		gameObject.transform.SetParent(this.m_bondLevelUpObj[0].transform);
		gameObject.GetComponent<IdolIconManager>().Init();
		this.m_battleRankUpBaseObj = base.transform.FindChild("W_Dialog/Battle_RankUp").gameObject;
		this.m_battleRankUpObj = new GameObject[5];
		this.m_battleRankUpObj[0] = this.m_battleRankUpBaseObj.transform.FindChild("Icon").gameObject;
		this.m_battleRankUpObj[1] = this.m_battleRankUpBaseObj.transform.FindChild("RankupObject/F_SubName").gameObject;
		this.m_battleRankUpObj[2] = this.m_battleRankUpBaseObj.transform.FindChild("RankupObject/F_Rank_L").gameObject;
		this.m_battleRankUpObj[3] = this.m_battleRankUpBaseObj.transform.FindChild("RankupObject/F_Rank_R").gameObject;
		this.m_battleRankUpObj[4] = this.m_battleRankUpBaseObj.transform.FindChild("F_RankUpText").gameObject;
		// State 0 means that no view is shown, so an OK click before any Draw call finds m_isOpen
		// false and does nothing.
		this.m_dialogState = 0;
	}

	private void Update()
	{
	}

	public void DrawLevelUpDialog(GameResultResponse gameResult, LevelUpDialog.onComplete callback)
	{
		// Every Draw call raises the global open-dialog count and only the first OK click after it
		// lowers it; later clicks are ignored until the next Draw.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		this.m_isOpen = true;
		this.m_dialogState = 1;
		base.transform.GetComponent<Animator>().Play("DialogLevelUpPlayerIn_AN");
		this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(7), false, 100, 0);
		this.m_levelUpObj[0].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[8];
		this.m_levelUpObj[1].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[9];
		this.m_levelUpObj[2].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[10];
		this.m_levelUpObj[3].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[11];
		// The left value is the level in the global user data and the right value is the level
		// from the result, so the dialog shows a change only while the global data still holds the
		// old level.
		this.m_levelUpObj[0].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = string.Empty + SingletonMonoBehaviour<GlobalManager>.Instance.g_userData.udUl;
		this.m_levelUpObj[0].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = string.Empty + gameResult.gcresUd.udUl;
		// Index 0 of grresSlue fills the left number and index 1 fills the right one, which also
		// gets TextData[12] appended in parentheses. For example, {50, 55} shows "50" and
		// "55(...)".
		this.m_levelUpObj[1].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = string.Empty + gameResult.grresSlue[0];
		this.m_levelUpObj[1].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = string.Concat(new object[]
		{
			string.Empty,
			gameResult.grresSlue[1],
			"(",
			CommonTextData.TextData[12],
			")"
		});
		this.m_levelUpObj[2].transform.FindChild("F_Number").GetComponent<TextMesh>().text = CommonTextData.TextData[12];
		this.m_levelUpObj[3].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = string.Empty + gameResult.grresSluf[0];
		this.m_levelUpObj[3].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = string.Empty + gameResult.grresSluf[1];
		// The message is cleared first, so text from an earlier dialog does not remain when the
		// flag is not 1.
		this.m_commonObj[0].GetComponent<TextMesh>().text = string.Empty;
		if (gameResult.grresSf == 1)
		{
			this.m_commonObj[0].GetComponent<TextMesh>().text = DialogTextData.TextData[58];
		}
		this.m_callback = callback;
	}

	public void DrawBondLevelUpDialog(GameResultResponse gameResult, int index, LevelUpDialog.onComplete callback)
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		this.m_isOpen = true;
		this.m_dialogState = 2;
		base.transform.GetComponent<Animator>().Play("DialogLevelUpBondsIn_AN");
		this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(7), false, 100, 0);
		// This reuses the icon that Start created rather than instantiating a new one.
		GameObject gameObject = this.m_bondLevelUpObj[0].transform.FindChild("IdolIcon").gameObject;
		gameObject.GetComponent<IdolIconManager>().LoadIcon(gameResult.grresUd.udId[index].idIi, null);
		gameObject.GetComponent<IdolIconManager>().DrawIcon();
		// The local position and scale are set again on every call, so the icon's placement does
		// not depend on its state after earlier use.
		gameObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.m_bondLevelUpObj[2].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[13];
		this.m_bondLevelUpObj[3].transform.FindChild("F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[14];
		this.m_bondLevelUpObj[1].GetComponent<TextMesh>().text = string.Format(DialogTextData.TextData[56], IdolNameTextData.IdolName[gameResult.grresUd.udId[index].idIi]);
		this.m_bondLevelUpObj[2].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = string.Empty + gameResult.grresUd.udId[index].idIl;
		// The right value is the current bond level plus irdIlf[0]; for example, idIl 5 and
		// irdIlf[0] 2 show "5" and "7". The same index is used for udId and grresIrd, so both
		// arrays must line up by entry.
		this.m_bondLevelUpObj[2].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = string.Empty + (gameResult.grresUd.udId[index].idIl + gameResult.grresIrd[index].irdIlf[0]);
		// Both values are stored as hundredths and divided by 100 for display. For example, 1250
		// becomes 12.5 and shows as "12.5%".
		float num = (float)gameResult.grresUd.udId[index].iadIle[3] / 100f;
		float num2 = (float)gameResult.grresIrd[index].irdIlp / 100f;
		this.m_bondLevelUpObj[3].transform.FindChild("F_Number_L").GetComponent<TextMesh>().text = string.Empty + num + "%";
		this.m_bondLevelUpObj[3].transform.FindChild("F_Number_R").GetComponent<TextMesh>().text = string.Empty + num2 + "%";
		this.m_commonObj[0].GetComponent<TextMesh>().text = string.Empty;
		// The optional message names the same idol as the heading, using the idIi value of the
		// same entry.
		if (gameResult.grresIrd[index].irdSf == 1)
		{
			string format = DialogTextData.TextData[57];
			this.m_commonObj[0].GetComponent<TextMesh>().text = string.Format(format, IdolNameTextData.IdolName[gameResult.grresUd.udId[index].idIi]);
		}
		this.m_callback = callback;
	}

	public void DrawBattleRankUp(BattleResultResponse battleResultResponse, LevelUpDialog.onComplete callback)
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		this.m_isOpen = true;
		this.m_dialogState = 3;
		base.transform.GetComponent<Animator>().Play("DialogCoordinateRankupIn_AN");
		this.m_callback = callback;
		// The sprite name is built from the new rank, padded to three digits. For example,
		// brresBru[1] = 7 gives "VersusRankBig_007_I", while brresBru[0] holds the old rank shown
		// on the left.
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_battleRankUpObj[0].GetComponent<tk2dSprite>(), string.Format("VersusRankBig_{0:D3}_I", battleResultResponse.brresBru[1]), string.Empty);
		this.m_battleRankUpObj[1].GetComponent<TextMesh>().text = DialogTextData.TextData[167];
		this.m_battleRankUpObj[2].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getRankString(battleResultResponse.brresBru[0]);
		this.m_battleRankUpObj[3].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getRankString(battleResultResponse.brresBru[1]);
		this.m_battleRankUpObj[4].GetComponent<TextMesh>().text = DialogTextData.TextData[165];
		// This view has no optional message, so the shared text is always emptied. Unlike the
		// other two Draw methods, no sound is played when it opens.
		this.m_commonObj[0].GetComponent<TextMesh>().text = string.Empty;
	}

	private void ButtonClick(string name)
	{
		if (name == "ok")
		{
			// The guard makes sure only one OK click per Draw call lowers the count and fires the
			// callback.
			if (!this.m_isOpen)
			{
				return;
			}
			this.m_isOpen = false;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			// The out-animation is chosen from the view that was drawn; in state 0 no animation is
			// played, but the callback still runs.
			if (this.m_dialogState == 1)
			{
				base.transform.GetComponent<Animator>().Play("DialogLevelUpPlayerOut_AN");
			}
			else if (this.m_dialogState == 2)
			{
				base.transform.GetComponent<Animator>().Play("DialogLevelUpBondsOut_AN");
			}
			else if (this.m_dialogState == 3)
			{
				base.transform.GetComponent<Animator>().Play("DialogCoordinateRankupOut_AN");
			}
			// The state is reset before the callback, so a callback that opens this dialog again
			// keeps the state it set.
			this.m_dialogState = 0;
			if (this.m_callback != null)
			{
				this.m_callback();
			}
		}
	}
}
