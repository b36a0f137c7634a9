/*
 * Shows one gacha result at a time. Awake finds the sprites, texts, Animator and sound manager at
 * fixed scene paths. Init fills them from a DressGachaData, sets the Animator integer parameters
 * for rarity, presentation and result kind, then plays the normal or skip state. While the object
 * is active and the parent scene reports started, Update polls the Animator state. It plays one
 * voice line and one sound effect per result, and it sets the skip flag 0.6 seconds after the name
 * state is reached. The caller polls GetAnimatorEndFlag, which clears the per-result flags, or
 * forces the end state with SetAnimatorEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GachaOneByOne : MonoBehaviour {

    public enum AnimationType 
    {
        RARITY = 0,
        PROPOTION,
        RESULTSTATUS,
    }
    /// <summary>
    /// Animator parameter names, indexed by AnimationType values, so the two must keep the same
    /// order.
    /// </summary>
    public string[] AnimationTypeStr = new string[] { "Rarity", "Propotion","ResultStatus" };

    public enum OneByOneAniType
    {
        PLAY = 0,
        SKIP,
        WAIT,
    }
    /// <summary>
    /// Animator state names passed to Play, indexed by OneByOneAniType.
    /// </summary>
    private string[] OneByOneAniTypeStr = new string[] { "Play", "SKip", "GachaOneByOne_Wait_AN" };


    /// <summary>
    /// The values match DressGachaData.ddRe, which Init maps to Rarity 1 to 4.
    /// </summary>
    public enum RareType
    {
        N = 10,
        R = 20,
        SR = 30,
        SSR = 40,
    }

    //ドレス画像
    private SpriteRenderer m_dressSpRd;
    //アイドル画像
    private SpriteRenderer m_charSpRd;
    //ドレス名
    private TextMesh m_dressNameTm;
    private GameObject m_dressNameObj;
    //キャラクター名
    private TextMesh m_dressCharaNameTm;
    //縫製ポイント
    private tk2dTextMesh m_sewingPointTkTm;
    private GameObject m_sewingPointObj;
    //限界突破ポイント
    private tk2dTextMesh m_improvedPointTkTm;
    private GameObject m_inprovedPointObj;

    //アニメーション
    private Animator m_animator;

    //ドレスデータ
    private DressGachaData m_DressData;

    //スキップフラグ
    private bool m_skipNonFlag;
    //スキップ開始フラグ
    private bool m_skipNonStartFlag;

    //サウンドを再生したかどうか
    private bool m_soundPlayFlag = false;
    //サウンドマネージャー
    private BGMEffectManager m_soundManager;

    //親オブジェクト
    public GachaDirectionScene m_mainScript;

    void Awake()
    {
        // Every lookup is an absolute hierarchy path. If an object is missing, Find returns null
        // and the chained call throws.
        m_dressSpRd = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/Dress").GetComponent<SpriteRenderer>();
        m_charSpRd = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/S_CharaNameFrame/CharaIcon").GetComponent<SpriteRenderer>();
        m_dressNameTm = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/S_CharaNameFrame/Text_DressName").GetComponent<TextMesh>();
        m_dressNameObj = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/S_CharaNameFrame/Text_DressName").gameObject;
        m_dressCharaNameTm = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/S_CharaNameFrame/Text_DressCharaName").GetComponent<TextMesh>();
        m_sewingPointTkTm = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/CapacityUp/F_SewingPt").GetComponent<tk2dTextMesh>();
        m_sewingPointObj = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/CapacityUp/F_SewingPt").gameObject;
        m_improvedPointTkTm = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/ImprovedPoint/F_ImprovedPt").GetComponent<tk2dTextMesh>();
        m_inprovedPointObj = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne/ImprovedPoint/F_ImprovedPt").gameObject;
        m_animator = GameObject.Find("UICamera/Anchor/GachaDirection/GachaOneByOne").GetComponent<Animator>();
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // m_mainScript is a public field and must be assigned, or this throws every frame.
        if(this.gameObject.activeInHierarchy && m_mainScript.GetStartFlag())
        {
            GachaSkipNonCheck();
        }
	}

    //初期化
    public void Init(Sprite argDressSprite, Sprite argCharSprite, DressGachaData argDressData,int argProductionFlag ,bool argClickFlag = false)
    {
        m_DressData = argDressData;

        //スキップ
        m_skipNonFlag = false;
        m_skipNonStartFlag = false;

        Debug.Log("Rare : " + argDressData.ddRe);
        
        //ドレス画像
        if (!argClickFlag)
        {
            m_dressSpRd.sprite = argDressSprite;
            m_charSpRd.sprite = argCharSprite;
            m_soundPlayFlag = false;
        }
        // Texts are cleared first, so the sewing and improved texts stay empty unless dgdGf
        // selects them below.
        m_dressNameTm.text = string.Empty;
        m_dressCharaNameTm.text = string.Empty;
        m_sewingPointTkTm.text = string.Empty;
        m_improvedPointTkTm.text = string.Empty;

        // Resetting x to 0 keeps the centring offset applied further down from piling up across
        // repeated Init calls.
        m_dressNameObj.transform.localPosition = new Vector3(0, m_dressNameObj.transform.localPosition.y, m_dressNameObj.transform.localPosition.z);

        // Rarity becomes 1 to 4. Propotion is 1 when argProductionFlag equals the same rarity
        // code, else 2. For example, ddRe 30 with argProductionFlag 20 gives Rarity 3 and
        // Propotion 2. Any other ddRe leaves both parameters as the previous result set them.
        switch (argDressData.ddRe)
        {
            case (int)RareType.N:
                Debug.Log("new : R");
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RARITY], 1);
                if (argProductionFlag == (int)RareType.N)
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 1);
                }
                else
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 2);
                }
                break;

            case (int)RareType.R:
                Debug.Log("new : R");
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RARITY], 2);
                if (argProductionFlag == (int)RareType.R)
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 1);
                }
                else
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 2);
                }
                break;
            case (int)RareType.SR:
                Debug.Log("new : SR");
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RARITY], 3);
                if (argProductionFlag == (int)RareType.SR)
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 1);
                }
                else
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 2);
                }

                break;
            case (int)RareType.SSR:
                Debug.Log("new : SSR");
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RARITY], 4);
                if (argProductionFlag == (int)RareType.SSR)
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 1);
                }
                else
                {
                    m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.PROPOTION], 2);
                }
                break;
            default:
                break;
        }

        // NEW, SEWING and IMPROVED map to ResultStatus 1, 2 and 3. Any other value leaves the
        // previous setting.
        switch (argDressData.dgdGf)
        {
            case GlobalDefine.GachaProducitonFrag.NEW:
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RESULTSTATUS], 1);
                break;
            case GlobalDefine.GachaProducitonFrag.SEWING:
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RESULTSTATUS], 2);
                break;
            case GlobalDefine.GachaProducitonFrag.IMPROVED:
                m_animator.SetInteger(AnimationTypeStr[(int)AnimationType.RESULTSTATUS], 3);
                break;
        }

        if (!argClickFlag)
        {
            Debug.Log("Gacha Play ========================================");
            m_animator.Play(OneByOneAniTypeStr[(int)OneByOneAniType.PLAY]);
        }
        else
        {
            Debug.Log("Gacha Skip ========================================");
            m_animator.Play(OneByOneAniTypeStr[(int)OneByOneAniType.SKIP]);
        }

        //縫製・限界突破
        switch (argDressData.dgdGf)
        {
                //縫製
            case GlobalDefine.GachaProducitonFrag.SEWING:
                m_sewingPointTkTm.text = "+" + argDressData.ddDsr;
                break;
                //限界突破
            case GlobalDefine.GachaProducitonFrag.IMPROVED:
                m_improvedPointTkTm.text = "+" + argDressData.dgdGp + "pt";
                break;
        }

        //ドレス名
        m_dressNameTm.text = argDressData.ddDn;
        //キャラクター名
        m_dressCharaNameTm.text = IdolNameTextData.IdolName[argDressData.ddIi];

        //ドレス名と縫製ポイントテキストの現在の長さ
        string tempStr = m_sewingPointTkTm.text.ToString();
        // Only the sewing text is measured, at 0.252 units per character, halved. "+5" gives 2 ×
        // 0.252 / 2 = 0.252, so the name moves from x 0 to -0.252. An empty sewing text leaves it
        // at 0.
        float tempTextLengh = tempStr.Length * 0.252f / 2;

        float tempPos = m_dressNameObj.transform.localPosition.x - tempTextLengh;
        m_dressNameObj.transform.localPosition = new Vector3(tempPos, m_dressNameObj.transform.localPosition.y, m_dressNameObj.transform.localPosition.z);

        // Puts the sewing text 0.1 past half the name's rendered width, using Renderer.bounds,
        // from the name's new position.
        float tempPos2 = tempPos + m_dressNameObj.GetComponent<Renderer>().bounds.size.x / 2 + 0.1f;
        m_sewingPointObj.transform.localPosition = new Vector3(tempPos2, m_sewingPointObj.transform.localPosition.y, m_sewingPointObj.transform.localPosition.z);

    }

    //アニメーションが終了したかどうか
    public bool GetAnimatorEndFlag()
    {
        
        bool tempFlag = false;
        // Only layer 0 is checked. Reaching the end state clears the skip and sound flags, so the
        // next result starts fresh.
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("GachaOneByOne_End_AN"))
        {
            tempFlag = true;
            m_skipNonFlag = false;
            m_skipNonStartFlag = false;
            m_soundPlayFlag = false;
        }

        return tempFlag;

    }

    
    public void SetAnimatorEnd()
    {
        // Jumping to the end state lets the next GetAnimatorEndFlag poll return true once the
        // Animator has entered it.
        m_animator.PlayInFixedTime("GachaOneByOne_End_AN");
    }

    /// <summary>
    /// スキップできるかどうかのチェック
    /// </summary>
    private void GachaSkipNonCheck()
    {
        // The first frame in DressName_1 starts the skip delay and plays a voice line numbered 105
        // plus 1 for N or R, 2 for SR and 3 for SSR. SSR gives 108, and an unknown rarity stays at
        // 105.
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("DressName_1") && !m_skipNonStartFlag)
        {
            m_skipNonStartFlag = true;
            StartCoroutine(SetSkipFlag());
            int tempSerihuNum = 105;
            switch(this.m_DressData.ddRe)
            {
                
                case (int)RareType.N:
                case (int)RareType.R:
                    tempSerihuNum = tempSerihuNum + 1;
                    break;
                case (int)RareType.SR:
                    tempSerihuNum = tempSerihuNum + 2;
                    break;
                case (int)RareType.SSR:
                    tempSerihuNum = tempSerihuNum + 3;
                    break;
                default:
                    break;
            }
            SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager, m_DressData.ddIi, tempSerihuNum);
        }
        //サウンド再生
        if (!m_soundPlayFlag)
        {
            //ドレスが現れる音再生中
            if(m_animator.GetCurrentAnimatorStateInfo(0).IsName("DressGlaphic_1") || m_animator.GetCurrentAnimatorStateInfo(0).IsName("DressGlaphic_2"))
            {
                m_soundPlayFlag = true;
                //音再生
                m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(18), false, 100, 0);
            }
        }
    }

    private IEnumerator SetSkipFlag()
    {
        // Skipping becomes possible 0.6 seconds after DressName_1 is first reached, and
        // GetSkipNonFlag reports it.
        yield return new WaitForSeconds(0.6f);

        this.m_skipNonFlag = true;
    }

    public bool GetSkipNonFlag()
    {
        return m_skipNonFlag;
    }
}
