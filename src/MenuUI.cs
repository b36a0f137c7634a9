/*
 * Builds and runs a menu bar of seven buttons found under UICamera/Anchor/Menu. init collects the
 * buttons, their highlight children, six New badges and six pop-ups, wires the click and press
 * handlers, then marks the current entry through setMenuData. SetMenuFlg shows badges and pop-ups
 * from a per-entry flag array and starts a coroutine that cycles each pop-up's text every 2.5
 * seconds through MenuTextData. A click fades to that entry's scene unless a tutorial or a fade is
 * in progress. init must run before setMenuData or SetMenuFlg, since both use the arrays it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUI : MonoBehaviour
{
	/// <summary>
	/// Member order matches the indices of m_menuButton and m_menuOnButton, so a member's int value
	/// can be passed to init or setMenuData; max (7) is only a count and is out of range there.
	/// </summary>
	public enum MENU_TYPE
	{
		HOME,
		IDOL,
		STORY,
		LIVE,
		BATTLE,
		GATYA,
		MENU,
		max
	}

	/// <summary>
	/// Keeps, for each pop-up slot, a list of strings and a cursor that cycles through them; it has
	/// seven slots, though only six pop-ups use it.
	/// </summary>
	private class MenuTextData
	{
		private int[] indexMax;

		private int[] indexCount;

		private string[][] textBundle;

		public MenuTextData()
		{
			indexMax = new int[7];
			indexCount = new int[7];
			textBundle = new string[7][];
		}

		/// <summary>
		/// The cursor is set to 1 here, so the first GetMenuText call returns the second string,
		/// because the caller shows strs[0] directly. With null, indexMax keeps its old value.
		/// </summary>
		public void SetMenuText(int index, string[] strs)
		{
			textBundle[index] = strs;
			indexCount[index] = 1;
			if (strs != null)
			{
				indexMax[index] = strs.Length;
			}
		}

		/// <summary>
		/// Returns the string at the cursor, then advances the cursor and wraps it to 0 at the
		/// length. With three strings, the calls after SetMenuText return [1], [2], [0], [1] and so
		/// on. MenuTextUpdate only calls this for slots whose GetMaxIndex is above 1.
		/// </summary>
		public string GetMenuText(int index)
		{
			string result = textBundle[index][indexCount[index]];
			indexCount[index]++;
			if (indexCount[index] >= indexMax[index])
			{
				indexCount[index] = 0;
			}
			return result;
		}

		public int GetMaxIndex(int index)
		{
			return indexMax[index];
		}
	}

	public ObjectManager3D m_objectManager3D;

	private GameObject m_baseObj;

	/// <summary>
	/// Index of the highlighted entry, a MENU_TYPE value.
	/// </summary>
	private int m_menyType;

	private GameObject[] m_menuButton;

	private GameObject[] m_menuOnButton;

	private GameObject[] m_menuNew;

	private GameObject[] m_menuPop;

	private bool m_setMenuFlg;

	private MenuTextData m_menuTextData = new MenuTextData();

	private BGMEffectManager m_soundManager;

	private GameObject m_dialog002;

	/// <summary>
	/// Dialog_0002 may be absent; it is only used when Battle is clicked with TGS_FLG set.
	/// </summary>
	private void Start()
	{
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002") != null)
		{
			m_dialog002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002");
		}
	}

	/// <summary>
	/// Loops for as long as the coroutine runs. Every 2.5 seconds, each pop-up with more than one
	/// string restarts PopUpChange_AN from its start on layer 0 and shows its next string.
	/// </summary>
	private IEnumerator MenuTextUpdate()
	{
		while (true)
		{
			yield return new WaitForSeconds(2.5f);
			for (int i = 0; i < m_menuPop.Length; i++)
			{
				if (m_menuTextData.GetMaxIndex(i) > 1)
				{
					// Paths are relative to the pop-up object itself, so slot 0 looks for PopUp1
					// and PopUp1/F_PopUpText1 beneath it.
					m_menuPop[i].transform.FindChild(string.Format("PopUp{0:D}", i + 1)).GetComponent<Animator>().Play("PopUpChange_AN", 0, 0f);
					m_menuPop[i].transform.FindChild(string.Format("PopUp{0:D}/F_PopUpText{0:D}", i + 1)).GetComponent<TextMesh>().text = m_menuTextData.GetMenuText(i);
				}
			}
		}
	}

	public void init(int menuType)
	{
		m_baseObj = GameObject.Find("UICamera/Anchor/Menu").gameObject;
		m_baseObj.transform.GetComponent<Animator>().Play("PositionMenuIn_AN");
		// Buttons and highlights cover all seven entries, but badges and pop-ups exist only for
		// the first six, so slot 6 (MENU) has neither.
		m_menuButton = new GameObject[7];
		m_menuOnButton = new GameObject[7];
		m_menuNew = new GameObject[6];
		m_menuPop = new GameObject[6];
		m_menuButton[0] = m_baseObj.transform.FindChild("B_MenuHome").gameObject;
		m_menuButton[1] = m_baseObj.transform.FindChild("B_MenuIdol").gameObject;
		m_menuButton[2] = m_baseObj.transform.FindChild("B_MenuStory").gameObject;
		m_menuButton[3] = m_baseObj.transform.FindChild("B_MenuLive").gameObject;
		m_menuButton[4] = m_baseObj.transform.FindChild("B_MenuBattle").gameObject;
		m_menuButton[5] = m_baseObj.transform.FindChild("B_MenuGatya").gameObject;
		m_menuButton[6] = m_baseObj.transform.FindChild("B_Menu").gameObject;
		m_menuOnButton[0] = m_baseObj.transform.FindChild("B_MenuHome/MenuHomeOn").gameObject;
		m_menuOnButton[1] = m_baseObj.transform.FindChild("B_MenuIdol/MenuIdolOn").gameObject;
		m_menuOnButton[2] = m_baseObj.transform.FindChild("B_MenuStory/MenuStoryOn").gameObject;
		m_menuOnButton[3] = m_baseObj.transform.FindChild("B_MenuLive/MenuLiveOn").gameObject;
		m_menuOnButton[4] = m_baseObj.transform.FindChild("B_MenuBattle/MenuBattleOn").gameObject;
		m_menuOnButton[5] = m_baseObj.transform.FindChild("B_MenuGatya/MenuGatyaOn").gameObject;
		m_menuOnButton[6] = m_baseObj.transform.FindChild("B_Menu/MenuOn").gameObject;
		for (int i = 0; i < 6; i++)
		{
			m_menuNew[i] = m_baseObj.transform.FindChild("S_MenuNew" + (i + 1)).gameObject;
			m_menuPop[i] = m_baseObj.transform.FindChild("PopUp" + (i + 1)).gameObject;
		}
		// Each button passes its MENU_TYPE name to ButtonClick, which picks the scene by comparing
		// the string.
		m_menuButton[0].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("HOME");
		};
		m_menuButton[1].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("IDOL");
		};
		m_menuButton[2].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("STORY");
		};
		m_menuButton[3].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("LIVE");
		};
		m_menuButton[4].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("BATTLE");
		};
		m_menuButton[5].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("GATYA");
		};
		m_menuButton[6].transform.GetComponent<tk2dUIItem>().OnClick += delegate
		{
			ButtonClick("MENU");
		};
		// Pressing any button first cancels a pending character click in the 3D scene, before the
		// click is handled.
		m_menuButton[0].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[1].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[2].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[3].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[4].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[5].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		m_menuButton[6].transform.GetComponent<tk2dUIItem>().OnDown += delegate
		{
			ButtonDown();
		};
		// Every badge and pop-up starts hidden until SetMenuFlg supplies flags.
		for (int j = 0; j < m_menuPop.Length; j++)
		{
			m_menuPop[j].SetActive(false);
			m_menuNew[j].SetActive(false);
		}
		setMenuData(menuType);
	}

	/// <summary>
	/// Turns every highlight off, then turns on only the one at menuType, which must be 0 to 6.
	/// </summary>
	public void setMenuData(int menuType)
	{
		m_menyType = menuType;
		for (int i = 0; i < 7; i++)
		{
			m_menuOnButton[i].SetActive(false);
		}
		m_menuOnButton[m_menyType].SetActive(true);
	}

	/// <summary>
	/// Stores the flags globally, then sets each slot. Null hides everything, and a 0 hides that
	/// slot. Any other value shows the slot's pop-up and first text, plus its New badge except for
	/// slots 3 and 4 (LIVE and BATTLE). A non-null menuFlgs needs at least six entries.
	/// </summary>
	public void SetMenuFlg(int[] menuFlgs)
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_menuFlgs = menuFlgs;
		if (menuFlgs == null)
		{
			for (int i = 0; i < m_menuPop.Length; i++)
			{
				m_menuPop[i].SetActive(false);
				m_menuNew[i].SetActive(false);
			}
		}
		else
		{
			for (int j = 0; j < m_menuPop.Length; j++)
			{
				if (menuFlgs[j] == 0)
				{
					m_menuPop[j].SetActive(false);
					m_menuNew[j].SetActive(false);
					continue;
				}
				m_menuPop[j].SetActive(true);
				if (j == 3 || j == 4)
				{
					m_menuNew[j].SetActive(false);
				}
				else
				{
					m_menuNew[j].SetActive(true);
				}
				SetMenuFlgText(j, menuFlgs[j]);
			}
		}
		// Starts the text rotation whether or not any slot has several strings.
		StartCoroutine(MenuTextUpdate());
	}

	private void SetMenuFlgText(int index, int flg)
	{
		m_menuPop[index].transform.FindChild(string.Format("PopUp{0:D}/F_PopUpText{0:D}", index + 1)).GetComponent<TextMesh>().text = GetMenuFlgText(index, flg);
	}

	/// <summary>
	/// Looks up the strings for this slot and flag. An empty list clears the rotation and yields an
	/// empty text. Otherwise all strings go to MenuTextData and the first is shown now. With
	/// ["a","b"], the pop-up shows a, then b after 2.5 seconds, then a again.
	/// </summary>
	private string GetMenuFlgText(int index, int flg)
	{
		List<string> batchText = MenuBatchTextData.GetBatchText((MenuBatchTextData.MenuBatchIndex)index, flg);
		if (batchText.Count == 0)
		{
			m_menuTextData.SetMenuText(index, null);
			return string.Empty;
		}
		m_menuTextData.SetMenuText(index, batchText.ToArray());
		return batchText[0];
	}

	public void setVisible(bool flg)
	{
		m_baseObj.SetActive(flg);
	}

	private void ButtonDown()
	{
		if (m_objectManager3D != null)
		{
			m_objectManager3D.CharacterClickEventCancel();
		}
	}

	/// <summary>
	/// Ignored while a tutorial is active (g_tutorialState is not 0) or a fade is running.
	/// Otherwise it plays sound effect 2, clears the scene history and fades to the chosen scene
	/// over 0.5 seconds in white.
	/// </summary>
	private void ButtonClick(string name)
	{
		Debug.Log("num = " + SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count);
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState != 0 || FadeInOut.Fading)
		{
			return;
		}
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count != 0)
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Clear();
		}
		if (name == "HOME")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
		}
		else if (name == "IDOL")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Idol", 0.5f, Color.white);
		}
		else if (name == "STORY")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("StorySelect", 0.5f, Color.white);
		}
		else if (name == "LIVE")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("LiveStory", 0.5f, Color.white);
		}
		else if (name == "BATTLE")
		{
			// With TGS_FLG set, Battle shows a message dialog instead of changing scene, which
			// relies on m_dialog002 having been found in Start.
			if (GlobalManager.TGS_FLG)
			{
				m_dialog002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TGS_TEXT, null, null);
			}
			else
			{
				FadeInOut.SceneChangeWaitFlagSetting(true);
				FadeInOut.LoadSceneFade("Battle", 0.5f, Color.white);
			}
		}
		else if (name == "GATYA")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Gacha", 0.5f, Color.white);
		}
		else if (name == "MENU")
		{
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Menu", 0.5f, Color.white);
		}
		// The saved radio selection is kept only when going to Idol.
		if (name != "IDOL" && SingletonMonoBehaviour<GlobalManager>.Instance.g_selectRadioButton != null)
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.g_selectRadioButton.Clear();
		}
	}
}
