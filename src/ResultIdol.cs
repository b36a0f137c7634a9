/*
 * Runs the idol result page as a coroutine: a player level-up dialog if the level rose, then one
 * bond level-up dialog per qualifying unit idol, then the cut-in if it is ready to draw. Each
 * dialog sets m_dialogFlg, and the coroutine waits a frame at a time until DialogEnd, passed as
 * the dialog's close callback, clears it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// リザルト3ページ目（アイドル）：レベルアップ・絆レベルアップのダイアログの後にカットイン
/// </summary>
public class ResultIdol : MonoBehaviour
{
	private GameResultResponse	m_gameResultResponse;
	private ResultCutin			m_resultCutin;
	private LevelUpDialog		m_levelUpDialog;
	private bool				m_loadFlg = false;
	private bool				m_dialogFlg = false;

	private void Start()
	{
		m_levelUpDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0413").GetComponent<LevelUpDialog>();
	}

	public void Init(GameResultResponse gameResultResponse)
	{
		m_gameResultResponse = gameResultResponse;
		GetResultCutIn().Init(gameResultResponse);
		m_loadFlg = true;
	}

	public ResultCutin GetResultCutIn()
	{
		if(m_resultCutin == null)
		{
			m_resultCutin = GetComponent<ResultCutin>();
		}
		return m_resultCutin;
	}

	/// <summary>
	/// 読み込み完了チェック
	/// </summary>
	public bool GetLoadFlg()
	{
		return m_loadFlg;
	}

	public void Draw()
	{
		StartCoroutine(IdolAnime());
	}

	private IEnumerator IdolAnime()
	{
		// プレイヤーのレベルアップ
		UserData oldUserData = SingletonMonoBehaviour<GlobalManager>.Instance.g_userData;
		// The old level comes from the global user data, so this has to run before that data is
		// updated with the new result.
		if(m_levelUpDialog != null && oldUserData != null && m_gameResultResponse.gcresUd != null
			&& m_gameResultResponse.gcresUd.udUl > oldUserData.udUl)
		{
			m_dialogFlg = true;
			m_levelUpDialog.DrawLevelUpDialog(m_gameResultResponse, DialogEnd);
			while(m_dialogFlg)
			{
				yield return null;
			}
		}

		// 絆レベルアップ
		if(m_levelUpDialog != null && m_gameResultResponse.grresIrd != null && m_gameResultResponse.grresUd != null)
		{
			for(int i = 0; i < m_gameResultResponse.grresIrd.Length && i < m_gameResultResponse.grresUd.udId.Length; i++)
			{
				GameResultResponse.IdolResultData ird = m_gameResultResponse.grresIrd[i];
				// An idol qualifies only when the first entry of irdIlf is positive; the loop
				// stops at the shorter of the result and unit arrays.
				if(ird == null || ird.irdIlf == null || ird.irdIlf.Length == 0 || ird.irdIlf[0] <= 0)
				{
					continue;
				}
				m_dialogFlg = true;
				m_levelUpDialog.DrawBondLevelUpDialog(m_gameResultResponse, i, DialogEnd);
				while(m_dialogFlg)
				{
					yield return null;
				}
			}
		}

		// ダイアログを閉じた後にカットイン
		if(GetResultCutIn().DrawCheck())
		{
			m_resultCutin.Draw();
		}
	}

	private void DialogEnd()
	{
		m_dialogFlg = false;
	}
}
