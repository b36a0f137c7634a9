/*
 * Drives the reward panel on the result screen, with 12 reward cells in rows of 4 plus three text
 * fields. Start caches the cells, and Init fills them from the response and marks every cell whose
 * grresRcf flag is 2. Draw starts a timed reveal of those cells, and a mouse click cuts it short.
 * Either way the run ends in Skip, which shows a reward dialog for each marked cell in turn and
 * then raises the OK button. m_animeFlg and m_dialogOpen keep cell clicks from opening a dialog
 * while either of these runs.
 */
using System.Collections;
using UnityEngine;

public class ResultReward : MonoBehaviour
{
	private enum BonusButton
	{
		B_MedalScoreC,
		B_MedalScoreB,
		B_MedalScoreA,
		B_MedalScoreS,
		B_MedalComboC,
		B_MedalComboB,
		B_MedalComboA,
		B_MedalComboS,
		B_MedalClearC,
		B_MedalClearB,
		B_MedalClearA,
		B_MedalClearS,
		F_HiSccore,
		F_MaxCombo,
		F_ClearNumber,
		MAX
	}

	private const int REWARD_MAX = 12;

	public GameObject m_dialog0004;

	private GameObject m_centerBaseObj;

	private GameObject[] m_bonusButton;

	private GameResultResponse m_gameResultResponse;

	private bool m_drawCheck;

	private bool m_animeFlg;

	private bool m_dialogOpen;

	private bool m_dialogFlg;

	private void Start()
	{
		this.m_animeFlg = false;
		this.m_drawCheck = false;
		this.m_dialogOpen = false;
		this.m_centerBaseObj = GameObject.Find("UICamera/Anchor/Result/Result5").gameObject;
		// The array order must match the BonusButton enum, because Init, Skip and the coroutines
		// all address cells by this index.
		this.m_bonusButton = new GameObject[15];
		this.m_bonusButton[0] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalScoreC").gameObject;
		this.m_bonusButton[1] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalScoreB").gameObject;
		this.m_bonusButton[2] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalScoreA").gameObject;
		this.m_bonusButton[3] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalScoreS").gameObject;
		this.m_bonusButton[4] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalComboC").gameObject;
		this.m_bonusButton[5] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalComboB").gameObject;
		this.m_bonusButton[6] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalComboA").gameObject;
		this.m_bonusButton[7] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalComboS").gameObject;
		this.m_bonusButton[8] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalClearC").gameObject;
		this.m_bonusButton[9] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalClearB").gameObject;
		this.m_bonusButton[10] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalClearA").gameObject;
		this.m_bonusButton[11] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/B_MedalClearS").gameObject;
		this.m_bonusButton[12] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/F_HiSccore").gameObject;
		this.m_bonusButton[13] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/F_MaxCombo").gameObject;
		this.m_bonusButton[14] = this.m_centerBaseObj.transform.FindChild("MusicgoalGroup/F_ClearNumber").gameObject;
		// Only the 12 medal cells get click handlers. Copying i into index gives each delegate its
		// own value instead of the shared loop variable.
		for (int i = 0; i < 12; i++)
		{
			int index = i;
			this.m_bonusButton[i].GetComponent<tk2dUIItem>().OnClick += delegate
			{
				this.ClickBonusButton(index);
			};
		}
	}

	private void Update()
	{
		// A click while the reveal runs stops it and jumps straight to the end state. Stopping by
		// name works here because Draw starts the coroutine by the same string.
		if (this.m_animeFlg && Input.GetKeyDown(KeyCode.Mouse0))
		{
			base.StopCoroutine("ResultRewardAnime");
			this.Skip();
		}
	}

	/// <summary>
	/// This relies on Start having filled m_bonusButton first. If grresRp is null, nothing is drawn
	/// and DrawCheck stays false.
	/// </summary>
	public void Init(GameResultResponse gameResultResponse)
	{
		this.m_gameResultResponse = gameResultResponse;
		int num = 0;
		if (this.m_gameResultResponse.grresRp != null)
		{
			for (int i = 0; i < this.m_gameResultResponse.grresRp.GetLength(0); i++)
			{
				for (int j = 0; j < this.m_gameResultResponse.grresRp.GetLength(1); j++)
				{
					// Cells are filled row by row, so cell num equals i * columns + j; for 4
					// columns, [1,2] maps to cell 6.
					this.m_bonusButton[num].transform.FindChild("S_MyNum").GetComponent<tk2dTextMesh>().text = this.m_gameResultResponse.grresRp[i, j].ToString();
					// Flags 0 and 2 both start closed, but only 2 is later opened and offered as a
					// dialog. Any other flag is shown already opened.
					if ((int)this.m_gameResultResponse.grresRcf[i, j] == 0 || (int)this.m_gameResultResponse.grresRcf[i, j] == 2)
					{
						if ((int)this.m_gameResultResponse.grresRcf[i, j] == 2)
						{
							this.m_drawCheck = true;
						}
						this.m_bonusButton[num].transform.FindChild("ScoreEffect").GetComponent<Animator>().Play("ResultScoreNotOpen_AN");
					}
					else
					{
						this.m_bonusButton[num].transform.FindChild("ScoreEffect").GetComponent<Animator>().Play("ResultScoreSkip_AN");
					}
					num++;
				}
			}
			// Indices 12 to 14 show the three grresHp values directly on their own text meshes.
			this.m_bonusButton[12].transform.GetComponent<tk2dTextMesh>().text = gameResultResponse.grresHp[0].ToString();
			this.m_bonusButton[13].transform.GetComponent<tk2dTextMesh>().text = gameResultResponse.grresHp[1].ToString();
			this.m_bonusButton[14].transform.GetComponent<tk2dTextMesh>().text = gameResultResponse.grresHp[2].ToString();
		}
	}

	public void Draw()
	{
		base.StartCoroutine("ResultRewardAnime");
	}

	public bool DrawCheck()
	{
		return this.m_drawCheck;
	}

	private void ClickBonusButton(int index)
	{
		if (!this.m_dialogOpen && !this.m_animeFlg)
		{
			// Maps the flat index back to the 4-column grid, for example index 6 reads
			// grresRrl[1,2].
			ItemData itemData = this.m_gameResultResponse.grresRrl[index / 4, index % 4];
			Debug.Log("index = " + index);
			this.m_dialog0004.GetComponent<IconMessageDialog>().DrawIconItemData(itemData.idIn, itemData, new IconMessageDialog.onComplete(this.CallBackDialog));
		}
	}

	private void Skip()
	{
		// flag records whether any cell has flag 2, which decides between running the dialogs and
		// showing the OK button at once.
		bool flag = false;
		// Clearing this first stops Update from calling Skip again and lets cell clicks work once
		// the dialogs finish.
		this.m_animeFlg = false;
		int num = 0;
		for (int i = 0; i < this.m_gameResultResponse.grresRp.GetLength(0); i++)
		{
			for (int j = 0; j < this.m_gameResultResponse.grresRp.GetLength(1); j++)
			{
				if ((int)this.m_gameResultResponse.grresRcf[i, j] == 2)
				{
					flag = true;
					this.m_bonusButton[num].transform.FindChild("ScoreEffect").GetComponent<Animator>().Play("ResultScoreSkip_AN");
				}
				num++;
			}
		}
		if (flag)
		{
			base.StartCoroutine("DialogDraw");
		}
		else
		{
			GameObject.Find("UICamera/Anchor/Result/B_OK").GetComponent<Animator>().Play("ResultButtonUp_AN");
		}
	}

	private IEnumerator ResultRewardAnime()
	{
		this.m_animeFlg = true;
		int time = 0;
		int endTime = 0;
		int index = 0;
		while (index < REWARD_MAX)
		{
			// Only flag-2 cells take part in the timing, and the rest are stepped over one frame
			// each.
			if ((int)this.m_gameResultResponse.grresRcf[index / 4, index % 4] == 2)
			{
				Debug.Log("index = " + index);
				time = 0;
				// endTime is 0 on the first hit, so the first cell opens after about one frame.
				// Each later cell waits about 500 ms, roughly 30 frames at 60 fps.
				while (time <= endTime)
				{
					time += (int)(Time.deltaTime * 1000f);
					yield return 0;
				}
				endTime = 500;
				this.m_bonusButton[index].transform.FindChild("ScoreEffect").GetComponent<Animator>().Play("ResultScoreOpen_AN");
				index++;
			}
			else
			{
				index++;
			}
			yield return 0;
		}
		// A final 500 ms pause comes before Skip, which also runs when a click ends the reveal
		// early.
		time = 0;
		endTime = 500;
		while (time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000f);
			yield return 0;
		}
		this.Skip();
		yield break;
	}

	private IEnumerator DialogDraw()
	{
		this.m_dialogOpen = true;
		int index = 0;
		int indexMax = this.m_gameResultResponse.grresIrd.Length;
		while (index < REWARD_MAX)
		{
			if ((int)this.m_gameResultResponse.grresRcf[index / 4, index % 4] == 2)
			{
				// While a dialog is open, the loop yields without moving index, so the dialogs
				// appear one at a time.
				if (!this.m_dialogFlg)
				{
					ItemData tmpItemData = this.m_gameResultResponse.grresRrl[index / 4, index % 4];
					Debug.Log("index = " + index);
					// The row and column are passed 1-based, for example index 6 gives 2 and 3.
					this.m_dialog0004.GetComponent<IconMessageDialog>().DrawReward(tmpItemData, index / 4 + 1, index % 4 + 1, new IconMessageDialog.onComplete(this.CallBackDialog));
					index++;
					this.m_dialogFlg = true;
				}
			}
			else
			{
				index++;
			}
			yield return 0;
		}
		// This waits for the last dialog to close before the OK button comes up.
		while (this.m_dialogFlg)
		{
			yield return 0;
		}
		GameObject.Find("UICamera/Anchor/Result/B_OK").GetComponent<Animator>().Play("ResultButtonUp_AN");
		this.m_dialogOpen = false;
		yield break;
	}

	private void CallBackDialog()
	{
		base.StartCoroutine(this.DialogClose());
	}

	private IEnumerator DialogClose()
	{
		// m_dialogFlg is cleared only 0.33 s after the dialog reports completion, which delays the
		// next dialog in DialogDraw.
		yield return new WaitForSeconds(0.33f);
		this.m_dialogFlg = false;
		yield break;
	}
}
