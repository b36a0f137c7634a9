/*
 * Builds and runs a settings dialog with groups for rendering quality, cut-in quality, note sound
 * effect, a practice launcher, a timing offset and a note-line type, wiring each to child objects
 * found under a fixed scroll-area path. Awake locates the animator, sound manager and scrollbar,
 * hooks the OK and Cancel buttons, and builds every group once through Init. Draw raises the
 * global open-dialog count, plays the in-animation and loads the current values from GlobalManager
 * into the widgets. Button clicks change only each widget's own selected number. OK commits those
 * numbers back through CloseDialog and runs the stored callback, while Cancel discards them, and
 * m_openFlag keeps a second close from acting until Draw sets it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class QualityDialog : MonoBehaviour 
{
    /// <summary>
    /// Callback type that CloseDialog runs after the new values have been written to GlobalManager;
    /// the Cancel path never runs it.
    /// </summary>
    public delegate void onComplete();
    /// <summary>
    /// Replaced on every Draw call and may be null, in which case CloseDialog skips the call.
    /// </summary>
    private onComplete m_okCallback;

    /// <summary>
    /// The enum's integer values index m_animationTypeStr, so its order must match that array's
    /// order.
    /// </summary>
    enum AnimationType
    {
        WAIT,    // アニメの位置合わせのためのゼロのアニメ
        IN,      // ウィンドウを表示するアニメ
        OUT,     // ウィンドウを非表示にするアニメ
        WAIT2,   // 表示後に静止状態にするアニメ
    };

    /// <summary>
    /// Animator state names passed to m_animator.Play, looked up by (int)AnimationType; only IN and
    /// OUT are played in this class.
    /// </summary>
    private string[] m_animationTypeStr = {
        "DialogWait_AN",
        "DialogIn_AN",
        "DialogOut_AN",
        "DialogWait2_AN"
    };

    enum MainButtonType
    {
        OK,
        CANCEL
    };

    /// <summary>
    /// Values index m_objectCategoryPathStr through GetMainPath; MAX equals that array's length and
    /// has no path entry, so it must not be passed in.
    /// </summary>
    enum ObjectCategoryType
    {
        QUALITY,
        CUTIN,
        SE,
        PRACTICE,
        TIMING,
        NOTES_LINE,
        MAX
    };

    /// <summary>
    /// Filled and given their text once by CategoryTitleInit, and not changed afterwards.
    /// </summary>
    private TextMesh[] m_categoryTitle;
    private TextMesh[] m_categorySubTitle;

    private QualityRadioButtonSelect m_qualityCategory, m_cutInCategory;

    private QualityOnOffButtonSelect m_seCategory;

    private QualityClickButtonSelect m_practiceCategory;

    private QualityLeftRightButtonSelect m_timingCategory;

    private Animator m_animator;

    private BGMEffectManager m_soundManager;

    private tk2dUIScrollbar m_scrollbar;

    /// <summary>
    /// Every category lookup starts from this prefix; for example GetMainPath(QUALITY) yields
    /// "W_Dialog/ScrollArea/Content/SortCategory1/".
    /// </summary>
    private string m_basePath = "W_Dialog/ScrollArea/Content/";
    private string[] m_objectCategoryPathStr = new string[]
    {
        "SortCategory1/",
        "CutInQuality/",
        "NotesSEChange/",
        "NotesTapPractice/",
        "NotesTiming/",
        "NotesLineType/"
    };

    /// <summary>
    /// Only the Length of this array and the three below is read, to set how many buttons each
    /// group builds: three for quality, two for cut-in, two for SE and three for note line.
    /// </summary>
    private int[] m_qualityType = new int[]
    {
        0,
        1,
        2
    };

    private int[] m_cutinType = new int[]
    {
        0,
        1
    };

    private int[] m_seType = new int[]
    {
        0,
        1
    };

    private int[] m_notesLineType = new int[] 
    {
        0,
        1,
        2
    };

    /// <summary>
    /// Radio group for the note-line setting; CloseDialog copies its selection into
    /// GlobalManager.gameLine and PlayerPrefs "lineNum".
    /// </summary>
    private QualityRadioButtonSelect m_notesLine;

	/// <summary>
	/// True from Draw until the first close; both OK and Cancel test and clear it, so the global
	/// open count is decremented once and settings are committed once.
	/// </summary>
	private bool m_openFlag;

    // Use this for initialization
	private void Awake()
	{
        m_animator = GetComponent<Animator>();
		// GameObject.Find returns null when no object named SoundManager exists, so the scene must
		// contain one or this line throws.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        m_scrollbar = transform.FindChild("W_Dialog/ScrollArea/Scrollbar").GetComponent<tk2dUIScrollbar>();

        // Each lambda binds its own enum value, so both main buttons share MainButtonClick.
        transform.FindChild("W_Dialog/B_DialogOK").GetComponent<tk2dUIItem>().OnClick += () => MainButtonClick(MainButtonType.OK);
        transform.FindChild("W_Dialog/B_DialogCancel").GetComponent<tk2dUIItem>().OnClick += () => MainButtonClick(MainButtonType.CANCEL);

        // The widgets are built once here; Draw only refreshes their selections, so handlers are
        // not added again on each open.
        Init();
	}

    private void Init()
    {
        CategoryTitleInit();
        CategorySubTitleInit();
        QualityInit();
        CutInInit();
        SeInit();
        PracticeInit();
        TimingInit();
        NotesLineInit();
    }

    private void CategoryTitleInit()
    {
        // The array is sized from the title text data, but five slots are filled here, so that
        // data needs exactly five entries: fewer throws on assignment, and more leaves null slots
        // that the loop then dereferences.
        m_categoryTitle = new TextMesh[QualityDialogTextData.QualityDialogTitleText.Length];
        m_categoryTitle[0] = transform.FindChild(GetMainPath(ObjectCategoryType.QUALITY) + "SortTitle").GetComponent<TextMesh>();
        m_categoryTitle[1] = transform.FindChild(GetMainPath(ObjectCategoryType.CUTIN) + "Title2").GetComponent<TextMesh>();
        m_categoryTitle[2] = transform.FindChild(GetMainPath(ObjectCategoryType.SE) + "Title2").GetComponent<TextMesh>();
        m_categoryTitle[3] = transform.FindChild(GetMainPath(ObjectCategoryType.PRACTICE) + "Title2").GetComponent<TextMesh>();
        m_categoryTitle[4] = transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "Title2").GetComponent<TextMesh>();
        for (int i = 0; i < m_categoryTitle.Length; i++)
        {
            m_categoryTitle[i].text = QualityDialogTextData.QualityDialogTitleText[i];
        }
    }

    private void CategorySubTitleInit()
    {
        // Same rule as the titles, with two entries: practice and timing sub-texts, in that order.
        m_categorySubTitle = new TextMesh[QualityDialogTextData.QualityDialogSubTitleText.Length];
        m_categorySubTitle[0] = transform.FindChild(GetMainPath(ObjectCategoryType.PRACTICE) + "F_DialogSubText").GetComponent<TextMesh>();
        m_categorySubTitle[1] = transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "F_DialogSubText").GetComponent<TextMesh>();

        for (int i = 0; i < m_categorySubTitle.Length; i++)
        {
            m_categorySubTitle[i].text = QualityDialogTextData.QualityDialogSubTitleText[i];
        }
    }

    private void QualityInit()
    {
        // Init empties the button list and zeroes the selection before buttons are added below.
        m_qualityCategory = new QualityRadioButtonSelect();
        m_qualityCategory.Init();
        for (int i = 0; i < m_qualityType.Length; i++)
        {
            // A fresh copy per pass is needed because a for-loop variable is shared by every
            // lambda that captures it; capturing i directly would make every button report the
            // final value 3.
            int _tmpI = i;
			m_qualityCategory.m_radioButton.Add(new QualityDialogRadioButton());
            // Child objects are named from 1, so index 0 finds "Sort1" and index 2 finds "Sort3".
            m_qualityCategory.m_radioButton[i].m_mainObj = transform.FindChild(GetMainPath(ObjectCategoryType.QUALITY) + "Sort" + (i + 1)).gameObject;
            m_qualityCategory.m_radioButton[i].m_mainObj.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.QUALITY, _tmpI);
            m_qualityCategory.m_radioButton[i].m_checkMarkObj = m_qualityCategory.m_radioButton[i].m_mainObj.transform.FindChild("S_CheckMark").gameObject;
            m_qualityCategory.m_radioButton[i].m_subTitleTm = m_qualityCategory.m_radioButton[i].m_mainObj.transform.FindChild("F_Text").GetComponent<TextMesh>();
            m_qualityCategory.m_radioButton[i].m_subDetailTm = m_qualityCategory.m_radioButton[i].m_mainObj.transform.FindChild("F_TextDetail").GetComponent<TextMesh>();
            
            // The text arrays are read by the same index, so each needs at least as many entries
            // as there are quality buttons.
            m_qualityCategory.m_radioButton[i].m_subTitleTm.text = QualityDialogTextData.LiveQualitySubItemText[i];
            m_qualityCategory.m_radioButton[i].m_subDetailTm.text = QualityDialogTextData.LiveQualitySubItemDetailText[i];
        }
        // Index 0 is shown until Draw loads the saved value.
        m_qualityCategory.SetSelectChange(0);
    }

    /// <summary>
    /// カットインクオリティの設定を行います
    /// </summary>
    private void CutInInit()
    {
        // Built the same way as the quality group, with two buttons and the cut-in text arrays.
        m_cutInCategory = new QualityRadioButtonSelect();
        m_cutInCategory.Init();
        for (int i = 0; i < m_cutinType.Length; i++)
        {
            int _tmpI = i;
            m_cutInCategory.m_radioButton.Add(new QualityDialogRadioButton());
            m_cutInCategory.m_radioButton[i].m_mainObj = transform.FindChild(GetMainPath(ObjectCategoryType.CUTIN) + "Sort" + (i + 1)).gameObject;
            m_cutInCategory.m_radioButton[i].m_mainObj.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.CUTIN, _tmpI);
            m_cutInCategory.m_radioButton[i].m_checkMarkObj = m_cutInCategory.m_radioButton[i].m_mainObj.transform.FindChild("S_CheckMark").gameObject;
            m_cutInCategory.m_radioButton[i].m_subTitleTm = m_cutInCategory.m_radioButton[i].m_mainObj.transform.FindChild("F_Text").GetComponent<TextMesh>();
            m_cutInCategory.m_radioButton[i].m_subDetailTm = m_cutInCategory.m_radioButton[i].m_mainObj.transform.FindChild("F_TextDetail").GetComponent<TextMesh>();

            m_cutInCategory.m_radioButton[i].m_subTitleTm.text = QualityDialogTextData.CutInSubItemText[i];
            m_cutInCategory.m_radioButton[i].m_subDetailTm.text = QualityDialogTextData.CutInSubItemDetailText[i];            
        }
        m_cutInCategory.SetSelectChange(0);
    }

    /// <summary>
    /// ノーツSE設定を行います
    /// </summary>
    private void SeInit()
    {
        m_seCategory = new QualityOnOffButtonSelect();
        m_seCategory.Init();
        for (int i = 0; i < m_seType.Length; i++)
        {
            // The entries are created first and then wired one by one, because the two SE choices
            // use different child names rather than a numbered pattern.
            m_seCategory.m_onOffButton.Add(new QualityOnOffButton());
        }
        m_seCategory.m_onOffButton[0].m_mainObj = transform.FindChild(GetMainPath(ObjectCategoryType.SE) + "SEButton1").gameObject;
        m_seCategory.m_onOffButton[0].m_onButton = m_seCategory.m_onOffButton[0].m_mainObj.transform.FindChild("B_SE1_On").gameObject;
        m_seCategory.m_onOffButton[0].m_offButton = m_seCategory.m_onOffButton[0].m_mainObj.transform.FindChild("B_SE1_Off").gameObject;
        // Only the off-state object gets a click handler: SetSelectChange shows the off object for
        // every unselected choice, so a click picks that choice and swaps it to its on object.
        m_seCategory.m_onOffButton[0].m_offButton.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.SE, 0);
        
        // Index 1 of the SE group is the "SEButtonOff" choice and index 0 is "SEButton1".
        m_seCategory.m_onOffButton[1].m_mainObj = transform.FindChild(GetMainPath(ObjectCategoryType.SE) + "SEButtonOff").gameObject;
        m_seCategory.m_onOffButton[1].m_onButton = m_seCategory.m_onOffButton[1].m_mainObj.transform.FindChild("B_SEOff_On").gameObject;
        m_seCategory.m_onOffButton[1].m_offButton = m_seCategory.m_onOffButton[1].m_mainObj.transform.FindChild("B_SEOff_Off").gameObject;
        m_seCategory.m_onOffButton[1].m_offButton.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.SE, 1);

        m_seCategory.SetSelectChange(0);
    }

    /// <summary>
    /// チュートリアル押し忘れ防止
    /// </summary>
    private void PracticeInit()
    {
        m_practiceCategory = new QualityClickButtonSelect();
        m_practiceCategory.Init();
        m_practiceCategory.m_button.Add(transform.FindChild(GetMainPath(ObjectCategoryType.PRACTICE) + "B_Practice").gameObject);
        // The call passes no index; the PRACTICE case in ButtonClick ignores argIndex.
        m_practiceCategory.m_button[0].GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.PRACTICE);
    }

    /// <summary>
    /// ノーツタイミングの調整を行います
    /// </summary>
    private void TimingInit()
    {
        m_timingCategory = new QualityLeftRightButtonSelect();
        // The offset runs from -15 to 15 in steps of 1, and these bounds are used by the clamping
        // in SetSelectChange and SetTiming.
        m_timingCategory.Init(-15, 15, 1);
        m_timingCategory.m_leftButton = transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "B_BackToLeft").gameObject;
        m_timingCategory.m_rightButton = transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "B_BackToRight").gameObject;
        // The timing buttons send action codes through argIndex: 0 and 1 come from ButtonFlag, 2
        // resets to zero and 3 opens the timing-setting scene, and ButtonClick's TIMING switch
        // decodes them.
        m_timingCategory.m_leftButton.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.TIMING, (int)QualityLeftRightButtonSelect.ButtonFlag.LEFT);
        m_timingCategory.m_rightButton.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.TIMING, (int)QualityLeftRightButtonSelect.ButtonFlag.RIGHT);
        transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "B_BackToZero").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.TIMING, 2);
        transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "B_TimingSetting").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.TIMING, 3);
        // Must be set before any SetSelectChange or SetTiming call, since both write to this text
        // mesh.
        m_timingCategory.m_valueTextTkTm = transform.FindChild(GetMainPath(ObjectCategoryType.TIMING) + "F_TimingSetNum").GetComponent<tk2dTextMesh>();
    }

    /// <summary>
    /// ノーツラインの設定を行います
    /// </summary>
    private void NotesLineInit()
    {
        m_notesLine = new QualityRadioButtonSelect();
        m_notesLine.Init();

        // Unlike the quality and cut-in groups, these buttons get no text from the text data, so
        // the labels placed in the scene stay as they are.
        for (int i = 0; i < m_notesLineType.Length; i++)
        {
            int _tmpI = i;
            m_notesLine.m_radioButton.Add(new QualityDialogRadioButton());
            m_notesLine.m_radioButton[i].m_mainObj = transform.FindChild(GetMainPath(ObjectCategoryType.NOTES_LINE) + "Sort" + (i + 1)).gameObject;
            m_notesLine.m_radioButton[i].m_mainObj.GetComponent<tk2dUIItem>().OnClick += () => ButtonClick(ObjectCategoryType.NOTES_LINE, _tmpI);
            m_notesLine.m_radioButton[i].m_checkMarkObj = m_notesLine.m_radioButton[i].m_mainObj.transform.FindChild("S_CheckMark").gameObject;
            m_notesLine.m_radioButton[i].m_subTitleTm = m_notesLine.m_radioButton[i].m_mainObj.transform.FindChild("F_Text").GetComponent<TextMesh>();
            m_notesLine.m_radioButton[i].m_subDetailTm = m_notesLine.m_radioButton[i].m_mainObj.transform.FindChild("F_TextDetail").GetComponent<TextMesh>();
        }
        // Index 0 is shown until Draw loads the saved value.
        m_notesLine.SetSelectChange(0);
    }

	void Start () 
    {
	}
	
	void Update () 
    {
	}

    /// <summary>
    /// Joins the base path with the category folder; for example TIMING gives
    /// "W_Dialog/ScrollArea/Content/NotesTiming/".
    /// </summary>
    private string GetMainPath(ObjectCategoryType argObjectCategoryType)
    {
        string _retpath__ = string.Empty;

        _retpath__ = m_basePath + m_objectCategoryPathStr[(int)argObjectCategoryType];

        return _retpath__;
    }

    private void MainButtonClick(MainButtonType argMainButtonType)
    {
        switch (argMainButtonType)
        {
            case MainButtonType.OK:
                // OK plays its sound and leaves the open-flag check, the commit and the callback
                // to CloseDialog.
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                CloseDialog();
                break;
            case MainButtonType.CANCEL:
                // Cancel closes without going through CloseDialog, so it checks and clears
                // m_openFlag and decrements the open count itself, leaving the stored settings
                // unchanged.
                if (!m_openFlag)
                {
                    return;
                }
                m_openFlag = false;
                GlobalManager.Instance.g_dialogOpenCount--;
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_003), false, 100);
                m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
                // Resetting the scrollbar here means the next Draw opens the list at its top.
                m_scrollbar.Value = 0.0f;
                break;
        }
    }

    /// <summary>
    /// The meaning of argIndex depends on the category: a button index for the radio groups, a
    /// choice index for SE, an action code for TIMING, and it is unused for PRACTICE.
    /// </summary>
    private void ButtonClick(ObjectCategoryType argObjectCatergoryType, int argIndex = 0)
    {
        switch (argObjectCatergoryType)
        {
            case ObjectCategoryType.QUALITY:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                // Only the widget changes here; GlobalManager receives the value when OK runs
                // CloseDialog, so Cancel leaves it untouched.
                m_qualityCategory.SetSelectChange(argIndex);
                break;
            case ObjectCategoryType.CUTIN:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                m_cutInCategory.SetSelectChange(argIndex);
                break;
            case ObjectCategoryType.SE:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                m_seCategory.SetSelectChange(argIndex);
                break;
            case ObjectCategoryType.PRACTICE:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                // The tutorial scene is told where to return: LiveStory when the active scene is
                // LiveStory, otherwise Menu.
                if (SceneDataList.GetSceneName(SceneDataList.SCENE_ID.LiveStory) == SceneManager.GetActiveScene().name)
                {
                    TutorialGameScene.SetSceneType(TutorialGameScene.SceneType.GameOnly, SceneDataList.SCENE_ID.LiveStory);
                }
                else
                {
                    TutorialGameScene.SetSceneType(TutorialGameScene.SceneType.GameOnly, SceneDataList.SCENE_ID.Menu);
                }
                FadeInOut.SceneChangeWaitFlagSetting(true);
                // Loads the tutorial scene in game-only mode with a white fade lasting 0.5.
                FadeInOut.LoadSceneFade("TutorialGame", 0.5f, Color.white);
                break;
            case ObjectCategoryType.TIMING:
                switch (argIndex)
                {
                    case (int)QualityLeftRightButtonSelect.ButtonFlag.LEFT:
                        m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                        // Moves one step left and is clamped at -15; see SetSelectChange below.
                        m_timingCategory.SetSelectChange(QualityLeftRightButtonSelect.ButtonFlag.LEFT);
                        break;
                    case (int)QualityLeftRightButtonSelect.ButtonFlag.RIGHT:
                        m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                        m_timingCategory.SetSelectChange(QualityLeftRightButtonSelect.ButtonFlag.RIGHT);
                        break;
                    case 2:
                        m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                        // Called with no argument, so the offset becomes the default 0.
                        m_timingCategory.SetTiming();
                        break;
                    case 3:
                        m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                        // Same scene switch as PRACTICE, but the tutorial is set to timing-only
                        // mode.
                        FadeInOut.SceneChangeWaitFlagSetting(true);
                        if (SceneDataList.GetSceneName(SceneDataList.SCENE_ID.LiveStory) == SceneManager.GetActiveScene().name)
                        {
                            TutorialGameScene.SetSceneType(TutorialGameScene.SceneType.TimingOnly, SceneDataList.SCENE_ID.LiveStory);
                        }
                        else
                        {
                            TutorialGameScene.SetSceneType(TutorialGameScene.SceneType.TimingOnly, SceneDataList.SCENE_ID.Menu);
                        }
                        FadeInOut.LoadSceneFade("TutorialGame", 0.5f, Color.white);
                        break;
                }
                break;
            case ObjectCategoryType.NOTES_LINE:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100);
                m_notesLine.SetSelectChange(argIndex);
                break;
        }
    }


    /// <summary>
    /// Opens the dialog: the global open-dialog count goes up by one here and comes back down when
    /// OK or Cancel closes it.
    /// </summary>
    public void Draw(onComplete argOkCallback = null)
    {
        GlobalManager.Instance.g_dialogOpenCount++;

        m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);

		m_openFlag = true;

        // DrawInit runs on every open, so values changed before a Cancel are replaced by the
        // stored globals the next time the dialog is shown.
        DrawInit();
        
        m_okCallback = argOkCallback;
	}

    private void DrawInit()
    {
        // A stored value outside a group's index range turns every check mark off, while the
        // group's m_selectNumber still holds that value.
        m_qualityCategory.SetSelectChange(GlobalManager.Instance.g_quality);
        m_cutInCategory.SetSelectChange(GlobalManager.Instance.g_cutin);
        m_seCategory.SetSelectChange(GlobalManager.Instance.g_notesSE);
        m_timingCategory.SetTiming(GlobalManager.Instance.g_timingNum);
        m_notesLine.SetSelectChange(GlobalManager.Instance.gameLine);
    }

    /// <summary>
    /// Public so callers can close and commit from outside; when the dialog is not open the check
    /// below makes it do nothing.
    /// </summary>
    public void CloseDialog()

    {
		if (true == m_openFlag) 
		{
            GlobalManager.Instance.g_dialogOpenCount--;

			m_openFlag = false;
            // Each group's selected number is written back to its GlobalManager field; this commit
            // happens only on this path and never on Cancel.
            GlobalManager.Instance.g_quality = m_qualityCategory.m_selectNumber;
            GlobalManager.Instance.g_cutin = m_cutInCategory.m_selectNumber;
            GlobalManager.Instance.g_notesSE = m_seCategory.m_selectNumber;
            GlobalManager.Instance.g_timingNum = m_timingCategory.m_selectNumber;
            GlobalManager.Instance.gameLine = m_notesLine.m_selectNumber;
            // Only the note-line value is written to PlayerPrefs here; the other values are stored
            // in GlobalManager only.
            PlayerPrefs.SetInt("lineNum", GlobalManager.Instance.gameLine);

            m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
            m_scrollbar.Value = 0.0f;

            // The callback runs after the globals are updated and the out-animation has started,
            // so it sees the new settings.
            if (null != m_okCallback)
            {
                m_okCallback();
            }
		}
	}

	/// <summary>
	/// References to the objects of one radio choice: the clickable root, its check mark and its
	/// two text meshes.
	/// </summary>
	private class QualityDialogRadioButton
	{
		public GameObject m_mainObj;
        public GameObject m_checkMarkObj;
        public TextMesh m_subTitleTm;
        public TextMesh m_subDetailTm;
	}

    #region ラジオボタン
    /// <summary>
    /// Shared by the quality, cut-in and note-line groups; the selected number is the list index of
    /// the marked button.
    /// </summary>
    private class QualityRadioButtonSelect
    {
        public int m_selectNumber;

        /// <summary>
        /// 全選択項目に対して毎回行う処理
        /// ラジオボタンリストを空にするのは、Drawのたびにラジオボタンの項目を増やさないため
        /// </summary>
        public void Init()
        {
            m_selectNumber = 0;
            if (null == m_radioButton)
            {
                m_radioButton = new List<QualityDialogRadioButton>();
            }
            m_radioButton.Clear();
        }

        public List<QualityDialogRadioButton> m_radioButton;

        public void SetSelectChange(int argSelectNumber)
        {
            // Example: with three buttons, SetSelectChange(1) stores 1, shows button 1's check
            // mark and hides those of buttons 0 and 2.
            m_selectNumber = argSelectNumber;
            for (int i = 0; i < m_radioButton.Count; i++)
            {
                if (i == argSelectNumber)
                {
                    m_radioButton[i].m_checkMarkObj.SetActive(true);
                }
                else
                {
                    m_radioButton[i].m_checkMarkObj.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region On,Offボタン
    /// <summary>
    /// For each choice, the on and off objects are shown one at a time, in turn.
    /// </summary>
    private class QualityOnOffButton
    {
        public GameObject m_mainObj;
        public GameObject m_onButton, m_offButton;
    }

    private class QualityOnOffButtonSelect
    {
        public int m_selectNumber;

        /// <summary>
        /// 全選択項目に対して毎回行う処理
        /// ラジオボタンリストを空にするのは、Drawのたびにラジオボタンの項目を増やさないため
        /// </summary>
        public void Init()
        {
            m_selectNumber = 0;
            if (null == m_onOffButton)
            {
                m_onOffButton = new List<QualityOnOffButton>();
            }
            m_onOffButton.Clear();
        }

        public List<QualityOnOffButton> m_onOffButton;

        public void SetSelectChange(int argSelectNumber)
        {
            // Example: with two choices, selecting 0 shows choice 0's on object and choice 1's off
            // object, so only choice 1 stays clickable.
            m_selectNumber = argSelectNumber;
            for (int i = 0; i < m_onOffButton.Count; i++)
            {
                if (i == argSelectNumber)
                {
                    m_onOffButton[i].m_onButton.SetActive(true);
                    m_onOffButton[i].m_offButton.SetActive(false);
                }
                else
                {
                    m_onOffButton[i].m_onButton.SetActive(false);
                    m_onOffButton[i].m_offButton.SetActive(true);
                }
            }
        }
    }
    #endregion

    #region クリックボタン
    /// <summary>
    /// Holds only the buttons and no selection, because the practice button starts an action
    /// instead of choosing a value.
    /// </summary>
    private class QualityClickButtonSelect
    {
        public List<GameObject> m_button;

        /// <summary>
        /// 全選択項目に対して毎回行う処理
        /// ラジオボタンリストを空にするのは、Drawのたびにラジオボタンの項目を増やさないため
        /// </summary>
        public void Init()
        {
            if (null == m_button)
            {
                m_button = new List<GameObject>();
            }
            m_button.Clear();
        }
    }
    #endregion

    /// <summary>
    /// 左右のボタンで値を調整
    /// </summary>
    private class QualityLeftRightButtonSelect
    {
        /// <summary>
        /// These values travel through ButtonClick as 0 and 1, so they must stay clear of the reset
        /// and setting codes 2 and 3.
        /// </summary>
        public enum ButtonFlag
        {
            LEFT,
            RIGHT
        };

        public GameObject m_leftButton, m_rightButton;
        public tk2dTextMesh m_valueTextTkTm;

        public int m_minValue, m_maxValue, m_oneMoveValue;

        public int m_selectNumber;

        public void Init(int argMinValue, int argMaxValue, int argOneMoveValue)
        {
            m_minValue = argMinValue;
            m_maxValue = argMaxValue;
            m_oneMoveValue = argOneMoveValue;
        }

        /// <summary>
        /// Moves by one step and clamps to the range; for example, at 15 a RIGHT press gives 16,
        /// which is pulled back to 15, and at -15 a LEFT press stays at -15.
        /// </summary>
        public void SetSelectChange(ButtonFlag argButtonFlag)
        {
            switch (argButtonFlag)
            {
                case ButtonFlag.LEFT:
                    m_selectNumber -= m_oneMoveValue;
                    if (m_minValue > m_selectNumber)
                    {
                        m_selectNumber = m_minValue;
                    }
                    break;
                case ButtonFlag.RIGHT:
                    m_selectNumber += m_oneMoveValue;
                    if (m_maxValue < m_selectNumber)
                    {
                        m_selectNumber = m_maxValue;
                    }
                    break;
            }
            // The text is rebuilt from the stored number after each move.
            m_valueTextTkTm.text = "" + m_selectNumber;
        }

        /// <summary>
        /// タイミングの値を設定します。
        /// </summary>
        public void SetTiming(int argTimaing = 0)
        {
            m_selectNumber = argTimaing;
            m_valueTextTkTm.text = "" + Mathf.Clamp(argTimaing, m_minValue, m_maxValue);
        }
    }
}
