/*
 * Shows one idol's profile screen: it loads that idol's large icon, 2D character and 3D model,
 * then fills one of three tabs (status, skill, profile) from the IdolScene response arrays. Start
 * binds the tk2d buttons to ButtonClick, CharChangeButton and TabButtonClick by fixed array
 * indices. initIdolProf resets a load counter and calls LoadProfData, which starts the
 * asynchronous loads and the DataLoadCheck coroutine; the icon and 3D callbacks each add one to
 * idolProfLoadNum, and once both are in and the 2D manager reports m_settingFlag, the tab is drawn
 * and the character fades in. Two flags, idolProfLoadCheck (loading) and m_alphaAnimeCheck
 * (fading), together block input and idol switching through Get3DCharIsRemove. The coordinate,
 * album and skin flows hand the screen to other scripts with MoveOut/MoveIn transitions and come
 * back through callbacks.
 */
using System.Collections;
using UnityEngine;

public class IdolProfileScene : MonoBehaviour
{
	/// <summary>
	/// Shows the idol at index in iresId, but does nothing while a previous load is still running.
	/// Moving to a different index clears m_skinConnectedFlg so the skin list is fetched again for
	/// the new idol; reloading the same index keeps the skin response already fetched. Start must
	/// have run first, because this uses the 3D adapter created there.
	/// </summary>
	public void initIdolProf(int index)
	{
		if (this.idolProfLoadCheck)
		{
			return;
		}
		// The current 3D model is removed before LoadProfData loads the next one through the same
		// adapter.
		this.m_load3DcharAdapter.Remove();
		Debug.Log("index = " + index + ", previndex" + this.m_selectIndex);
		// m_charMax tracks the real response length, so the wraparound in CharChangeButton and
		// IdolProfUpdate covers every idol.
		this.m_charMax = this.m_idolScene.m_idolResponse.iresId.Length;
		if (this.m_selectIndex != index)
		{
			this.m_skinConnectedFlg = false;
		}
		this.m_selectIndex = index;
		// LoadLIconEnd and Load3DCharEnd each add one to this counter; DataLoadCheck waits until
		// it reaches IDOL_PROF_LOADMAX.
		this.idolProfLoadNum = 0;
		this.idolProfLoadCheck = false;
		this.LoadProfData();
	}

	private void Start()
	{
		// Collaborators are found by GameObject name; if a named object is absent, GameObject.Find
		// returns null and the chained GetComponent call throws.
		this.m_idolScene = GameObject.Find("Scripts").GetComponent<IdolScene>();
		this.m_coordinate = GameObject.Find("CoordinateScript").GetComponent<CoordinateScript>();
		this.m_idolDressMethodConnect = GameObject.Find("Connect").GetComponent<idolDressMethodConnect>();
		// The two skin connectors are components on the same GameObject as the dress connector.
		this.m_idolSkinMethodConnect = this.m_idolDressMethodConnect.GetComponent<idolSkinMethodConnect>();
		this.m_idolSkinUpdateMethodConnect = this.m_idolDressMethodConnect.GetComponent<idolSkinUpdateMethodConnect>();
		this.m_dressList = GameObject.Find("DressListScript").GetComponent<DressListScript>();
		// The numeric indices follow IDOL_COMMON_OBJ order: 0 is B_ChangeLeft, 9 B_ChangeRight, 5
		// B_Back, 8 B_Album, 7 B_Coordinate, 6 B_DisplaySwitch, 13 B_SkinChange.
		this.m_idolCommonObj[0].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.CharChangeButton("left");
		};
		this.m_idolCommonObj[9].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.CharChangeButton("right");
		};
		this.m_idolCommonObj[5].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("back");
		};
		this.m_idolCommonObj[8].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("album");
		};
		this.m_idolCommonObj[7].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("coordinate");
		};
		this.m_idolCommonObj[6].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("switch");
		};
		this.m_idolCommonObj[13].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("skinChange");
		};
		// Index 9 of m_idolStatusObj is B_IdolTest in IDOL_STATUS_OBJ order.
		this.m_idolStatusObj[9].transform.GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("idolTest");
		};
		// Each tab object must have a child named "Button"; setTabData also expects a child named
		// "HideBase".
		this.m_idolProfTabObj[0].transform.FindChild("Button").GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.TabButtonClick("status");
		};
		this.m_idolProfTabObj[1].transform.FindChild("Button").GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.TabButtonClick("skill");
		};
		this.m_idolProfTabObj[2].transform.FindChild("Button").GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.TabButtonClick("prof");
		};
		this.m_idolCommonObj[11].GetComponent<TextMesh>().text = MenuTitleTextData.TitleText[0];
		this.m_idolCommonObj[12].GetComponent<TextMesh>().text = MenuTitleTextData.SubTitleText[0];
		this.m_idolProfVoiceObj[0].GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("voice1");
		};
		this.m_idolProfVoiceObj[1].GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			this.ButtonClick("voice2");
		};
		// The 2D character holder is created at runtime under IdolCharacter2D (index 10).
		// ChangeCharDrawType turns index 10 on and off, so this child shows and hides together
		// with the stand sprite.
		this.m_2DcharObj = new GameObject();
		this.m_2DcharObj.transform.parent = this.m_idolCommonObj[10].transform;
		this.m_2DcharObj.transform.localPosition = Vector3.zero;
		this.m_2DcharObj.layer = LayerMask.NameToLayer("UI");
		this.m_2DcharObj.name = "Character2D";
		this.m_char2DManager = this.m_2DcharObj.AddComponent<Char2DManager>();
		// initIdolProf calls Remove on this adapter, so it has to exist before any profile is
		// shown.
		this.m_load3DcharAdapter = new Load3dCharAdapter();
		this.m_load3DcharAdapter.Init();
		// The tutorial dialog is only assigned when it exists; LoadProfData draws it while
		// g_tutorialState is 0.
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null)
		{
			this.m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");
		}
		this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		this.m_scrollDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0701").GetComponent<ScrollDialog>();
	}

	/// <summary>
	/// Called from outside once per update. Only state 1 (IDOL_PROF) reacts; states 2 and 3 leave
	/// the screen idle while the coordinate or album screen is open. In state 1, a flick is ignored
	/// until no load or fade is running. Flick type 1 moves to the next idol and 2 to the previous,
	/// wrapping around: with m_charMax 3, index 2 and flick 1 gives 0, and index 0 and flick 2
	/// gives 2.
	/// </summary>
	public void IdolProfUpdate()
	{
		switch (this.idolProfState)
		{
		case 1:
			Debug.Log(this.idolProfLoadCheck + "," + this.m_alphaAnimeCheck);
			if (!this.Get3DCharIsRemove())
			{
				return;
			}
			if (!this.m_alphaAnimeCheck)
			{
				if (this.m_idolScene.GetFlickType() == 1)
				{
					this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(4), false, 100, 0);
					int index = this.m_selectIndex;
					index++;
					if (index > this.m_charMax - 1)
					{
						index = 0;
					}
					// The old character fades out first (type 2). initIdolProf runs only as the
					// fade's callback, so the new load starts after the old model is invisible.
					base.StartCoroutine(this.AlphaChange3D(2, delegate()
					{
						this.initIdolProf(index);
					}));
				}
				else if (this.m_idolScene.GetFlickType() == 2)
				{
					this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(4), false, 100, 0);
					int index2 = this.m_selectIndex;
					index2--;
					if (index2 < 0)
					{
						index2 = this.m_charMax - 1;
					}
					base.StartCoroutine(this.AlphaChange3D(2, delegate()
					{
						this.initIdolProf(index2);
					}));
				}
			}
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}

	/// <summary>
	/// Reads the entries at m_selectIndex from the IdolScene arrays and starts three loads: the
	/// large icon asset (finished by LoadLIconEnd), the 2D character through Char2DManager, and the
	/// 3D model (finished by Load3DCharEnd). Only the icon and the 3D model add to idolProfLoadNum;
	/// the 2D character is tracked through m_settingFlag. The asset file and prefab names are built
	/// by GlobalManager from idIi and idIs, so a changed skin (idIs) selects a different asset.
	/// </summary>
	private void LoadProfData()
	{
		IdolAllData idolAllData = this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex];
		FashionCoordinate ic = this.m_idolScene.m_fashonCoordinate[this.m_selectIndex];
		CharacterProfile characterProfile = this.m_idolScene.m_characterProfile[this.m_selectIndex];
		this.m_lIconAssetData = this.m_assetBundoleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(1, idolAllData.idIi, idolAllData.idIs), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(1, idolAllData.idIi, idolAllData.idIs), 1, delegate()
		{
			this.LoadLIconEnd();
		});
		this.m_char2DManager.Init(idolAllData.idIi, idolAllData.idIs, 0);
		// The model is spawned at (0, 500, 0), where DataLoadCheck also parks it; AlphaChange3D
		// moves it to m_charPos when the fade-in starts.
		this.m_load3DcharAdapter.Load(idolAllData.idMd, new Vector3(0f, 500f, 0f), null, new Load3dCharAdapter.onComplete(this.Load3DCharEnd));
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
		{
			this.m_dialog0902.GetComponent<TutorialDialog>().Draw(13, null);
		}
		// Started by name. DataLoadCheck's body up to its first yield runs during this call, so
		// idolProfLoadCheck is already true when LoadProfData returns.
		base.StartCoroutine("DataLoadCheck");
	}

	private void setIdolProfState(int state)
	{
		this.idolProfState = state;
	}

	/// <summary>
	/// True only while nothing is loading or fading; every handler that switches idols or screens
	/// checks it before acting.
	/// </summary>
	private bool Get3DCharIsRemove()
	{
		return !this.idolProfLoadCheck && !this.m_alphaAnimeCheck;
	}

	/// <summary>
	/// Ignores clicks while either skin connector reports load state 1, while the 2D character is
	/// not set up, or while a load or fade is running. Each name plays a sound effect from
	/// GlobalManager and then starts the matching flow.
	/// </summary>
	private void ButtonClick(string name)
	{
		if (this.m_idolSkinMethodConnect.GetLoadState() == 1)
		{
			return;
		}
		if (this.m_idolSkinUpdateMethodConnect.GetLoadState() == 1)
		{
			return;
		}
		if (!this.m_char2DManager.m_settingFlag)
		{
			return;
		}
		if (!this.Get3DCharIsRemove())
		{
			return;
		}
		if (name == "back")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			this.m_idolScene.ChangeBaseState(1, -1);
		}
		else if (name == "album")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.setAlbumData();
		}
		else if (name == "coordinate")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.setCoordinateData();
		}
		else if (name == "switch")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			// Toggles between CHAR_DRAW_TYPE values 1 (3D) and 2 (2D); any other value is left
			// unchanged.
			if (this.m_charDrawType == 1)
			{
				this.ChangeCharDrawType(2);
			}
			else if (this.m_charDrawType == 2)
			{
				this.ChangeCharDrawType(1);
			}
		}
		else if (name == "idolTest")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.m_idolScene.ChangeBaseState(1, 5);
		}
		else if (name == "skinChange")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			base.StartCoroutine(this.setSkinChangeData());
		}
		else if (name == "voice1")
		{
			// Both voice buttons play lines for the current idol's idIi, and differ only in the
			// number passed.
			SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(this.m_soundManager, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, 63);
		}
		else if (name == "voice2")
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(this.m_soundManager, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, 64);
		}
	}

	/// <summary>
	/// Steps the idol index with wraparound: with m_charMax 2 and index 0, "left" gives -1 and
	/// wraps to 1, and "right" gives 1. Any other name leaves the index unchanged, so the same idol
	/// fades out and reloads. Unlike ButtonClick, this checks only Get3DCharIsRemove.
	/// </summary>
	private void CharChangeButton(string name)
	{
		if (!this.Get3DCharIsRemove())
		{
			return;
		}
		int index = this.m_selectIndex;
		if (name == "left")
		{
			index--;
			if (index < 0)
			{
				index = this.m_charMax - 1;
			}
		}
		else if (name == "right")
		{
			index++;
			if (index > this.m_charMax - 1)
			{
				index = 0;
			}
		}
		base.StartCoroutine(this.AlphaChange3D(2, delegate()
		{
			this.initIdolProf(index);
		}));
	}

	/// <summary>
	/// Maps the tab names to the 1-based IDOL_PROF_TAB values 1 to 3. Tab switching is not blocked
	/// by loads or fades.
	/// </summary>
	private void TabButtonClick(string name)
	{
		if (name == "status")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.setTabData(1);
		}
		else if (name == "skill")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.setTabData(2);
		}
		else if (name == "prof")
		{
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			this.setTabData(3);
		}
	}

	/// <summary>
	/// selectTab is 1-based; selectTab - 1 indexes m_profBase and m_idolProfTabObj, so 0 or a value
	/// past their length throws. The method first redraws the header shared by all tabs (name, bond
	/// level and gauge, icon, stand sprite, rank gauge), then fills only the selected tab's
	/// widgets, and finally records the tab so the next reload redraws it.
	/// </summary>
	private void setTabData(int selectTab)
	{
		IdolAllData idolAllData = this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex];
		for (int i = 0; i < this.m_profBase.Length; i++)
		{
			this.m_profBase[i].SetActive(false);
		}
		this.m_profBase[selectTab - 1].SetActive(true);
		this.m_idolCommonObj[1].transform.GetComponent<TextMesh>().text = IdolNameTextData.IdolName[idolAllData.idIi];
		this.m_idolCommonObj[2].transform.GetComponent<tk2dTextMesh>().text = idolAllData.idIl.ToString();
		// Server values are in hundredths, scaled to a 0..1 bar: iadIle[2] = 45 gives 0.45.
		this.m_idolCommonObj[3].transform.GetComponent<tk2dUIProgressBar>().Value = (float)idolAllData.iadIle[2] / 100f;
		for (int j = 0; j < this.m_idolProfTabObj.Length; j++)
		{
			this.m_idolProfTabObj[j].transform.FindChild("HideBase").gameObject.SetActive(false);
		}
		this.m_idolProfTabObj[selectTab - 1].transform.FindChild("HideBase").gameObject.SetActive(true);
		this.m_idolCommonObj[4].transform.GetComponent<SpriteRenderer>().sprite = this.m_lIconSprite;
		this.m_idolCommonObj[10].transform.GetComponent<SpriteRenderer>().sprite = this.m_standSprite;
		// Reapplies the current draw type so that the 3D or 2D visibility is correct after the
		// redraw.
		this.ChangeCharDrawType(this.m_charDrawType);
		this.m_idolStatusObj[1].transform.GetComponent<tk2dUIProgressBar>().Value = (float)idolAllData.iadIrsn[2] / 100f;
		// Status objects 8 (S_Max) and 9 (B_IdolTest) start hidden; 8 is shown only when
		// iadIrsn[1] is 0, and 9 stays hidden here.
		this.m_idolStatusObj[8].SetActive(false);
		this.m_idolStatusObj[9].SetActive(false);
		if (idolAllData.iadIrsn[1] == 0)
		{
			this.m_idolStatusObj[8].SetActive(true);
		}
		switch (selectTab)
		{
		case 1:
		{
			Debug.Log("tmpIdolAllData.idItap = " + idolAllData.idItap);
			// DataSet fills the gauge, attribute, bond, appeal and charm figures read below.
			IdolStatusSettingManager idolStatusSettingManager = new IdolStatusSettingManager();
			idolStatusSettingManager.DataSet(idolAllData, 0);
			// The rank sprite name is zero-padded to three digits: idIr 5 gives "IdolRank_005_F".
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_idolStatusObj[0].transform.GetComponent<tk2dSprite>(), string.Format("IdolRank_{0:D3}_F", idolAllData.idIr), string.Empty);
			// The loop runs over idIap, so m_statusAttBaner needs at least as many entries, each
			// with a "Point" child.
			for (int k = 0; k < idolAllData.idIap.Length; k++)
			{
				this.m_statusAttBaner[k].transform.GetComponent<tk2dUIProgressBar>().Value = idolStatusSettingManager.attGaugeNum[k];
				// Shows the total followed by the bond part: attNum 120 and attBondNum 15 give
				// "135(+15)".
				this.m_statusAttBaner[k].transform.FindChild("Point").transform.transform.GetComponent<tk2dTextMesh>().text = string.Concat(new object[]
				{
					string.Empty,
					idolStatusSettingManager.attNum[k] + idolStatusSettingManager.attBondNum[k],
					"(+",
					idolStatusSettingManager.attBondNum[k],
					")"
				});
			}
			this.m_idolStatusObj[2].GetComponent<tk2dTextMesh>().text = string.Empty + idolAllData.iadIrsn[0];
			this.m_idolStatusObj[3].GetComponent<tk2dTextMesh>().text = string.Empty + idolAllData.iadIrsn[1];
			// Hundredths shown as a decimal: iadIle[3] = 250 gives "2.5".
			this.m_idolStatusObj[4].GetComponent<tk2dTextMesh>().text = string.Empty + (float)idolAllData.iadIle[3] / 100f;
			string text = string.Empty + idolStatusSettingManager.appealBond;
			Debug.Log(string.Concat(new object[]
			{
				"len = ",
				text.Length,
				" num = ",
				text
			}));
			this.m_idolStatusObj[7].GetComponent<tk2dTextMesh>().text = "(+" + idolStatusSettingManager.appealBond + ")";
			Vector3 localPosition = this.m_idolStatusObj[7].transform.localPosition;
			Debug.Log("tmpBonus.Length = " + text.Length);
			// Places the appeal number left of the bonus label by 0.3 plus 0.138 per character of
			// the bonus: appealBond 42 has 2 characters, so x shifts by 0.576. y is fixed at 1.37.
			localPosition.x -= 0.3f + 0.138f * (float)text.Length;
			localPosition.y = 1.37f;
			this.m_idolStatusObj[5].transform.localPosition = localPosition;
			// The appeal figure shown includes its bond bonus.
			this.m_idolStatusObj[5].GetComponent<tk2dTextMesh>().text = string.Empty + (idolStatusSettingManager.appeal + idolStatusSettingManager.appealBond);
			this.m_idolStatusObj[6].GetComponent<tk2dTextMesh>().text = string.Empty + idolStatusSettingManager.charm;
			break;
		}
		case 2:
			this.m_idolSkillObj[0].GetComponent<TextMesh>().text = string.Empty + idolAllData.iadIsn;
			this.m_idolSkillObj[1].GetComponent<TextMesh>().text = string.Empty + idolAllData.iadIst;
			this.m_idolSkillObj[4].GetComponent<TextMesh>().text = "Lv." + idolAllData.iadIsl;
			this.m_idolSkillObj[2].GetComponent<TextMesh>().text = string.Empty + idolAllData.iddCd.ddDcn;
			this.m_idolSkillObj[3].GetComponent<TextMesh>().text = string.Empty + idolAllData.iddCd.ddDcd;
			// Four dress skill slots; a slot stays hidden when cdDsi is null or shorter than the
			// slot index.
			for (int l = 0; l < IdolProfileScene.IDOL_DRESS_SKILLMAX; l++)
			{
				this.m_dressSkillObj[l].SetActive(false);
				if (idolAllData.iddCd.cdDsi != null && l < idolAllData.iddCd.cdDsi.Length)
				{
					this.m_dressSkillObj[l].SetActive(true);
					SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_dressSkillObj[l].transform.FindChild("S_SkillBase").transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillBase_{0:D3}_S", idolAllData.iddCd.cdDsi[l]), string.Empty);
					this.m_dressSkillObj[l].transform.FindChild("F_SkillName").transform.GetComponent<TextMesh>().text = string.Empty + SkillTextData.SkillNameData[idolAllData.iddCd.cdDsi[l]];
					this.m_dressSkillObj[l].transform.FindChild("F_SkillEfficacy").transform.GetComponent<TextMesh>().text = idolAllData.iddCd.cdDst[l];
					// cdDsl carries two digits: the tens digit is the number of full stars and
					// also picks the level sprite, and the ones digit picks the sprite of the next
					// star. For example, cdDsl 23 gives stars 1 and 2 sprite 004, star 3 sprite
					// 003, and star 4 stays at 000.
					int fullStars = idolAllData.iddCd.cdDsl[l] / 10;
					SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_dressSkillObj[l].transform.FindChild("F_Level").transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillLevel_{0:D3}_F", fullStars), string.Empty);
					// Every star is reset to sprite 000 first, because the fill loop below stops
					// after the partial star and leaves the rest untouched.
					for (int m = 0; m < IdolProfileScene.IDOL_DRESS_STARMAX; m++)
					{
						SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_dressSkillObj[l].transform.FindChild("Star" + (m + 1)).transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillStar_{0:D3}_S", 0), string.Empty);
					}
					for (int n = 0; n < IdolProfileScene.IDOL_DRESS_STARMAX; n++)
					{
						// When fullStars is 4 or more, all four stars are full and no partial star
						// is drawn.
						if (n < fullStars)
						{
							SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_dressSkillObj[l].transform.FindChild("Star" + (n + 1)).transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillStar_{0:D3}_S", 4), string.Empty);
						}
						else
						{
							int partialStar = idolAllData.iddCd.cdDsl[l] % 10;
							SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(this.m_dressSkillObj[l].transform.FindChild("Star" + (n + 1)).transform.GetComponent<tk2dSprite>(), string.Format("Idol_SkillStar_{0:D3}_S", partialStar), string.Empty);
							break;
						}
					}
				}
			}
			break;
		case 3:
		{
			// Reorders ipdresPt into display order: slot 0 takes element 0, slot 1 element 5, slot
			// 2 element 4, slot 3 element 11, and so on to slot 12, which takes element 12.
			string[] array = new string[]
			{
				idolAllData.ipdresPt[0],
				idolAllData.ipdresPt[5],
				idolAllData.ipdresPt[4],
				idolAllData.ipdresPt[11],
				idolAllData.ipdresPt[7],
				idolAllData.ipdresPt[8],
				idolAllData.ipdresPt[9],
				idolAllData.ipdresPt[10],
				idolAllData.ipdresPt[6],
				idolAllData.ipdresPt[1],
				idolAllData.ipdresPt[2],
				idolAllData.ipdresPt[3],
				idolAllData.ipdresPt[12]
			};
			for (int itemIndex = 0; itemIndex < idolAllData.ipdresPt.Length; itemIndex++)
			{
				this.m_idolProfObj[itemIndex].transform.GetComponent<TextMesh>().text = array[itemIndex];
			}
			break;
		}
		}
		// Remembered so that DataLoadCheck redraws the same tab after a switch or reload.
		this.m_idolProfTab = selectTab;
	}

	/// <summary>
	/// State 2 stops IdolProfUpdate from reacting to flicks. MoveOut, the CoordinateDraw call
	/// (which shares this screen's 3D adapter), CoordinateScript.LoadCheck and
	/// CoordinateScript.MoveIn are handed to GlobalManager.CallMove; backCoordinate is the way
	/// back.
	/// </summary>
	private void setCoordinateData()
	{
		this.setIdolProfState(2);
		base.StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300, new GlobalManager.onComplete(this.MoveOut), delegate()
		{
			this.m_coordinate.CoordinateDraw(this.m_load3DcharAdapter, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex], new CoordinateScript.onComplete(this.backCoordinate));
		}, new GlobalManager.onCompleteBool(this.m_coordinate.LoadCheck), new GlobalManager.onComplete(this.m_coordinate.MoveIn), null));
	}

	/// <summary>
	/// Returns to state 1. If the coordinate screen reports a reload, IdolScene is told the profile
	/// changed and the idol is reloaded; MoveInNoChar is used then because DataLoadCheck fades in
	/// the new model. Otherwise MoveIn restores and fades in the existing model.
	/// </summary>
	private void backCoordinate()
	{
		this.setIdolProfState(1);
		if (this.m_coordinate.GetReloadFlg())
		{
			this.m_idolScene.m_profileChangeFlg = true;
			this.initIdolProf(this.m_selectIndex);
			this.MoveInNoChar();
		}
		else
		{
			this.MoveIn();
		}
	}

	/// <summary>
	/// State 3 stops flick handling. The dress request carries this idol's idIi, idreqDgt 1, and
	/// the user, session and world ids, and IdolDressMethodCallback builds m_idolDressResponse from
	/// the result. The connector is also passed to CallMove, and InitDraw reads
	/// m_idolDressResponse.
	/// </summary>
	private void setAlbumData()
	{
		this.setIdolProfState(3);
		this.m_idolDressMethodConnect.m_data.ireqIi = this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi;
		this.m_idolDressMethodConnect.m_data.idreqDgt = 1;
		this.m_idolDressMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		this.m_idolDressMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		this.m_idolDressMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		this.m_idolDressMethodConnect.connect(new BaseConnect.onComplete(this.IdolDressMethodCallback), true);
		base.StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300, new GlobalManager.onComplete(this.MoveOut), delegate()
		{
			this.m_dressList.InitDraw(2, this.m_idolDressResponse, new DressListScript.onComplete(this.backAlbumData), 0, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex], null);
		}, new GlobalManager.onCompleteBool(this.m_dressList.IconLoadCheck), new GlobalManager.onComplete(this.m_dressList.MoveIn), this.m_idolDressMethodConnect));
	}

	private void backAlbumData()
	{
		this.setIdolProfState(1);
		this.MoveIn();
	}

	/// <summary>
	/// Coroutine behind the skin button. The skin list is requested only once per idol: the flag is
	/// set before connecting, and later clicks reuse m_idolSkinResponse. While the request is
	/// running, ButtonClick ignores clicks because the connector reports load state 1.
	/// </summary>
	private IEnumerator setSkinChangeData()
	{
		Debug.Log(this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi);
		this.m_scrollDialog.m_dialogType = ScrollDialog.DialogType.CHAR_SKIN;
		if (!this.m_skinConnectedFlg)
		{
			this.m_skinConnectedFlg = true;
			this.m_idolSkinMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
			this.m_idolSkinMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
			this.m_idolSkinMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			this.m_idolSkinMethodConnect.m_data.ireqIi = this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi;
			this.m_idolSkinMethodConnect.connect(new BaseConnect.onComplete(this.IdolSkinMethodCallback), true);
			// Polls once per frame until the connector reaches state 2; IdolSkinMethodCallback has
			// filled m_idolSkinResponse by the time the dialog reads it.
			while (this.m_idolSkinMethodConnect.GetLoadState() != 2)
			{
				yield return null;
			}
		}
		// The dialog receives the current skin (idsresSs), the skin ids (idsresSi) and their names
		// (idsresSn), and calls backSkinChangeData when it closes.
		this.m_scrollDialog.DrawDialog(this.m_idolSkinResponse.idsresSs, this.m_idolSkinResponse.idsresSi, this.m_idolSkinResponse.idsresSn, new ScrollDialog.onComplete(this.backSkinChangeData));
		yield break;
	}

	/// <summary>
	/// Runs when the skin dialog closes. If the selected skin differs from the current one, it
	/// sends an update with no callback and changes the local data without waiting for a reply. It
	/// then redraws IdolScene's image and the 2D character, and reloads the large icon for the new
	/// idIs. Recording the new skin as current means that picking it again does nothing.
	/// </summary>
	private void backSkinChangeData()
	{
		if (this.m_idolSkinResponse.idsresSi != null)
		{
			int selectUseItemIndexNumber = this.m_scrollDialog.GetSelectUseItemIndexNumber();
			Debug.Log(this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi + "," + this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber]);
			if (this.m_idolSkinResponse.idsresSs != this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber])
			{
				this.m_idolSkinUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
				this.m_idolSkinUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
				this.m_idolSkinUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
				this.m_idolSkinUpdateMethodConnect.m_data.ireqIi = this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi;
				this.m_idolSkinUpdateMethodConnect.m_data.idsreqSt = this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber];
				this.m_idolSkinUpdateMethodConnect.connect(null, true);
				// idIs is written before the icon load below, because the asset and prefab names
				// are built from it.
				this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIs = this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber];
				this.m_idolScene.UpdateCharImage(this.m_selectIndex, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIs, 1);
				this.m_char2DManager.Init(this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber], 0);
				this.m_lIconAssetData = this.m_assetBundoleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(1, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIs), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(1, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIi, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idIs), 1, delegate()
				{
					this.LoadLIconUpdate();
				});
				this.m_idolSkinResponse.idsresSs = this.m_idolSkinResponse.idsresSi[selectUseItemIndexNumber];
			}
		}
	}

	/// <summary>
	/// Turns the loaded texture into a full-size sprite with a centered pivot, releases the bundle
	/// entry by id, and counts one of the IDOL_PROF_LOADMAX loads. The sprite is shown later by
	/// setTabData.
	/// </summary>
	private void LoadLIconEnd()
	{
		Debug.Log("LoadLIconEnd = " + this.m_lIconAssetData._asset_name);
		Texture2D texture2D = (Texture2D)this.m_lIconAssetData._asset;
		this.m_lIconSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
		this.m_assetBundoleManager.RemoveAsset(this.m_lIconAssetData._id);
		this.idolProfLoadNum++;
	}

	/// <summary>
	/// Same conversion, but used after a skin change: it does not count toward the load total and
	/// puts the sprite straight onto I_IconLL (index 4), because no setTabData call follows.
	/// </summary>
	private void LoadLIconUpdate()
	{
		Texture2D texture2D = (Texture2D)this.m_lIconAssetData._asset;
		this.m_lIconSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
		this.m_assetBundoleManager.RemoveAsset(this.m_lIconAssetData._id);
		this.m_idolCommonObj[4].transform.GetComponent<SpriteRenderer>().sprite = this.m_lIconSprite;
	}

	/// <summary>
	/// Same texture-to-sprite conversion for m_standAssetData, which setTabData shows on
	/// IdolCharacter2D.
	/// </summary>
	private void LoadStandCharEnd()
	{
		Texture2D texture2D = (Texture2D)this.m_standAssetData._asset;
		this.m_standSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
		this.m_assetBundoleManager.RemoveAsset(this.m_standAssetData._id);
	}

	/// <summary>
	/// Counts the 3D load, starts the model's motion using the idol's mdPi and mdIi, and turns it
	/// to m_charRot.
	/// </summary>
	private void Load3DCharEnd()
	{
		this.idolProfLoadNum++;
		MotionSelectScript.Set3DCharMotion(this.m_load3DcharAdapter, 33, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idMd.mdPi, this.m_idolScene.m_idolResponse.iresId[this.m_selectIndex].idMd.mdIi);
		this.m_load3DcharAdapter.getGameCharacterManager().SetCharacterRotation(this.m_charRot);
	}

	/// <summary>
	/// Hides both the 3D model and IdolCharacter2D, then shows only the one that matches type; any
	/// value other than 1 or 2 leaves both hidden.
	/// </summary>
	private void ChangeCharDrawType(int type)
	{
		this.m_charDrawType = type;
		Debug.Log("ChangeCharDrawType = " + this.m_charDrawType);
		this.m_load3DcharAdapter.getGameCharacterManager().SetVisible(false);
		this.m_idolCommonObj[10].SetActive(false);
		if (this.m_charDrawType == 1)
		{
			this.m_load3DcharAdapter.getGameCharacterManager().SetVisible(true);
		}
		else if (this.m_charDrawType == 2)
		{
			this.m_idolCommonObj[10].SetActive(true);
		}
	}

	/// <summary>
	/// Fades the 3D model and the 2D character together over endTime = 300 ms of Time.deltaTime.
	/// Type 1 goes from 0 to 1 and type 2 from 1 to 0. Both are first moved to their display
	/// positions, so a model parked at y = 500 appears as it fades in. m_alphaAnimeCheck blocks
	/// input for the whole fade.
	/// </summary>
	private IEnumerator AlphaChange3D(int type, IdolProfileScene.onComplete callback)
	{
		float baseAlpha = 0f;
		float nowAlpha = 0f;
		float maxAlpha = 1f;
		int time = 0;
		int endTime = 300;
		this.m_alphaAnimeCheck = true;
		this.m_2DcharObj.transform.localPosition = Vector3.zero;
		this.m_load3DcharAdapter.getGameCharacterManager().SetCharacterPosition(this.m_charPos);
		GameCharacterManager tmpGameChar = this.m_load3DcharAdapter.getGameCharacterManager();
		if (type == 1)
		{
			baseAlpha = 0f;
		}
		else if (type == 2)
		{
			baseAlpha = 1f;
		}
		while (time <= endTime)
		{
			// With 16 ms frames, time goes 16, 32 … 288, then 304, so the last fade-in alpha is
			// 304/300, about 1.01.
			time += (int)(Time.deltaTime * 1000f);
			float tmpAlpha = maxAlpha * ((float)time / (float)endTime);
			if (type == 2)
			{
				tmpAlpha *= -1f;
			}
			nowAlpha = baseAlpha + tmpAlpha;
			tmpGameChar.SetAlpha(nowAlpha);
			Color color = new Color(1f, 1f, 1f, nowAlpha);
			this.m_char2DManager.SetColor(color);
			Debug.Log("alpha = " + nowAlpha);
			yield return 0;
		}
		// The callback runs before the flag clears. When the callback is initIdolProf,
		// DataLoadCheck has already set idolProfLoadCheck, so input stays blocked without a gap.
		if (callback != null)
		{
			callback();
		}
		this.m_alphaAnimeCheck = false;
		yield break;
	}

	/// <summary>
	/// Waits for a profile load to finish and then shows it. A second run while one is in progress
	/// exits at once. Both characters are parked at y = 500 while their assets arrive.
	/// </summary>
	private IEnumerator DataLoadCheck()
	{
		if (this.idolProfLoadCheck)
		{
			yield break;
		}
		this.idolProfLoadCheck = true;
		this.m_2DcharObj.transform.localPosition = new Vector3(0f, 500f, 0f);
		this.m_load3DcharAdapter.getGameCharacterManager().SetCharacterPosition(new Vector3(0f, 500f, 0f));
		while (this.idolProfLoadNum < IdolProfileScene.IDOL_PROF_LOADMAX)
		{
			yield return 0;
		}
		while (!this.m_char2DManager.m_settingFlag)
		{
			yield return 0;
		}
		if (this.idolProfLoadNum >= IdolProfileScene.IDOL_PROF_LOADMAX)
		{
			this.idolProfLoadCheck = false;
			// Set before the delayed fade so that Get3DCharIsRemove stays false during the
			// CallWaitSec wait; AlphaChange3D clears it when the fade-in ends.
			this.m_alphaAnimeCheck = true;
			this.setTabData(this.m_idolProfTab);
			base.StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallWaitSec(100, delegate()
			{
				base.StartCoroutine(this.AlphaChange3D(1, null));
			}));
			// The scene-change wait flag is cleared and IdolScene is switched to base state 2 once
			// the profile is drawn.
			FadeInOut.SceneChangeWaitFlagSetting(false);
			this.m_idolScene.ChangeBaseState(2, -1);
		}
		yield break;
	}

	/// <summary>
	/// Brings the profile UI back after another screen: it shows the header and back button, plays
	/// the slide-in animations, and restores the draw type, position and rotation before fading the
	/// character in.
	/// </summary>
	public void MoveIn()
	{
		this.m_leftObj.transform.FindChild("UpObject").gameObject.SetActive(true);
		this.m_idolCommonObj[5].SetActive(true);
		this.m_leftObj.transform.FindChild("LeftObject").GetComponent<Animator>().Play("LeftObjectIn_AN");
		this.m_rightObj.transform.FindChild("RightObject").GetComponent<Animator>().Play("RightObjectIn_AN");
		this.ChangeCharDrawType(this.m_charDrawType);
		this.m_load3DcharAdapter.getGameCharacterManager().SetCharacterPosition(this.m_charPos);
		this.m_load3DcharAdapter.getGameCharacterManager().SetCharacterRotation(this.m_charRot);
		base.StartCoroutine(this.AlphaChange3D(1, null));
	}

	/// <summary>
	/// Same UI slide-in as MoveIn without touching the character, for when a reload's DataLoadCheck
	/// handles the fade-in.
	/// </summary>
	public void MoveInNoChar()
	{
		this.m_leftObj.transform.FindChild("UpObject").gameObject.SetActive(true);
		this.m_idolCommonObj[5].SetActive(true);
		this.m_leftObj.transform.FindChild("LeftObject").GetComponent<Animator>().Play("LeftObjectIn_AN");
		this.m_rightObj.transform.FindChild("RightObject").GetComponent<Animator>().Play("RightObjectIn_AN");
	}

	/// <summary>
	/// Hides the header and back button, plays the slide-out animations and fades the character
	/// out, in that order.
	/// </summary>
	public void MoveOut()
	{
		this.m_leftObj.transform.FindChild("UpObject").gameObject.SetActive(false);
		this.m_idolCommonObj[5].SetActive(false);
		this.m_leftObj.transform.FindChild("LeftObject").GetComponent<Animator>().Play("LeftObjectOut_AN");
		this.m_rightObj.transform.FindChild("RightObject").GetComponent<Animator>().Play("RightObjectOut_AN");
		base.StartCoroutine(this.AlphaChange3D(2, null));
	}

	/// <summary>
	/// Replaces any earlier response with one parsed from the connector's resultData.
	/// </summary>
	private void IdolDressMethodCallback()
	{
		if (this.m_idolDressResponse != null)
		{
			this.m_idolDressResponse = null;
		}
		this.m_idolDressResponse = new IdolDressResponse();
		this.m_idolDressResponse.setData(this.m_idolDressMethodConnect.resultData);
	}

	private void IdolSkinMethodCallback()
	{
		this.m_idolSkinResponse = new IdolSkinResponse();
		this.m_idolSkinResponse.setData(this.m_idolSkinMethodConnect.resultData);
	}

	/// <summary>
	/// Number of load callbacks DataLoadCheck waits for: LoadLIconEnd and Load3DCharEnd.
	/// </summary>
	private static int IDOL_PROF_LOADMAX = 2;

	/// <summary>
	/// Dress skill slots drawn on the skill tab; m_dressSkillObj needs this many entries.
	/// </summary>
	private static int IDOL_DRESS_SKILLMAX = 4;

	/// <summary>
	/// Stars per dress skill slot, drawn on children named Star1 to Star4.
	/// </summary>
	private static int IDOL_DRESS_STARMAX = 4;

	public AssetBundleManager m_assetBundoleManager;

	public GameObject m_leftObj;

	public GameObject m_rightObj;

	public GameObject[] m_profBase;

	public GameObject[] m_idolProfTabObj;

	/// <summary>
	/// Indexed by number in IDOL_COMMON_OBJ order.
	/// </summary>
	public GameObject[] m_idolCommonObj;

	public GameObject[] m_idolStatusObj;

	public GameObject[] m_statusAttBaner;

	public GameObject[] m_idolSkillObj;

	public GameObject[] m_dressSkillObj;

	public GameObject[] m_idolProfObj;

	public GameObject[] m_idolProfVoiceObj;

	/// <summary>
	/// Shared index into iresId, m_fashonCoordinate and m_characterProfile of IdolScene.
	/// </summary>
	private int m_selectIndex;

	private AssetBundleData m_lIconAssetData;

	private AssetBundleData m_standAssetData;

	private Sprite m_lIconSprite;

	private Sprite m_standSprite;

	private GameObject m_2DcharObj;

	private Char2DManager m_char2DManager;

	private IdolScene m_idolScene;

	private CoordinateScript m_coordinate;

	private DressListScript m_dressList;

	/// <summary>
	/// True while a fade runs, and also from the end of DataLoadCheck until the delayed fade-in
	/// ends.
	/// </summary>
	private bool m_alphaAnimeCheck;

	private Load3dCharAdapter m_load3DcharAdapter;

	private BGMEffectManager m_soundManager;

	private ScrollDialog m_scrollDialog;

	private idolDressMethodConnect m_idolDressMethodConnect;

	private idolSkinMethodConnect m_idolSkinMethodConnect;

	private IdolSkinResponse m_idolSkinResponse;

	private idolSkinUpdateMethodConnect m_idolSkinUpdateMethodConnect;

	private IdolDressResponse m_idolDressResponse;

	/// <summary>
	/// True once the skin list has been fetched for the current idol; cleared when initIdolProf
	/// moves to another index.
	/// </summary>
	private bool m_skinConnectedFlg;

	private GameObject m_dialog0902;

	private int[,] m_idolProfCharAnime = new int[,]
	{
		{
			2,
			1,
			34
		},
		{
			2,
			2,
			33
		},
		{
			2,
			3,
			33
		}
	};

	/// <summary>
	/// Position the 3D model returns to whenever it is faded or moved back in.
	/// </summary>
	private Vector3 m_charPos = new Vector3(0.46f, 0.19f, 0.18f);

	private Vector3 m_charRot = new Vector3(0f, 18f, 0f);

	/// <summary>
	/// Replaced by the response length in initIdolProf.
	/// </summary>
	private int m_charMax = 2;

	private int idolProfLoadNum;

	/// <summary>
	/// Holds IDOL_PROF_STATE values; only 1 lets IdolProfUpdate react to flicks.
	/// </summary>
	private int idolProfState = 1;

	/// <summary>
	/// 1-based IDOL_PROF_TAB value that DataLoadCheck passes to setTabData.
	/// </summary>
	private int m_idolProfTab = 1;

	/// <summary>
	/// CHAR_DRAW_TYPE value applied by ChangeCharDrawType.
	/// </summary>
	private int m_charDrawType = 1;

	/// <summary>
	/// True from the start of DataLoadCheck until both loads and the 2D setup are done.
	/// </summary>
	private bool idolProfLoadCheck;

	/// <summary>
	/// Names the slots of m_idolCommonObj; the numeric indices used in Start, setTabData and
	/// ChangeCharDrawType follow this order.
	/// </summary>
	private enum IDOL_COMMON_OBJ
	{
		B_ChangeLeft,
		F_IdolName,
		F_BondsLevel,
		BondsGauge,
		I_IconLL,
		B_Back,
		B_DisplaySwitch,
		B_Coordinate,
		B_Album,
		B_ChangeRight,
		IdolCharacter2D,
		F_Title,
		F_SubTitle,
		B_SkinChange
	}

	/// <summary>
	/// Names the slots of m_idolStatusObj, matching the indices 0 to 9 used in setTabData and
	/// Start.
	/// </summary>
	private enum IDOL_STATUS_OBJ
	{
		S_IdolRank,
		IdolRankGauge,
		F_SupportDenom,
		F_SupportNumer,
		F_BondsBornus,
		F_AppealNumber,
		F_BonusNumber,
		F_AppealRate,
		S_Max,
		B_IdolTest
	}

	private enum IDOL_PROF_OBJ
	{
		F_Item1,
		F_Item2,
		F_Item3,
		F_Item4,
		F_Item5,
		F_Item7,
		F_Item8,
		F_Item9,
		F_Item10
	}

	/// <summary>
	/// Names the slots of m_idolSkillObj, matching indices 0 to 4 in the skill tab.
	/// </summary>
	private enum IDOL_SKILL_OBJ
	{
		F_IdolSkillName,
		F_IdolSkillEfficacy,
		F_CharmSkillName,
		F_CharmSkillEfficacy,
		F_IdolSkillLevel
	}

	private enum IDOL_PROF_VOICE
	{
		B_Voice1,
		B_Voice2
	}

	/// <summary>
	/// Values passed to setIdolProfState by the coordinate, album and return flows.
	/// </summary>
	private enum IDOL_PROF_STATE
	{
		IDOL_PROF = 1,
		IDOL_DRESSUP,
		IDOL_ALBUM
	}

	private enum IDOL_PROF_TAB
	{
		STATUS = 1,
		SKILL,
		PROFILE
	}

	private enum CHAR_DRAW_TYPE
	{
		DRAW_3D = 1,
		DRAW_2D
	}

	/// <summary>
	/// Fade directions for AlphaChange3D's type argument.
	/// </summary>
	private enum ALPHA_CHANGE
	{
		IN = 1,
		OUT
	}

	/// <summary>
	/// Callback run by AlphaChange3D when a fade ends.
	/// </summary>
	public delegate void onComplete();
}
