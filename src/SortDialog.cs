/*
 * Builds and runs a sort-and-filter dialog. Start finds six option panels under "W_Dialog", builds
 * radio-button groups from the int arrays below, and attaches click handlers. Draw opens the
 * dialog for one DRAW_TYPE, shows only that type's panel and marks the stored choices. Radio
 * clicks write a group's selectIndex at once, and OK or Cancel plays the out animation, with OK
 * also running the stored callback. Callers then read the choices through GetSortType,
 * GetSortSubType and GetUpDown, or pass arrays to the Sort* methods, which copy, filter and order
 * the data using those stored choices. Start must have run before any public method, because every
 * group is built there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selections and directions live in the SortCategory fields and are never reset after Start, so
/// reopening the dialog for the same draw type shows and uses the previous choice.
/// </summary>
public class SortDialog : MonoBehaviour
{
    /// <summary>
    /// Members take the values 0 to 6 in declared order. Every public method takes the int form and
    /// compares it with casts, so a value outside this range matches no branch and falls through to
    /// the default result. No method here has a branch for LIVE_QUALITY.
    /// </summary>
    public enum DRAW_TYPE
    {
        FAVARITE_COORDE,
        IDOL_LIST,
        DRESS_LIST,
        TIME_SELECT,
        LIVE_QUALITY,
        LIVE_GUEST,
        FRIEND_LIST
    }

    /// <summary>
    /// Signature of the callback that Draw stores. Only the OK path of ButtonClick invokes it.
    /// </summary>
    public delegate void onComplete();

    /// <summary>
    /// Replaced on every Draw call. Cancel leaves it uninvoked, so a later OK runs whichever
    /// callback the latest Draw supplied.
    /// </summary>
    onComplete m_callback;

    /// <summary>
    /// Draw type from the latest Draw call. SetRadioButton reads it to decide which groups to
    /// redraw, including when the redraw comes from a radio click.
    /// </summary>
    int m_drawType = 0;
    /// <summary>
    /// Root panels of the six layouts, filled in Start. Draw deactivates all of them and then
    /// activates the one that matches the draw type.
    /// </summary>
    GameObject m_favoriteCoordeSortBaseObj;
    GameObject m_idolListSortBaseObj;
    GameObject m_dressListSortBaseObj;
    GameObject m_ipicSortBaseObj;
    GameObject m_liveGuestSortBaseObj;
    GameObject m_friendListSortBaseObj;

    /// <summary>
    /// The favorite, dress-list and live-guest layouts each have two groups (…1 and …2), while the
    /// idol, time and friend layouts have one.
    /// </summary>
    SortCategory m_favoriteCoordeSort1;
    SortCategory m_favoriteCoordeSort2;
    SortCategory m_idolListSort1;
    SortCategory m_dressListSort1;
    SortCategory m_dressListSort2;
    SortCategory m_ipicSort1;
    SortCategory m_liveStoryGuestSort1;
    SortCategory m_liveStoryGuestSort2;
    SortCategory m_friendListSort;

    int m_sortIndex1 = 0;
    int m_sortIndex2 = 0;
    /// <summary>
    /// Found in Start and used for every click sound. The radio, OK and Cancel handlers all go
    /// through it.
    /// </summary>
    BGMEffectManager m_soundManager;
    /// <summary>
    /// Set true by Draw and cleared by the first OK or Cancel click, so later clicks return at once
    /// until the next Draw. This keeps the global open counter from being decremented more than
    /// once per opening.
    /// </summary>
    bool m_isOpen;
      
    /// <summary>
    /// Each array lists the sort values for one group, in button order. Entry i belongs to child
    /// "Sort" + (i+1). The value indexes a SortTextData table for the button label, is what
    /// GetSortType returns, and is matched as a case label in the Sort* methods. Reordering an
    /// array therefore moves both the labels and the behaviour, and its length must not exceed the
    /// number of Sort children under the panel.
    /// </summary>
    int[] m_favoriteSortTypeArr1 = { 1, 2, 3, 4, 5, 0 };
    int[] m_favoriteSortTypeArr2 = { 1, 2, 0 };
    int[] m_idolListSortTypeArr = { 18, 19, 20, 21, 22, 2, 4, 1, 5 };
    /// <summary>
    /// The final 0 is the default selection set in Start, and SortDressData treats a selected 0 as
    /// "keep every dress".
    /// </summary>
    int[] m_dressListSortTypeArr1 = { 1, 2, 3, 4, 5, 0 };
    /// <summary>
    /// Each value here has its own case in SortDressData's ordering switch.
    /// </summary>
    int[] m_dressListSortTypeArr2 = { 2, 4, 11, 15, 13, 16, 17, 14 };
    int[] m_ipicSortTypeArr = { 1, 2, 3, 4 };
    /// <summary>
    /// Start selects position 5 of this array, its last entry (value 0). That default only stays on
    /// 0 while the array keeps six entries in this order.
    /// </summary>
    int[] m_liveStoryGuestSortTypeArr1 = { 1, 2, 3, 4, 5, 0 };
    /// <summary>
    /// In Start, positions 0 and 1 take their labels from PriorityStatas and position 2 from
    /// SortType1. That split is tied to array positions, not to the values.
    /// </summary>
    int[] m_liveStoryGuestSortTypeArr2 = { 1, 2, 9 };
    /// <summary>
    /// One case of SortFriendData's switch exists for each value here.
    /// </summary>
    int[] m_friendListSortTypeArr = { 6, 7, 8, 10, 9, 2, 4 };
    
    /// <summary>
    /// selectIndex is a position in radioButton, not a sort value; the sort value is
    /// radioButton[selectIndex].sortNum. For the numeric keys in the Sort* methods, upDown 1 orders
    /// by ascending key and 2 by descending key. Any other value leaves the list in the order it
    /// was copied or filtered.
    /// </summary>
    private class SortCategory
    {
        public int selectIndex;
        public int upDown;
        public RadioButton[] radioButton;
    }

    /// <summary>
    /// obj is the button object, which must have an "F_Text" TextMesh child and an "S_CheckMark"
    /// child. sortNum is copied from the group's type array at build time.
    /// </summary>
    private class RadioButton
    {
        public GameObject obj;
        public int sortNum;
    }
    
    /// <summary>
    /// Builds all nine groups in the same pattern: size radioButton to the type array, set a
    /// default selection and direction 2, then for each position find the button object, store its
    /// sort value, write its label and add a click handler. A child missing under any searched path
    /// makes the .gameObject or GetComponent call throw, which stops Start before the later groups
    /// and buttons are built.
    /// </summary>
    void Start()
    {
        m_favoriteCoordeSortBaseObj = transform.FindChild("W_Dialog/FavoriteCoordeSort").gameObject;
        m_idolListSortBaseObj       = transform.FindChild("W_Dialog/IdolListSort").gameObject;
        m_dressListSortBaseObj      = transform.FindChild("W_Dialog/DressListSort").gameObject;
        m_ipicSortBaseObj           = transform.FindChild("W_Dialog/IpicTimeSet").gameObject;
        m_liveGuestSortBaseObj      = transform.FindChild("W_Dialog/GuestSort").gameObject;
        m_friendListSortBaseObj     = transform.FindChild("W_Dialog/FriendSort").gameObject;
        
        m_favoriteCoordeSort1 = new SortCategory();
        // Default position 5 is the last entry, which holds value 0.
        m_favoriteCoordeSort1.selectIndex = m_favoriteSortTypeArr1.Length-1;
        m_favoriteCoordeSort1.upDown = 2;
        m_favoriteCoordeSort1.radioButton = new RadioButton[m_favoriteSortTypeArr1.Length];
        for (int i = 0; i < m_favoriteSortTypeArr1.Length; ++i)
        {
            // A C# for-loop variable is one variable shared by all iterations. A lambda capturing
            // i would therefore see its final value (the array length) and pass an out-of-range
            // position on every click. The per-iteration copy gives each handler its own position,
            // for example 0 for Sort1.
            int index = i;
            m_favoriteCoordeSort1.radioButton[i] = new RadioButton();
            // For i = 0 this resolves "SortCategory1/Sort1", so button children are numbered from
            // 1 while array positions start at 0.
            m_favoriteCoordeSort1.radioButton[i].obj = m_favoriteCoordeSortBaseObj.transform.FindChild("SortCategory1/Sort" + (i+1)).gameObject;
            m_favoriteCoordeSort1.radioButton[i].sortNum = m_favoriteSortTypeArr1[i];
            // The label is looked up by sort value, not by position, so SortAtt needs an entry at
            // every value in the array, including 0.
            m_favoriteCoordeSort1.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortAtt[m_favoriteSortTypeArr1[i]];
            m_favoriteCoordeSort1.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_favoriteCoordeSort1, index); };
        }

        // The second favorite group labels its buttons from PriorityStatas and starts on position
        // 0 (value 1).
        m_favoriteCoordeSort2 = new SortCategory();
        m_favoriteCoordeSort2.selectIndex = 0;
        m_favoriteCoordeSort2.upDown = 2;
        m_favoriteCoordeSort2.radioButton = new RadioButton[m_favoriteSortTypeArr2.Length];
        for (int i = 0; i < m_favoriteSortTypeArr2.Length; ++i)
        {
            int index = i;
            m_favoriteCoordeSort2.radioButton[i] = new RadioButton();
            m_favoriteCoordeSort2.radioButton[i].obj = m_favoriteCoordeSortBaseObj.transform.FindChild("SortCategory2/Sort" + (i+1)).gameObject;
            m_favoriteCoordeSort2.radioButton[i].sortNum = m_favoriteSortTypeArr2[i];
            m_favoriteCoordeSort2.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.PriorityStatas[m_favoriteSortTypeArr2[i]];
            m_favoriteCoordeSort2.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_favoriteCoordeSort2, index); };
        }

        // Nine idol buttons. Default position 0 selects value 18, which SortIdolData orders by the
        // summed entries at index 0.
        m_idolListSort1 = new SortCategory();
        m_idolListSort1.selectIndex = 0;
        m_idolListSort1.upDown = 2;
        m_idolListSort1.radioButton = new RadioButton[m_idolListSortTypeArr.Length];
        for (int i = 0; i < m_idolListSortTypeArr.Length; ++i)
        {
            int index = i;
            m_idolListSort1.radioButton[i] = new RadioButton();
            m_idolListSort1.radioButton[i].obj = m_idolListSortBaseObj.transform.FindChild("SortCategory1/Sort" + (i+1)).gameObject;
            m_idolListSort1.radioButton[i].sortNum = m_idolListSortTypeArr[i];
            m_idolListSort1.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortType1[m_idolListSortTypeArr[i]];
            m_idolListSort1.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_idolListSort1, index); };
        }

        // Same arrangement as the first favorite group: labels from SortAtt and default on the
        // last position (value 0), so SortDressData starts with no attribute filter.
        m_dressListSort1 = new SortCategory();
        m_dressListSort1.radioButton = new RadioButton[m_dressListSortTypeArr1.Length];
        m_dressListSort1.selectIndex = m_dressListSortTypeArr1.Length-1;
        m_dressListSort1.upDown = 2;
        for (int i = 0; i < m_dressListSortTypeArr1.Length; ++i)
        {
            int index = i;
            m_dressListSort1.radioButton[i] = new RadioButton();
            m_dressListSort1.radioButton[i].obj = m_dressListSortBaseObj.transform.FindChild("SortCategory1/Sort" + (i+1)).gameObject;
            m_dressListSort1.radioButton[i].sortNum = m_dressListSortTypeArr1[i];
            m_dressListSort1.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortAtt[m_dressListSortTypeArr1[i]];
            m_dressListSort1.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_dressListSort1, index); };
        }

        // Default position 0 selects value 2, which SortDressData orders by ddDap.
        m_dressListSort2 = new SortCategory();
        m_dressListSort2.radioButton = new RadioButton[m_dressListSortTypeArr2.Length];
        m_dressListSort2.selectIndex = 0;
        m_dressListSort2.upDown = 2;
        for (int i = 0; i < m_dressListSortTypeArr2.Length; ++i)
        {
            int index = i;
            m_dressListSort2.radioButton[i] = new RadioButton();
            m_dressListSort2.radioButton[i].obj = m_dressListSortBaseObj.transform.FindChild("SortCategory2/Sort" + (i+1)).gameObject;
            m_dressListSort2.radioButton[i].sortNum = m_dressListSortTypeArr2[i];
            m_dressListSort2.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortType1[m_dressListSortTypeArr2[i]];
            m_dressListSort2.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_dressListSort2, index); };
        }

        // Labels for this group come from TimeText instead of the sort tables. Default position 0
        // selects value 1.
        m_ipicSort1 = new SortCategory();
        m_ipicSort1.radioButton = new RadioButton[m_ipicSortTypeArr.Length];
        m_ipicSort1.selectIndex = 0;
        m_ipicSort1.upDown = 2;
        for (int i = 0; i < m_ipicSortTypeArr.Length; ++i)
        {
            int index = i;
            m_ipicSort1.radioButton[i] = new RadioButton();
            m_ipicSort1.radioButton[i].obj = m_ipicSortBaseObj.transform.FindChild("SortCategory1/Sort" + (i+1)).gameObject;
            m_ipicSort1.radioButton[i].sortNum = m_ipicSortTypeArr[i];
            m_ipicSort1.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.TimeText[m_ipicSortTypeArr[i]];
            m_ipicSort1.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_ipicSort1, index); };
        }

        m_liveStoryGuestSort1 = new SortCategory();
        m_liveStoryGuestSort1.radioButton = new RadioButton[m_liveStoryGuestSortTypeArr1.Length];
        // A literal 5 rather than Length-1. It points at value 0, so SortUserLiveProfileData first
        // orders by the combined totals when the outer key is 1.
        m_liveStoryGuestSort1.selectIndex = 5;
        m_liveStoryGuestSort1.upDown = 2;
        for (int i = 0; i < m_liveStoryGuestSortTypeArr1.Length; ++i)
        {
            int index = i;
            m_liveStoryGuestSort1.radioButton[i] = new RadioButton();
            m_liveStoryGuestSort1.radioButton[i].obj = m_liveGuestSortBaseObj.transform.FindChild("SortCategory1/Sort" + (i+1)).gameObject;
            m_liveStoryGuestSort1.radioButton[i].sortNum = m_liveStoryGuestSortTypeArr1[i];
            
            UnityEngine.Debug.Log(SortTextData.SortAtt[m_liveStoryGuestSortTypeArr1[i]]);
            
            m_liveStoryGuestSort1.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortAtt[m_liveStoryGuestSortTypeArr1[i]];
            m_liveStoryGuestSort1.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_liveStoryGuestSort1, index);};
        }

        m_liveStoryGuestSort2 = new SortCategory();
        m_liveStoryGuestSort2.radioButton = new RadioButton[m_liveStoryGuestSortTypeArr2.Length];
        m_liveStoryGuestSort2.selectIndex = 0;
        m_liveStoryGuestSort2.upDown = 2;
        for (int i = 0; i < m_liveStoryGuestSortTypeArr2.Length; ++i)
        {
            int index = i;
            m_liveStoryGuestSort2.radioButton[i] = new RadioButton();
            m_liveStoryGuestSort2.radioButton[i].obj = m_liveGuestSortBaseObj.transform.FindChild("SortCategory2/Sort" + (i+1)).gameObject;
            m_liveStoryGuestSort2.radioButton[i].sortNum = m_liveStoryGuestSortTypeArr2[i];

            // Values 1 and 2 are labelled from PriorityStatas and value 9 from SortType1. The test
            // is on position, so it must be kept in step with the order of the array.
            if (i < 2)
            {
                UnityEngine.Debug.Log(SortTextData.PriorityStatas[m_liveStoryGuestSortTypeArr2[i]]);

                m_liveStoryGuestSort2.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.PriorityStatas[m_liveStoryGuestSortTypeArr2[i]];
            }
            else
            {
                UnityEngine.Debug.Log(SortTextData.SortType1[m_liveStoryGuestSortTypeArr2[i]]);

                m_liveStoryGuestSort2.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortType1[m_liveStoryGuestSortTypeArr2[i]];
            }

			m_liveStoryGuestSort2.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_liveStoryGuestSort2, index);};
        }
        
        // The friend layout's only group is searched under "SortCategory2", which matches the
        // title path Draw uses for this panel. Default position 0 selects value 6 (updUl).
        m_friendListSort = new SortCategory();
        m_friendListSort.radioButton = new RadioButton[m_friendListSortTypeArr.Length];
        m_friendListSort.selectIndex = 0;
        m_friendListSort.upDown = 2;
        for (int i = 0; i < m_friendListSortTypeArr.Length; ++i)
        {
            int index = i;
            m_friendListSort.radioButton[i] = new RadioButton();
            m_friendListSort.radioButton[i].obj = m_friendListSortBaseObj.transform.FindChild("SortCategory2/Sort" + (i + 1)).gameObject;
            m_friendListSort.radioButton[i].sortNum = m_friendListSortTypeArr[i];
            m_friendListSort.radioButton[i].obj.transform.FindChild("F_Text").GetComponent<TextMesh>().text = SortTextData.SortType1[m_friendListSortTypeArr[i]];
            m_friendListSort.radioButton[i].obj.GetComponent<tk2dUIItem>().OnClick += () => { RadioButtonClick(m_friendListSort, index); };
        }

		// The strings passed here are compared literally in ButtonClick. "ok" and "cansel" must
		// match the branches there, or the click only clears m_isOpen.
		transform.FindChild("W_Dialog/B_DialogOK").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("ok"); };
        transform.FindChild("W_Dialog/B_DialogCancel").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("cansel"); };
        
        // A GameObject named "SoundManager" with a BGMEffectManager must exist when Start runs;
        // otherwise this lookup throws and no click can play a sound.
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
    }
    
    /// <summary>
    /// Returns the sort value of the group that holds the main key for each type. That is the first
    /// favorite group, the second dress group (the ordering key, not the attribute filter), the
    /// idol group, the time group, the first live-guest group and the friend group. For example,
    /// dress group 2 at position 3 returns 15. LIVE_QUALITY and unmatched values return 0.
    /// </summary>
    public int GetSortType(int drawType){

        int returnType = 0;

        if( drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){
            returnType = m_favoriteCoordeSort1.radioButton[ m_favoriteCoordeSort1.selectIndex ].sortNum;
        }else if( drawType == (int)DRAW_TYPE.DRESS_LIST ){
            returnType = m_dressListSort2.radioButton[ m_dressListSort2.selectIndex ].sortNum;
        }else if( drawType == (int)DRAW_TYPE.IDOL_LIST ){
            returnType = m_idolListSort1.radioButton[ m_idolListSort1.selectIndex ].sortNum;
        }else if( drawType == (int)DRAW_TYPE.TIME_SELECT ){
            returnType = m_ipicSort1.radioButton[ m_ipicSort1.selectIndex ].sortNum;
        }else if( drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            returnType = m_liveStoryGuestSort1.radioButton[ m_liveStoryGuestSort1.selectIndex ].sortNum;
        }else if (drawType == (int)DRAW_TYPE.FRIEND_LIST){
            returnType = m_friendListSort.radioButton[m_friendListSort.selectIndex].sortNum;
        }

        return returnType;

    }

    /// <summary>
    /// Only the favorite and live-guest layouts have a second key read here. Every other type
    /// returns 0, which is also a real value in some arrays, so 0 alone does not show that no
    /// second key exists. For example, favorite group 2 at position 2 returns 0.
    /// </summary>
    public int GetSortSubType(int drawType){

        int returnType = 0;
        
        if( drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){
            returnType = m_favoriteCoordeSort2.radioButton[ m_favoriteCoordeSort2.selectIndex ].sortNum;
        }else if( drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            returnType = m_liveStoryGuestSort2.radioButton[ m_liveStoryGuestSort2.selectIndex ].sortNum;
        }

        return returnType;
        
    }
    
    /// <summary>
    /// Reads the direction from the same groups that ChangeUpDown flips: favorite group 2, dress
    /// group 2, idol, time, live-guest group 1 and friend. A flip followed by this call therefore
    /// returns the new value, and unmatched types return 0.
    /// </summary>
    public int GetUpDown(int drawType){
        
        int returnType = 0;
        
        if( drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){
            returnType = m_favoriteCoordeSort2.upDown;
        }else if( drawType == (int)DRAW_TYPE.DRESS_LIST ){
            returnType = m_dressListSort2.upDown;
        }else if( drawType == (int)DRAW_TYPE.IDOL_LIST ){
            returnType = m_idolListSort1.upDown;
        }else if( drawType == (int)DRAW_TYPE.TIME_SELECT ){
            returnType = m_ipicSort1.upDown;
        }else if( drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            returnType = m_liveStoryGuestSort1.upDown;
        }else if (drawType == (int)DRAW_TYPE.FRIEND_LIST ){
            returnType = m_friendListSort.upDown;
        }
        return returnType;
        
    }
    
    /// <summary>
    /// Flips a group's direction between 1 and 2; any other stored value is left unchanged. Nothing
    /// on screen is redrawn, and a later Sort* call overwrites the direction with its own argument.
    /// </summary>
    public void ChangeUpDown(int drawType){
        
        SortCategory sortCat = null;
        int returnType = 0;
        
        if( drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){
            sortCat = m_favoriteCoordeSort2;
        }else if( drawType == (int)DRAW_TYPE.DRESS_LIST ){
            sortCat = m_dressListSort2;
        }else if( drawType == (int)DRAW_TYPE.IDOL_LIST ){
            sortCat = m_idolListSort1;
        }else if( drawType == (int)DRAW_TYPE.TIME_SELECT ){
            sortCat = m_ipicSort1;
        }else if( drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            sortCat = m_liveStoryGuestSort1;
        }else if (drawType == (int)DRAW_TYPE.FRIEND_LIST ){
            sortCat = m_friendListSort;
        }

        // sortCat stays null for LIVE_QUALITY or an unmatched value, so the call does nothing.
        if (sortCat != null)
        {	
			if(sortCat.upDown == 1)
			{
				sortCat.upDown = 2;
			}
			else if(sortCat.upDown == 2)
			{
				sortCat.upDown = 1;
			}
		}
        
    }

    /// <summary>
    /// Opening sequence: raise the global open counter (ButtonClick lowers it once per opening),
    /// start the in-animation, store the callback, hide every panel, then set the title and body
    /// text from fixed DialogTextData indexes and show the chosen panel. Finally it redraws the
    /// checkmarks. Start must have run, because the panel fields are null until then.
    /// </summary>
    public void Draw(int drawType, onComplete callback, int argDefaultSetNumber1 = 0)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        m_isOpen = true;

        transform.GetComponent<Animator>().Play("DialogIn_AN");
        
        m_callback = callback;
        // Every panel is hidden first so that only the chosen one stays visible. For LIVE_QUALITY
        // or an unmatched value all panels stay hidden, yet the dialog still animates in and the
        // counter still rises.
        m_favoriteCoordeSortBaseObj.SetActive(false);
        m_idolListSortBaseObj.SetActive(false);
        m_dressListSortBaseObj.SetActive(false);
        m_ipicSortBaseObj.SetActive(false);
        m_liveGuestSortBaseObj.SetActive(false);
        m_friendListSortBaseObj.SetActive(false);

        // Stored before SetRadioButton runs, because both that method and later radio clicks pick
        // their groups from this field.
        m_drawType = drawType;

        if( drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){

            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[30];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[27];
            m_favoriteCoordeSortBaseObj.transform.FindChild("SortCategory1/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[28];
            m_favoriteCoordeSortBaseObj.transform.FindChild("SortCategory2/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[29];
            m_favoriteCoordeSortBaseObj.SetActive(true);
        
        }else if( drawType == (int)DRAW_TYPE.DRESS_LIST ){
            
            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[34];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[31];
            m_dressListSortBaseObj.transform.FindChild("SortCategory1/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[32];
            m_dressListSortBaseObj.transform.FindChild("SortCategory2/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[33];
            m_dressListSortBaseObj.SetActive(true);

        }else if( drawType == (int)DRAW_TYPE.IDOL_LIST ){
            
            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[37];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[35];
            m_idolListSortBaseObj.transform.FindChild("SortCategory1/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[36];
            m_idolListSortBaseObj.SetActive(true);

        }else if( drawType == (int)DRAW_TYPE.TIME_SELECT ){
            
            // The time layout sets no group title, only the dialog title and body text.
            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[25];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[26];
            m_ipicSortBaseObj.SetActive(true);

        }else if( drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            
            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[100];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[101];
            // The live-guest layout reuses the same two group-title texts as the dress layout
            // (indexes 32 and 33).
            m_liveGuestSortBaseObj.transform.FindChild("SortCategory1/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[32];
            m_liveGuestSortBaseObj.transform.FindChild("SortCategory2/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[33];
            m_liveGuestSortBaseObj.SetActive(true);

        }else if (drawType == (int)DRAW_TYPE.FRIEND_LIST){

            transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[98];
            transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[99];
            // The friend panel's single group sits under SortCategory2, matching the path used in
            // Start.
            m_friendListSortBaseObj.transform.FindChild("SortCategory2/SortTitle").GetComponent<TextMesh>().text = DialogTextData.TextData[33];
            m_friendListSortBaseObj.SetActive(true);

        }

        // Redraws the checkmarks so they show choices kept from earlier openings, since nothing
        // here resets selectIndex.
        SetRadioButton();
    }
    
    /// <summary>
    /// Picks the groups for m_drawType, turns every S_CheckMark off, and then turns on the one at
    /// selectIndex. A layout with one group leaves sortCat2 null and skips it. A selectIndex
    /// outside the array matches no button, so no mark is shown.
    /// </summary>
    private void SetRadioButton()
    {
        SortCategory sortCat1 = null;
        SortCategory sortCat2 = null;

        if( m_drawType == (int)DRAW_TYPE.FAVARITE_COORDE ){

            sortCat1 = m_favoriteCoordeSort1;
            sortCat2 = m_favoriteCoordeSort2;

        }else if( m_drawType == (int)DRAW_TYPE.IDOL_LIST ){
            
            sortCat1 = m_idolListSort1;

        }else if( m_drawType == (int)DRAW_TYPE.DRESS_LIST ){
            
            sortCat1 = m_dressListSort1;
            sortCat2 = m_dressListSort2;

        }else if( m_drawType == (int)DRAW_TYPE.TIME_SELECT ){
            
            sortCat1 = m_ipicSort1;

        }else if( m_drawType == (int)DRAW_TYPE.LIVE_GUEST ){
            
            sortCat1 = m_liveStoryGuestSort1;
            sortCat2 = m_liveStoryGuestSort2;

        }else if (m_drawType == (int)DRAW_TYPE.FRIEND_LIST){

            sortCat1 = m_friendListSort;

        }

        if (sortCat1 != null)
        {
            for (int i = 0; i < sortCat1.radioButton.Length; ++i)
            {
                sortCat1.radioButton[i].obj.transform.FindChild("S_CheckMark").gameObject.SetActive(false);
                if (i == sortCat1.selectIndex)
                {
                    sortCat1.radioButton[i].obj.transform.FindChild("S_CheckMark").gameObject.SetActive(true);
                }
            }
        }
        if (sortCat2 != null)
        {
            for (int i = 0; i < sortCat2.radioButton.Length; ++i)
            {
                sortCat2.radioButton[i].obj.transform.FindChild("S_CheckMark").gameObject.SetActive(false);
                if (i == sortCat2.selectIndex)
                {
                    sortCat2.radioButton[i].obj.transform.FindChild("S_CheckMark").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Handles OK and Cancel. Both paths lower the global open counter, play DialogOut_AN and a
    /// sound: effect 2 for OK (the same one as a radio click) and effect 3 for Cancel. Only OK
    /// invokes the callback. Radio clicks have already written selectIndex, so Cancel does not undo
    /// a changed selection, and the getters and Sort* methods still see it.
    /// </summary>
    private void ButtonClick(string name)
    {
        if (!m_isOpen)
        {
            return;
        }
        // Cleared before the name is checked, so a second click during the out-animation stops at
        // the guard above.
        m_isOpen = false;
        if (name == "ok")
        {
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;

            // The callback runs before the out-animation starts and before the sound, so it can
            // read the new choices through the getters while the dialog is still on screen.
            if (m_callback != null)
            {
                m_callback();
            }
          
            transform.GetComponent<Animator>().Play("DialogOut_AN");

            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
        
        }
        else if (name == "cansel")
        {
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;

            transform.GetComponent<Animator>().Play("DialogOut_AN");

            m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
        }

    }

    /// <summary>
    /// Sets the scene-change wait flag on FadeInOut first, then asks it to fade to the
    /// "TutorialGame" scene with 0.5f and white.
    /// </summary>
    void TimingSettingMove()
    {
        FadeInOut.SceneChangeWaitFlagSetting(true);
        FadeInOut.LoadSceneFade("TutorialGame", 0.5f, Color.white);
    }

    /// <summary>
    /// Reached through the handlers attached in Start, each holding its own group and position. It
    /// plays effect 2, stores the position and redraws the marks for the current m_drawType. The
    /// choice takes effect at once, not when OK is pressed.
    /// </summary>
    private void RadioButtonClick(SortCategory sortCategory, int index)
    {
        m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
        sortCategory.selectIndex = index;
        SetRadioButton();
    }

    /// <summary>
    /// Returns a new list: it first filters by the idol ids, then by the attribute chosen in dress
    /// group 1, then orders by the key chosen in dress group 2. The input array itself is not
    /// reordered. The upDown argument overwrites dress group 2's direction before the null check,
    /// so even a null call changes what GetUpDown(DRESS_LIST) later returns.
    /// </summary>
    public List<DressData> SortDressData(DressData[] dressData, int upDown, int[] IdolId = null)
    {
        List<DressData> returnDressData = new List<DressData>();

        UnityEngine.Debug.Log("SortDressData a");

        m_dressListSort2.upDown = upDown;
        
        if (dressData == null)
        {
            return returnDressData;
        }
        
        List<DressData> savedressdata = new List<DressData>();
        // The outer loop runs over the ids and the inner loop over the dresses, so results are
        // grouped in id order and a dress is added once per matching id. For example, ids {3,1}
        // and ddIi values 1,3,1 give dress 2, then dress 1, then dress 3. An empty id array gives
        // an empty result.
        if (IdolId != null){//アイドルフィルターがあるかどうか
            for (int i = 0; i < IdolId.Length; i++)
            {
                for (int j = 0; j < dressData.Length; j++)
                {
                    if (IdolId[i] == dressData[j].ddIi)
                    {
                        savedressdata.Add(dressData[j]);
                    }
                }
            }
        }
        else
        {
            // Without an id filter, every dress is kept in its original order.
            savedressdata.AddRange(dressData);
        }      

        for (int i = 0; i < savedressdata.Count; i++)
        {
            UnityEngine.Debug.Log("SortDressData b");

            // The attribute value comes from the selected position of dress group 1. A value of 0
            // keeps every dress; any other value keeps only dresses whose ddDa equals it. For
            // example, position 1 gives value 2, keeping ddDa == 2.
            if (m_dressListSortTypeArr1[m_dressListSort1.selectIndex] == 0)
            {
                returnDressData.Add(savedressdata[i]);
            }
            else if (savedressdata[i].ddDa == m_dressListSortTypeArr1[m_dressListSort1.selectIndex])
            {
                returnDressData.Add(savedressdata[i]);
            }

        }

        UnityEngine.Debug.Log("SortDressData = "+returnDressData.Count);
        
        // Picks the ordering key from dress group 2's selected value. Each case compares one int
        // field by subtraction: direction 1 sorts ascending, 2 descending, and any other value
        // skips sorting. List.Sort is not a stable sort, so items with equal keys may change their
        // relative order.
        switch (m_dressListSortTypeArr2[m_dressListSort2.selectIndex])
        {
            case 2:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           // Ascending ddDap: values 5, 9, 1 come out as 1, 5, 9. The descending
                           // branch below gives 9, 5, 1.
                           return a.ddDap - b.ddDap;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDap - a.ddDap;
                        }
                    );
                }
                break;
            // Value 4 orders by ddDch.
            case 4:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddDch - b.ddDch;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDch - a.ddDch;
                        }
                    );
                }
                break;
            // Value 11 orders by ddRe.
            case 11:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddRe - b.ddRe;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddRe - a.ddRe;
                        }
                    );
                }
                break;
            // Value 15 orders by ddDl.
            case 15:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddDl - b.ddDl;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDl - a.ddDl;
                        }
                    );
                }
                break;
            case 13:
                break;
            // Value 16 orders by ddDsr.
            case 16:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddDsr - b.ddDsr;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDsr - a.ddDsr;
                        }
                    );
                }
                break;
            // Value 17 orders by ddDfr.
            case 17:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddDfr - b.ddDfr;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDfr - a.ddDfr;
                        }
                    );
                }
                break;
            // Value 14 orders by ddDst.
            case 14:
                if (m_dressListSort2.upDown == 1)
                {
                    returnDressData.Sort(
                       delegate(DressData a, DressData b)
                       {
                           return a.ddDst - b.ddDst;
                       }
                   );
                }
                else if (m_dressListSort2.upDown == 2)
                {
                    returnDressData.Sort(
                        delegate(DressData a, DressData b)
                        {
                            return b.ddDst - a.ddDst;
                        }
                    );
                }
                break;
        }

        UnityEngine.Debug.Log("SortDressDataEND = "+returnDressData.Count);

        return returnDressData;
    }

    /// <summary>
    /// Copies the array into a new list and orders it by the idol group's selected value, using the
    /// upDown argument as the direction. The argument is written into the idol group first, even
    /// when the input is null and an empty list is returned.
    /// </summary>
    public List<IdolAllData> SortIdolData(IdolAllData[] idolAllData, int upDown)
    {
        m_idolListSort1.upDown = upDown;

        List<IdolAllData> returnIdolAllData = new List<IdolAllData>();
        
        if (idolAllData == null)
        {
            return returnIdolAllData;
        }
        
        for (int i = 0; i < idolAllData.Length; ++i)
        {
            returnIdolAllData.Add(idolAllData[i]);
        }

        switch (m_idolListSortTypeArr[m_idolListSort1.selectIndex])
        {
            // Values 18 to 22 each sum idIap, idIabp and idIalp at one index: 18 uses index 0, 19
            // index 1, and so on up to 22 with index 4. Each of the three arrays needs at least
            // index+1 elements. For example, entries 10, 3 and 2 give a key of 15.
            case 18:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idIap[0] + a.idIabp[0] + a.idIalp[0]) - (b.idIap[0] + b.idIabp[0] + b.idIalp[0]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idIap[0] + b.idIabp[0] + b.idIalp[0]) - (a.idIap[0] + a.idIabp[0] + a.idIalp[0]);
                        }
                    );
                }
                break;
            case 19:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idIap[1] + a.idIabp[1] + a.idIalp[1]) - (b.idIap[1] + b.idIabp[1] + b.idIalp[1]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idIap[1] + b.idIabp[1] + b.idIalp[1]) - (a.idIap[1] + a.idIabp[1] + a.idIalp[1]);
                        }
                    );
                }
                break;
            case 20:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idIap[2] + a.idIabp[2] + a.idIalp[2]) - (b.idIap[2] + b.idIabp[2] + b.idIalp[2]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idIap[2] + b.idIabp[2] + b.idIalp[2]) - (a.idIap[2] + a.idIabp[2] + a.idIalp[2]);
                        }
                    );
                }
                break;
            case 21:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idIap[3] + a.idIabp[3] + a.idIalp[3]) - (b.idIap[3] + b.idIabp[3] + b.idIalp[3]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idIap[3] + b.idIabp[3] + b.idIalp[3]) - (a.idIap[3] + a.idIabp[3] + a.idIalp[3]);
                        }
                    );
                }
                break;
            case 22:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idIap[4] + a.idIabp[4] + a.idIalp[4]) - (b.idIap[4] + b.idIabp[4] + b.idIalp[4]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idIap[4] + b.idIabp[4] + b.idIalp[4]) - (a.idIap[4] + a.idIabp[4] + a.idIalp[4]);
                        }
                    );
                }
                break;
            // Value 2 orders by the sum of idItap, idItabp and idItalp.
            case 2:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return (a.idItap + a.idItabp + a.idItalp) - (b.idItap + b.idItabp + b.idItalp);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return (b.idItap + b.idItabp + b.idItalp) - (a.idItap + a.idItabp + a.idItalp);
                        }
                    );
                }
                break;
            // Value 4 orders by idItch.
            case 4:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return a.idItch - b.idItch;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return b.idItch - a.idItch;
                        }
                    );
                }
                break;
            // Value 1 orders by idIl.
            case 1:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return a.idIl - b.idIl;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return b.idIl - a.idIl;
                        }
                    );
                }
                break;
            // Value 5 orders by idIr.
            case 5:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolAllData a, IdolAllData b)
                       {
                           return a.idIr - b.idIr;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolAllData a, IdolAllData b)
                        {
                            return b.idIr - a.idIr;
                        }
                    );
                }
                break;
        }

        return returnIdolAllData;
    }

    /// <summary>
    /// Same key mapping and direction rules as the IdolAllData overload, applied to IdolData. Both
    /// overloads write the same idol-group direction, so whichever ran last decides what
    /// GetUpDown(IDOL_LIST) returns.
    /// </summary>
    public List<IdolData> SortIdolData(IdolData[] idolData, int upDown)
    {
        m_idolListSort1.upDown = upDown;

        List<IdolData> returnIdolAllData = new List<IdolData>();
        
        if (idolData == null)
        {
            return returnIdolAllData;
        }
        
        for (int i = 0; i < idolData.Length; ++i)
        {
            returnIdolAllData.Add(idolData[i]);
        }

        UnityEngine.Debug.Log("sortType = "+m_idolListSortTypeArr[m_idolListSort1.selectIndex]); 

        switch (m_idolListSortTypeArr[m_idolListSort1.selectIndex])
        {
            // The value-to-index mapping matches the overload above: 18 through 22 read index 0
            // through 4 of each of the three arrays.
            case 18:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idIap[0] + a.idIabp[0] + a.idIalp[0]) - (b.idIap[0] + b.idIabp[0] + b.idIalp[0]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idIap[0] + b.idIabp[0] + b.idIalp[0]) - (a.idIap[0] + a.idIabp[0] + a.idIalp[0]);
                        }
                    );
                }
                break;
            case 19:
                UnityEngine.Debug.Log("pop");
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idIap[1] + a.idIabp[1] + a.idIalp[1]) - (b.idIap[1] + b.idIabp[1] + b.idIalp[1]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idIap[1] + b.idIabp[1] + b.idIalp[1]) - (a.idIap[1] + a.idIabp[1] + a.idIalp[1]);
                        }
                    );
                }
                break;
            case 20:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idIap[2] + a.idIabp[2] + a.idIalp[2]) - (b.idIap[2] + b.idIabp[2] + b.idIalp[2]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idIap[2] + b.idIabp[2] + b.idIalp[2]) - (a.idIap[2] + a.idIabp[2] + a.idIalp[2]);
                        }
                    );
                }
                break;
            case 21:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idIap[3] + a.idIabp[3] + a.idIalp[3]) - (b.idIap[3] + b.idIabp[3] + b.idIalp[3]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idIap[3] + b.idIabp[3] + b.idIalp[3]) - (a.idIap[3] + a.idIabp[3] + a.idIalp[3]);
                        }
                    );
                }
                break;
            case 22:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idIap[4] + a.idIabp[4] + a.idIalp[4]) - (b.idIap[4] + b.idIabp[4] + b.idIalp[4]);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idIap[4] + b.idIabp[4] + b.idIalp[4]) - (a.idIap[4] + a.idIabp[4] + a.idIalp[4]);
                        }
                    );
                }
                break;
            case 2:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return (a.idItap + a.idItabp + a.idItalp) - (b.idItap + b.idItabp + b.idItalp);
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return (b.idItap + b.idItabp + b.idItalp) - (a.idItap + a.idItabp + a.idItalp);
                        }
                    );
                }
                break;
            case 4:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return a.idItch - b.idItch;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return b.idItch - a.idItch;
                        }
                    );
                }
                break;
            case 1:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return a.idIl - b.idIl;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return b.idIl - a.idIl;
                        }
                    );
                }
                break;
            case 5:
                if (m_idolListSort1.upDown == 1)
                {
                    returnIdolAllData.Sort(
                       delegate(IdolData a, IdolData b)
                       {
                           return a.idIr - b.idIr;
                       }
                   );
                }
                else if (m_idolListSort1.upDown == 2)
                {
                    returnIdolAllData.Sort(
                        delegate(IdolData a, IdolData b)
                        {
                            return b.idIr - a.idIr;
                        }
                    );
                }
                break;
        }

        return returnIdolAllData;
    }

    /// <summary>
    /// Orders a copy of the profiles with two levels of choice. Live-guest group 2 picks the key
    /// family, and for family 1 the selected value of group 1 picks the exact key. The upDown
    /// argument is stored in group 1 and gives the direction for every branch.
    /// </summary>
    public List<UserLiveProfileData> SortUserLiveProfileData(UserLiveProfileData[] argUserLiveProfileData, int upDown)
    {
        m_liveStoryGuestSort1.upDown = upDown;

        List<UserLiveProfileData> returnUserLiveProfileData = new List<UserLiveProfileData>();
        
        // Returns an empty list for null input, after the direction has already been written into
        // group 1.
        if (argUserLiveProfileData == null)
        {
            return returnUserLiveProfileData;
        }
        
        for (int i = 0; i < argUserLiveProfileData.Length; ++i)
        {
            returnUserLiveProfileData.Add(argUserLiveProfileData[i]);
        }

        // Outer key from live-guest group 2: 1 selects a per-attribute or total key via group 1, 2
        // selects idItch, and 9 selects updFl.
        switch (m_liveStoryGuestSortTypeArr2[m_liveStoryGuestSort2.selectIndex])
        {
            case 1:

                // Group 1 values 1 to 5 read index 0 to 4 of the ulpdCid arrays, and value 0 uses
                // the totals. With Start's default position 5 (value 0), this orders by the
                // totals.
                switch (m_liveStoryGuestSortTypeArr1[m_liveStoryGuestSort1.selectIndex])
                {
                    case 1: 
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
							UnityEngine.Debug.Log("UP");

                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    // Ascending by ulpdCid's three arrays summed at index 0. For
                                    // example, 4 + 6 + 1 = 11 sorts before 12.
                                    return (a.ulpdCid.idIap[0] + a.ulpdCid.idIabp[0] + a.ulpdCid.idIalp[0]) - (b.ulpdCid.idIap[0] + b.ulpdCid.idIabp[0] + b.ulpdCid.idIalp[0]);
                                }
                            );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
							UnityEngine.Debug.Log("DOWN"); 
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idIap[0] + b.ulpdCid.idIabp[0] + b.ulpdCid.idIalp[0]) - (a.ulpdCid.idIap[0] + a.ulpdCid.idIabp[0] + a.ulpdCid.idIalp[0]);
                                }
                            );
                        }
                        break;
                    case 2:
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
                            returnUserLiveProfileData.Sort(
                               delegate(UserLiveProfileData a, UserLiveProfileData b)
                               {
                                   return (a.ulpdCid.idIap[1] + a.ulpdCid.idIabp[1] + a.ulpdCid.idIalp[1]) - (b.ulpdCid.idIap[1] + b.ulpdCid.idIabp[1] + b.ulpdCid.idIalp[1]);
                               }
                           );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idIap[1] + b.ulpdCid.idIabp[1] + b.ulpdCid.idIalp[1]) - (a.ulpdCid.idIap[1] + a.ulpdCid.idIabp[1] + a.ulpdCid.idIalp[1]);
                                }
                            );
                        }
                        break;
                    case 3:
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
                            returnUserLiveProfileData.Sort(
                               delegate(UserLiveProfileData a, UserLiveProfileData b)
                               {
                                   return (a.ulpdCid.idIap[2] + a.ulpdCid.idIabp[2] + a.ulpdCid.idIalp[2]) - (b.ulpdCid.idIap[2] + b.ulpdCid.idIabp[2] + b.ulpdCid.idIalp[2]);
                               }
                           );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idIap[2] + b.ulpdCid.idIabp[2] + b.ulpdCid.idIalp[2]) - (a.ulpdCid.idIap[2] + a.ulpdCid.idIabp[2] + a.ulpdCid.idIalp[2]);
                                }
                            );
                        }
                        break;
                    case 4:
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
                            returnUserLiveProfileData.Sort(
                               delegate(UserLiveProfileData a, UserLiveProfileData b)
                               {
                                   return (a.ulpdCid.idIap[3] + a.ulpdCid.idIabp[3] + a.ulpdCid.idIalp[3]) - (b.ulpdCid.idIap[3] + b.ulpdCid.idIabp[3] + b.ulpdCid.idIalp[3]);
                               }
                           );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idIap[3] + b.ulpdCid.idIabp[3] + b.ulpdCid.idIalp[3]) - (a.ulpdCid.idIap[3] + a.ulpdCid.idIabp[3] + a.ulpdCid.idIalp[3]);
                                }
                            );
                        }
                        break;
                    case 5:
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
                            returnUserLiveProfileData.Sort(
                               delegate(UserLiveProfileData a, UserLiveProfileData b)
                               {
                                   return (a.ulpdCid.idIap[4] + a.ulpdCid.idIabp[4] + a.ulpdCid.idIalp[4]) - (b.ulpdCid.idIap[4] + b.ulpdCid.idIabp[4] + b.ulpdCid.idIalp[4]);
                               }
                           );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idIap[4] + b.ulpdCid.idIabp[4] + b.ulpdCid.idIalp[4]) - (a.ulpdCid.idIap[4] + a.ulpdCid.idIabp[4] + a.ulpdCid.idIalp[4]);
                                }
                            );
                        }
                        break;
                    // Value 0 sums idItap, idItabp and idItalp of ulpdCid instead of reading one
                    // array index.
                    case 0:
                        if (m_liveStoryGuestSort1.upDown == 1)
                        {
                            returnUserLiveProfileData.Sort(
                               delegate(UserLiveProfileData a, UserLiveProfileData b)
                               {
                                   return (a.ulpdCid.idItap + a.ulpdCid.idItabp + a.ulpdCid.idItalp) - (b.ulpdCid.idItap + b.ulpdCid.idItabp + b.ulpdCid.idItalp);
                               }
                           );
                        }
                        else if (m_liveStoryGuestSort1.upDown == 2)
                        {
                            returnUserLiveProfileData.Sort(
                                delegate(UserLiveProfileData a, UserLiveProfileData b)
                                {
                                    return (b.ulpdCid.idItap + b.ulpdCid.idItabp + b.ulpdCid.idItalp) - (a.ulpdCid.idItap + a.ulpdCid.idItabp + a.ulpdCid.idItalp);
                                }
                            );
                        }
                        break;
                }

                break;
            // Ignores group 1's selection and orders only by ulpdCid.idItch, still using group 1's
            // direction.
            case 2:
                if (m_liveStoryGuestSort1.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate(UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.ulpdCid.idItch - b.ulpdCid.idItch;
                       }
                   );
                }
                else if (m_liveStoryGuestSort1.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate(UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.ulpdCid.idItch - a.ulpdCid.idItch;
                        }
                    );
                }
                break;
            // Orders by updFl on the profile itself rather than on ulpdCid.
            case 9:
                if (m_liveStoryGuestSort1.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate(UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.updFl - b.updFl;
                       }
                   );
                }
                else if (m_liveStoryGuestSort1.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate(UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.updFl - a.updFl;
                        }
                    );
                }
                break;
        }

        return returnUserLiveProfileData;
    }

    /// <summary>
    /// Copies the profiles and orders them by the friend group's selected value. The upDown
    /// argument is written into the friend group first, even when the input is null.
    /// </summary>
    public List<UserLiveProfileData> SortFriendData(UserLiveProfileData[] argUserLiveProfileData, int upDown)
    {
        m_friendListSort.upDown = upDown;

        List<UserLiveProfileData> returnUserLiveProfileData = new List<UserLiveProfileData>();

        if (argUserLiveProfileData == null)
        {
            return returnUserLiveProfileData;
        }

        for (int i = 0; i < argUserLiveProfileData.Length; ++i)
        {
            returnUserLiveProfileData.Add(argUserLiveProfileData[i]);
        }

        switch (m_friendListSortTypeArr[m_friendListSort.selectIndex])
        {
            // Value 6 orders by updUl.
            case 6:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate(UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.updUl - b.updUl;
                       }
                   );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate(UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.updUl - a.updUl;
                        }
                    );
                }
                break;
            // Value 7 orders by updUr.
            case 7:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.updUr - b.updUr;
                       }
                );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate (UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.updUr - a.updUr;
                        }
                    );
                }
                break;
            // Value 8 orders by updBr.
            case 8:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.updBr - b.updBr;
                       }
                );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate (UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.updBr - a.updBr;
                        }
                    );
                }
                break;
            // Value 10 parses updLd with Convert.ToDateTime, which uses the current culture. A
            // null string becomes DateTime.MinValue, and unparseable text throws a FormatException
            // out of Sort.
            case 10:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           //ローカル日時はDateTime変換(yyyy/mm/dd HH:MM:ss)し比較
                           DateTime dateTimeA = Convert.ToDateTime(a.updLd);
                           DateTime dateTimeB = Convert.ToDateTime(b.updLd);
                           int result = DateTime.Compare(dateTimeA, dateTimeB);
                           // Direction 1 returns -1 when a's time is later, so the newest entries
                           // come first. This is the opposite of the numeric keys, where direction
                           // 1 puts the smallest value first.
                           if (result > 0)
                           {
                               return -1;
                           }
                           else if (result < 0)
                           {
                               return 1;
                           }
                           else
                           {
                               return 0;
                           }
                       }
                   );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           //ローカル日時はDateTime変換(yyyy/mm/dd HH:MM:ss)し比較
                           DateTime dateTimeA = Convert.ToDateTime(a.updLd);
                           DateTime dateTimeB = Convert.ToDateTime(b.updLd);
                           int result = DateTime.Compare(dateTimeA, dateTimeB);
                           // Direction 2 returns 1 when a's time is later, so the oldest entries
                           // come first.
                           if (result > 0)
                           {
                               return 1;
                           }
                           else if (result < 0)
                           {
                               return -1;
                           }
                           else
                           {
                               return 0;
                           }
                       }
                   );
                }
                break;
            // Value 9 orders by updFl, the same field that SortUserLiveProfileData uses for its
            // outer value 9.
            case 9:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.updFl - b.updFl;
                       }
                );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate (UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.updFl - a.updFl;
                        }
                    );
                }
                break;
            // Value 2 orders by the ulpdCid totals (idItap + idItabp + idItalp).
            case 2:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return (a.ulpdCid.idItap + a.ulpdCid.idItabp + a.ulpdCid.idItalp) - (b.ulpdCid.idItap + b.ulpdCid.idItabp + b.ulpdCid.idItalp);
                       }
               );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return (b.ulpdCid.idItap + b.ulpdCid.idItabp + b.ulpdCid.idItalp) - (a.ulpdCid.idItap + a.ulpdCid.idItabp + a.ulpdCid.idItalp);
                       }
               );
                }
                break;
            // Value 4 orders by ulpdCid.idItch.
            case 4:
                if (m_friendListSort.upDown == 1)
                {
                    returnUserLiveProfileData.Sort(
                       delegate (UserLiveProfileData a, UserLiveProfileData b)
                       {
                           return a.ulpdCid.idItch - b.ulpdCid.idItch;
                       }
                   );
                }
                else if (m_friendListSort.upDown == 2)
                {
                    returnUserLiveProfileData.Sort(
                        delegate (UserLiveProfileData a, UserLiveProfileData b)
                        {
                            return b.ulpdCid.idItch - a.ulpdCid.idItch;
                        }
                    );
                }
                break;
        }
        // Returns the new list; the caller's array keeps its original order.
        return returnUserLiveProfileData;
    }
}
