/*
 * Shows an exchange confirmation dialog for one reward, which is either a dress with a full detail
 * panel or a plain item, plus up to six sub entries with two numbers each. Start finds the panel
 * fields and creates one main dress icon, one main item icon, and a dress icon and an item icon
 * for each of six sub slots. Draw chooses which of these are visible from an
 * ExchangDetailResponse. OK acts on the flag given to Draw: it either shows a message or sends an
 * exchange request. That request's completion event closes the dialog and calls the stored
 * callback, while cancel closes it without calling it.
 */
using UnityEngine;

public class ExchangeDialog : MonoBehaviour
{

		/// <summary>
		/// Holds the detail-panel children found once in Start. DressViewSetting toggles all of
		/// them except DressIcon, which holds the two main icons instead.
		/// </summary>
		private class DressInfoObj
		{
				public GameObject	DressIcon;
				public GameObject	F_PartsName;
				public GameObject	S_BrandBase;
				public GameObject	F_Series;
				public GameObject	F_Detail;
				public GameObject	I_Star;
				public GameObject	S_SkillBase;
				public GameObject	F_SkillName;
				public GameObject	F_AppealPoint;
				public GameObject	F_CharmBonus;
				public GameObject	F_SewingValue;
				public GameObject	F_FashionablePoint;
		}

		//コールバック
		public delegate void onComplete ();

		/// <summary>
		/// Stored by Draw and called only from ExChangeMethodConnectEvent, after an exchange
		/// request completes. It is not called on cancel or in the message-only OK cases.
		/// </summary>
		private onComplete m_callback;

		//		衣装表示用オブジェクト
		private DressInfoObj m_dressIncoObj;

		//		ＳＥ
		private BGMEffectManager m_soundManager;

	    /// <summary>
	    /// Stays null when the Connect object has no exchangMethodConnect component; OK with flag 1
	    /// then does nothing beyond playing the sound.
	    /// </summary>
	    private exchangMethodConnect m_exchangMethodConnect;
	    private CommonResponse m_exchangResponse;
	    //メイン交換対象
	    GameObject m_mainDressIconObj;
	    /// <summary>
	    /// Both main icons share the DressIcon parent, and Draw activates exactly one of them.
	    /// </summary>
	    GameObject m_mainItemIconObj;
	    //サブ交換対象
	    GameObject[] m_subDressIconObj;
	    GameObject[] m_subItemIconObj;
	    /// <summary>
	    /// Roots IconObject_1 to IconObject_6 of the sub slots; hiding one also hides the number
	    /// texts and icon holders under it.
	    /// </summary>
	    GameObject[] m_subTextMainObj;
	    GameObject[] m_subLeftTextObj;
	    GameObject[] m_subRightTextObj;
	    //選択項目
	    int m_exIndex;
	    /// <summary>
	    /// Saved by Draw and copied by ButtonClick into the exchange request.
	    /// </summary>
	    int m_exCharIndex;
	    int m_exSubIndex; 
       /// <summary>
       /// Chooses the OK outcome: 0 and 2 each show a message without a request, 1 sends the
       /// exchange request, and any other value only plays the sound. Draw also passes it to
       /// SetShortageActive.
       /// </summary>
       int m_exFlagNumber;
        //サブ交換対象の数
        int MAX_SUB_DRESS_OBJ = 6;
        //ダイアログ
        GameObject m_dialog_0002;
        /// <summary>
        /// Set by Draw and cleared by cancel or by a completed exchange. Only the cancel branch
        /// checks it.
        /// </summary>
        bool m_isOpen;
        //       Start
        //-----------------------------------------------------------------
        void Start ()
		{
		        // A scene object named Connect must exist, because GetComponent is called on the
		        // result of Find; only the component itself may be missing.
		        if( GameObject.Find ("Connect").GetComponent<exchangMethodConnect>() != null){
		            m_exchangMethodConnect  = GameObject.Find ("Connect").GetComponent<exchangMethodConnect>();
		        }
		        // The message dialog used for every text shown after OK, including the message
		        // after an exchange.
		        m_dialog_0002           = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").gameObject;
		        /*--------------
                //  詳細表示     
                ---------------*/
		        //  詳細オブジェクト
		        m_dressIncoObj                      = new DressInfoObj ();
		        m_dressIncoObj.DressIcon            = transform.FindChild ("W_Dialog/DressInfo/DressIcon").gameObject;
		        m_dressIncoObj.F_PartsName          = transform.FindChild ("W_Dialog/DressInfo/F_PartsName").gameObject;
		        m_dressIncoObj.S_BrandBase          = transform.FindChild ("W_Dialog/DressInfo/S_BrandBase").gameObject;
		        m_dressIncoObj.F_Series             = transform.FindChild ("W_Dialog/DressInfo/F_Series").gameObject;
		        m_dressIncoObj.F_Detail             = transform.FindChild ("W_Dialog/DressInfo/F_Detail").gameObject;
		        m_dressIncoObj.I_Star               = transform.FindChild ("W_Dialog/DressInfo/I_Star").gameObject;
		        m_dressIncoObj.S_SkillBase          = transform.FindChild ("W_Dialog/DressInfo/S_SkillBase").gameObject;
		        m_dressIncoObj.F_SkillName          = transform.FindChild ("W_Dialog/DressInfo/F_SkillName").gameObject;
		        m_dressIncoObj.F_AppealPoint        = transform.FindChild ("W_Dialog/DressInfo/F_AppealPoint").gameObject;
		        m_dressIncoObj.F_CharmBonus         = transform.FindChild ("W_Dialog/DressInfo/F_CharmBonus").gameObject;
		        m_dressIncoObj.F_SewingValue        = transform.FindChild ("W_Dialog/DressInfo/F_SewingValue").gameObject;
		        m_dressIncoObj.F_FashionablePoint   = transform.FindChild ("W_Dialog/DressInfo/F_FashionablePoint").gameObject;

		        //  プレファブ取ってくる
		        //  衣装
		        GameObject dressObj                 = (GameObject) Resources.Load ("Prefabs/Icon/PR_DressIcon");
		        m_mainDressIconObj                  = Instantiate(dressObj) as GameObject;
		        m_mainDressIconObj.name             = "PR_DressIcon";
		        // Draw looks these main icons up again by the names PR_DressIcon and PR_ItemIcon
		        // under DressIcon, so the names set here must stay as they are.
		        m_mainDressIconObj.transform.parent = m_dressIncoObj.DressIcon.transform;
		        m_mainDressIconObj.transform.localPosition = Vector3.zero;
		        //  アイテム
		        GameObject itemObj                  = (GameObject) Resources.Load ("Prefabs/Icon/PR_ItemIcon");
		        m_mainItemIconObj                   = Instantiate(itemObj) as GameObject;
		        m_mainItemIconObj.name              = "PR_ItemIcon";
		        m_mainItemIconObj.transform.parent  = m_dressIncoObj.DressIcon.transform;
		        m_mainItemIconObj.transform.localPosition = Vector3.zero;

		        //  ソートして表示する分
                m_subDressIconObj                   = new GameObject[MAX_SUB_DRESS_OBJ];
                m_subItemIconObj                    = new GameObject[MAX_SUB_DRESS_OBJ];
                m_subTextMainObj                    = new GameObject[MAX_SUB_DRESS_OBJ];
                m_subLeftTextObj                    = new GameObject[MAX_SUB_DRESS_OBJ];
                m_subRightTextObj                   = new GameObject[MAX_SUB_DRESS_OBJ];

                // Builds sub slot i from child IconObject_(i+1); for example, i = 0 reads
                // IconObject_1. It keeps the slot's F_NumberLeft and F_NumberRight texts and
                // creates one dress icon and one item icon under its DressIcon and ItemIcon
                // children.
                for( int i = 0 ; i < MAX_SUB_DRESS_OBJ ; i +=1){
                    m_subTextMainObj[i]             = transform.FindChild ("W_Dialog/IconObject_"+(i+1)).gameObject;             
                    m_subLeftTextObj[i]             = transform.FindChild ("W_Dialog/IconObject_"+(i+1)+"/F_NumberLeft").gameObject;            
                    m_subRightTextObj[i]            = transform.FindChild ("W_Dialog/IconObject_"+(i+1)+"/F_NumberRight").gameObject;            
                    GameObject dressCircle          = transform.FindChild ("W_Dialog/IconObject_"+(i+1)+"/DressIcon").gameObject;
                    GameObject itemCircle           = transform.FindChild ("W_Dialog/IconObject_"+(i+1)+"/ItemIcon").gameObject;
                    /*---------------------------
                     *  プレファブを実体化する 
                     * -------------------------*/
                    //  衣装
                    m_subDressIconObj[i]             = Instantiate (dressObj) as GameObject;
                    m_subDressIconObj[i].name        = "PR_DressIcon";
                    m_subDressIconObj[i].transform.parent = dressCircle.transform;
                    m_subDressIconObj[i].transform.localPosition = Vector3.zero;
                    //  アイテム
                    m_subItemIconObj[i]             = Instantiate (itemObj) as GameObject;
                    m_subItemIconObj[i].name        = "PR_ItemIcon";
                    m_subItemIconObj[i].transform.parent = itemCircle.transform;
                    m_subItemIconObj[i].transform.localPosition = Vector3.zero;
                }
                /*--------------
                //  ボタン   
                ---------------*/
				transform.FindChild ("W_Dialog/B_DialogOK").GetComponent<tk2dUIItem> ().OnClick += () => ButtonClick ("ok");
				// Both buttons go through ButtonClick, which compares against these exact strings.
				transform.FindChild ("W_Dialog/B_DialogCancel").GetComponent<tk2dUIItem> ().OnClick += () => ButtonClick ("cansel");				
				//  サウンドマネージャを取得
				m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager>();
		}

		/// <summary>
		/// Update
		/// </summary>
		void Update ()
		{
		}

		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="argExSubIndex">Arg ex sub index.</param>
		/// <param name="argExFalgNumber">Arg ex falg number.</param>
		/// <param name="argExchangDetailResponse">Arg exchang detail response.</param>
		/// <param name="argCallback">Argument callback.</param>
		public void Draw (int argExIndex, int argExCharIndex, int argExSubIndex, int argExFalgNumber, ExchangDetailResponse argExchangDetailResponse, onComplete argCallback = null)
		{
            // Every Draw raises the shared open count. It is lowered once, by cancel or by a
            // completed exchange request, and not by the message-only OK cases.
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
            m_isOpen = true;
			//		アニメーション開始
			transform.GetComponent<Animator>().Play("DialogIn_AN");
            //  基本情報のセット
            m_exIndex           = argExIndex;
            m_exCharIndex       = argExCharIndex;
            m_exSubIndex        = argExSubIndex;
        	m_exFlagNumber      = argExFalgNumber;
		    //		ダイアログの固定文言
            transform.FindChild ("W_Dialog/F_TitleText").GetComponent<TextMesh>().text = DialogTextData.TextData[198];
            transform.FindChild ("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[197];

		    //  メインの表示部
            //  衣装かアイテムかで描画処理が異なるので、分岐
		    if(argExchangDetailResponse.edresGi.idIt == 3){ 
                //--------------------------
                //     衣装詳細の表示         
                //--------------------------
                DressViewSetting(true);
                // An edresGi.idIt of 3 takes this branch, which fills the detail panel from
                // edresDs. Any other value hides the panel and shows only the item icon.
                m_mainDressIconObj.SetActive(true);
                m_mainItemIconObj.SetActive(false);
                //  衣装データ取得
                DressData dressData = argExchangDetailResponse.edresDs;
                //  衣装の表示
                GameObject dressIconObj = m_dressIncoObj.DressIcon.transform.FindChild("PR_DressIcon").gameObject;
                // Init, LoadStart, DefaultDraw and SetShortageActive run in this order on the main
                // dress icon. SetShortageActive gets the same flag that later drives ButtonClick.
                dressIconObj.GetComponent<DressIconManager> ().Init (dressData);
                dressIconObj.GetComponent<DressIconManager> ().LoadStart ();
                dressIconObj.GetComponent<DressIconManager> ().DefaultDraw (0, false);
                dressIconObj.GetComponent<DressIconManager> ().SetShortageActive (m_exFlagNumber);
                //  衣装情報
                m_dressIncoObj.F_PartsName.GetComponent<TextMesh> ().text = ""+dressData.ddDn;
                // Sprite names pad the number to three digits with D3; for example, ddDb 7 gives
                // Coorde_Brand_007. The same pattern builds the star name from ddSv and the skill
                // base name from ddDst below.
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSlicedSprite (m_dressIncoObj.S_BrandBase.GetComponent<tk2dSlicedSprite> (), string.Format ("Coorde_Brand_{0:D3}", dressData.ddDb), string.Empty);
		        m_dressIncoObj.F_Series.GetComponent <TextMesh> ().text = dressData.ddDsn;	
		        m_dressIncoObj.F_Detail.GetComponent <TextMesh> ().text = "";
                //  スキル情報
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite (m_dressIncoObj.I_Star.GetComponent<tk2dSprite> (), string.Format ("Idol_SkillStar_{0:D3}_S", dressData.ddSv), string.Empty);
                SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSlicedSprite (m_dressIncoObj.S_SkillBase.GetComponent<tk2dSlicedSprite> (), string.Format ("Idol_SkillBase_{0:D3}_S", dressData.ddDst), string.Empty);
                // ddDst picks the skill base sprite above and also indexes SkillNameData, so it
                // must be a valid index into that array.
                m_dressIncoObj.F_SkillName.GetComponent<TextMesh> ().text = SkillTextData.SkillNameData[dressData.ddDst];
                //  パラメータ情報
                m_dressIncoObj.F_AppealPoint.GetComponent<tk2dTextMesh > ().text   = ""+dressData.ddDap;
		        m_dressIncoObj.F_CharmBonus.GetComponent<tk2dTextMesh > ().text     = ""+dressData.ddDch;
		        // The sewing and fashionable values get a plus sign, so ddDsr 12 shows +12, while
		        // appeal and charm show the bare number.
		        m_dressIncoObj.F_SewingValue.GetComponent<tk2dTextMesh > ().text    = "+"+dressData.ddDsr;
		        m_dressIncoObj.F_FashionablePoint.GetComponent<tk2dTextMesh > ().text   = "+"+dressData.ddDfr;

		    }else{
                //--------------------------
                //  アイテム詳細の表示           
                //--------------------------
		        DressViewSetting(false);
		        m_mainDressIconObj.SetActive(false);
		        m_mainItemIconObj.SetActive(true);

		        // The item case loads the icon from edresGi and passes the flag argument, which
		        // Draw has already stored in m_exFlagNumber.
		        GameObject IconObj = m_dressIncoObj.DressIcon.transform.FindChild("PR_ItemIcon").gameObject;
		        IconObj.GetComponent<ItemIconManager>().LoadIcon(argExchangDetailResponse.edresGi);
		        IconObj.GetComponent<ItemIconManager>().SetShortageActive(argExFalgNumber);
		    }
            //-------------
            //  サブ表示     
            //-------------
            for(int i = 0 ; i < MAX_SUB_DRESS_OBJ ; i+=1 ){
                // Shows at most the first six entries of iedresUil. For example, a length of 2
                // fills slots 0 and 1 and hides slots 2 to 5 with their icons; entries past the
                // sixth are not shown.
                if(i < argExchangDetailResponse.iedresUil.Length){
                    m_subTextMainObj[i].SetActive(true);
                    // The left text is the entry's idIgu and the right text its idInu, both shown
                    // as plain numbers.
                    m_subLeftTextObj[i].GetComponent<tk2dTextMesh>().text = ""+argExchangDetailResponse.iedresUil[i].idIgu;
                    m_subRightTextObj[i].GetComponent<tk2dTextMesh>().text = ""+argExchangDetailResponse.iedresUil[i].idInu;
                    //  アイテムか衣装によってプレファブが異なるため、
                    if(argExchangDetailResponse.iedresUil[i].idIt == 3)
                    {//  衣装 
                        // As with the main icon, idIt 3 selects the dress icon and the other icon
                        // is hidden, so each visible slot shows exactly one icon.
                        m_subDressIconObj[i].SetActive(true);
                        m_subItemIconObj[i].SetActive(false);
                        m_subDressIconObj[i].GetComponent<DressIconManager> ().Init (argExchangDetailResponse.iedresUil[i]);
                        m_subDressIconObj[i].GetComponent<DressIconManager> ().LoadStart ();
                        m_subDressIconObj[i].GetComponent<DressIconManager> ().DefaultDraw(0,false);
                    }else{// アイテム
                        m_subDressIconObj[i].SetActive(false);
                        m_subItemIconObj[i].SetActive(true);
                        m_subItemIconObj[i].GetComponent<ItemIconManager>().Init();
                        m_subItemIconObj[i].GetComponent<ItemIconManager>().LoadIcon(argExchangDetailResponse.iedresUil[i]);
                    }
                }else{
                    // Both icons are switched off as well as the slot root.
                    m_subTextMainObj[i].SetActive(false);
                    m_subDressIconObj[i].SetActive(false);
                    m_subItemIconObj[i].SetActive(false);
                }
            }
                      
            /*------------------
                コールバック
            ------------------*/
            m_callback = argCallback;
		}
		/// <summary>
		/// 衣装詳細欄の編集（衣装だったらtrue,アイテムだったらfalseを受け取る）
		/// </summary>
		/// <param name="argFlag">If set to <c>true</c> arg flag.</param>
        void  DressViewSetting (bool argFlag){
            // True shows all eleven detail fields for a dress and false hides them for an item;
            // DressIcon itself is not changed here.
            if(argFlag){
  		        m_dressIncoObj.F_PartsName.SetActive(true);
		        m_dressIncoObj.S_BrandBase.SetActive(true);
		        m_dressIncoObj.F_Series.SetActive(true);
		        m_dressIncoObj.F_Detail.SetActive(true);
		        m_dressIncoObj.I_Star.SetActive(true);
		        m_dressIncoObj.S_SkillBase.SetActive(true);
		        m_dressIncoObj.F_SkillName.SetActive(true);
		        m_dressIncoObj.F_AppealPoint.SetActive(true);
		        m_dressIncoObj.F_CharmBonus.SetActive(true);
		        m_dressIncoObj.F_SewingValue.SetActive(true);
		        m_dressIncoObj.F_FashionablePoint.SetActive(true);

            }else{
  		        m_dressIncoObj.F_PartsName.SetActive(false);
		        m_dressIncoObj.S_BrandBase.SetActive(false);
		        m_dressIncoObj.F_Series.SetActive(false);
		        m_dressIncoObj.F_Detail.SetActive(false);
		        m_dressIncoObj.I_Star.SetActive(false);
		        m_dressIncoObj.S_SkillBase.SetActive(false);
		        m_dressIncoObj.F_SkillName.SetActive(false);
		        m_dressIncoObj.F_AppealPoint.SetActive(false);
		        m_dressIncoObj.F_CharmBonus.SetActive(false);
		        m_dressIncoObj.F_SewingValue.SetActive(false);
		        m_dressIncoObj.F_FashionablePoint.SetActive(false);

            }
        }
		/// <summary>
		/// ボタンクリック
		/// </summary>
		/// <param name="name">Name.</param>
		private void ButtonClick (string name)
		{

				// OK plays its sound and then acts on the flag saved by Draw. It neither checks
				// nor clears m_isOpen, so in every case the dialog stays open until an exchange
				// request completes.
				if (name == "ok") {
						//  SEを鳴らす
                    m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
                    //  通信で結果を受け取って
                    switch(m_exFlagNumber){
                        //  アイテムが足りない
                        case 0:
                            // Flag 0 shows a message in Dialog_0002 and leaves this dialog open.
                            m_dialog_0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[199],null);
                            break;
                        //  交換OK
                        case 1:
                            // Flag 1 fills the request with the user, session and world ids and
                            // the three indexes saved by Draw. It then connects with
                            // ExChangeMethodConnectEvent as the completion handler; with no
                            // connector, nothing is sent.
                            if(m_exchangMethodConnect != null){
                                m_exchangMethodConnect.m_data .creqUi = GlobalManager.Instance.UserId;
                                m_exchangMethodConnect.m_data .creqSi = GlobalManager.Instance.SessionId;
                                m_exchangMethodConnect.m_data .creqWi = GlobalManager.Instance.WorldId;
                                m_exchangMethodConnect.m_data .ereqEi = m_exIndex;
                                m_exchangMethodConnect.m_data .ereqEii = m_exCharIndex;
                                m_exchangMethodConnect.m_data .ereqEsi = m_exSubIndex;
                                m_exchangMethodConnect.connect( ExChangeMethodConnectEvent, true );
                            }
                            break;
                        //  デッキに含まれている 
                        case 2:
                            // Flag 2 shows a different message and leaves this dialog open.
                            m_dialog_0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[201],null);
                            break;
                    }
						
						return;
				} else if (name == "cansel") {
						// Only the first cancel after Draw closes the dialog. A cancel after a
						// completed exchange also returns here, because that path clears m_isOpen
						// too.
						if (!m_isOpen) {
								return;
						}
						m_isOpen = false;
						
						// Cancel lowers the open count raised by Draw but does not call the stored
						// callback.
						SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
						// SEを鳴らす
                    m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3));
						//		アニメーション開始
						transform.GetComponent<Animator>().Play("DialogOut_AN");
						return;
				}
		}

        /// <summary>
        /// 交換が成功した後のメッセージ表示 
        /// </summary>
        void ExChangeMethodConnectEvent ()
		{
            // Wraps the connector's resultData in a new CommonResponse, kept in m_exchangResponse.
            m_exchangResponse       = new CommonResponse();
            m_exchangResponse.setData (m_exchangMethodConnect.resultData);
            //  呼出元通知  
            if( null != m_callback){
                // The caller is notified before this dialog closes, so during the callback
                // m_isOpen is still true and the open count has not yet been lowered.
                m_callback();
            }
            //  ダイアログを落とし、「交換しました」のメッセージを表示する
            m_isOpen = false;
            // This close does what cancel does: it clears m_isOpen, lowers the count and plays the
            // out animation, then shows a message in Dialog_0002.
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
            transform.GetComponent<Animator>().Play("DialogOut_AN");
            m_dialog_0002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[200],null);

        }
}
