/*
 * Loads a 2D character prefab from an asset bundle and places it under this object. It then
 * controls the character's face and body animations, color, alpha, facing and feeling layer. Init
 * removes any existing character and starts a download, and the callback builds the character only
 * if that request is still the latest one. CharacterDownloadEvent caches the Face, Body and
 * Feeling parts and their animators, then raises m_settingFlag. The color, alpha and feeling
 * methods use those cached parts, so they need the character to have been built.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 2Dキャラクター管理用クラス
/// </summary>
public class Char2DManager : MonoBehaviour
{
    /// <summary>
    /// Init の引数に渡す番号(BATTLE_TYPE は特殊衣装、CharaPosNumber は衣装、CharaListNumber は特殊衣装の欄)
    /// </summary>
    public enum BATTLE_TYPE { WIN = 1 }
    public enum CharaPosNumber { CENTER }
    public enum CharaListNumber { SAKURA }

    /// <summary>
    /// キャラクター番号
    /// </summary>
    private int m_characterNumber = 0;



    /// <summary>
    /// キャラクターオブジェクト
    /// </summary>
    private GameObject m_charObject = null;

    /// <summary>
    /// 顔パーツオブジェクト
    /// </summary>
    public GameObject m_faceParts = null;

    /// <summary>
    /// 本体パーツオブジェクト
    /// </summary>
    public GameObject m_bodyParts = null;

    /// <summary>
    /// 表情オブジェクト
    /// </summary>
    public GameObject m_feelingParts = null;

    /// <summary>
    /// 顔キャラクターアニメーター
    /// </summary>
    public Animator m_charAnimator = null;

    /// <summary>
    /// 体キャラクターアニメーター
    /// </summary>
    public Animator m_charBodyAnimator = null;




    /// <summary>
    /// AssetBundleを管理するクラスの基底クラス
    /// </summary>
    private AssetBundleManager m_assetBundleManager = null;

    /// <summary>
    /// ダウンロードしたAssetBundleのデータ
    /// </summary>
    private AssetBundleData m_assetBundleData = null;


    /// <summary>
    /// 色設定
    /// </summary>
    private Color m_color;

    /// <summary>
    /// 色変えるの合図
    /// </summary>
    private bool m_changeColorFlag = false;

    /// <summary>
    /// セッティング完了フラグ
    /// </summary>
    public bool m_settingFlag = false;



    /** @brief モーション */
    string [] m_motionStrData = 
    {
        "Non",          //!< なにもなし
        "Normal",       //!< 通常
        "Smile",        //!< 笑顔
        "Anger",        //!< 怒り
        "Sad",          //!< 悲しみ
        "Shy",          //!< 照れ
    };
    /** @brief 体モーション */
    string [] m_motionBodyStrData = 
    {
        "Non",          //!< なにもなし
        "Body1",
        "Body2",
    };


    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        m_color = new Color(1.0f,1.0f,1.0f,1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="argCharNumber">デバッグ用のキャラクター番号</param>
    /// <param name="argDressType">着せ替え服衣装</param>
    /// <param name="argSpecialType">特殊衣装</param>
    public void Init(int argCharNumber, int argDressType,int argSpecialType = 0 )
    {
        // Removing first means a repeated Init discards the character already shown before the new
        // one is requested.
        Remove();
        if(m_assetBundleManager == null)
        {
            // The manager is looked up on a scene object named "ResourceManager" only on the first
            // Init and is reused after that.
            m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
        }
        m_characterNumber = argCharNumber;
        DownloadAssetData(argCharNumber,argDressType,argSpecialType);
    }

    /// <summary>
    /// キャラクターのアセットデータをダウンロード
    /// </summary>
    /// <param name="argCharNumber">作成するキャラクターの番号</param>
    /// <param name="argDressType">着せ替え服衣装</param>
    /// <param name="argSpecialType">特殊衣装</param>
    /// <param name="argVar">パーツバージョン</param>
    void DownloadAssetData(int argCharNumber, int argDressType,int argSpecialType = 0, int argVar=1)
    {
        AssetBundleData tData = null;
        // The bundle file name and prefab name both come from GlobalManager for the CHARACTER_2D_L
        // kind, keyed by the character, dress and special numbers. The file name is appended to
        // assetUrl, and argVar is passed along as the part version.
        tData = m_assetBundleManager.BeginLoad(
            SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl +
            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(System.Convert.ToInt32(GlobalManager.ASSET_FILE_NAME.CHARACTER_2D_L), new int[] { argCharNumber,argDressType,argSpecialType }),
            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(System.Convert.ToInt32(GlobalManager.ASSET_FILE_NAME.CHARACTER_2D_L), new int[] { argCharNumber,argDressType,argSpecialType }),
            argVar,new Callback(()=>
            {
                // m_assetBundleData holds the data of the most recent request, so a callback whose
                // tData differs belongs to an earlier Init.
                if(tData != m_assetBundleData)
                {
                    // A newer download has replaced this one; only its bundle entry is released.
                    m_assetBundleManager.RemoveAsset(tData._id);
                    return;
                }
                CharacterDownloadEvent(argCharNumber);
            })
        );
        // Stored after BeginLoad returns so that a later Init makes earlier callbacks stale; the
        // callback reads tData through the closure.
        m_assetBundleData = tData;
    }

    /// <summary>
    /// キャラ画像ダウンロード完了時の処理
    /// </summary>
    /// <param name="argCharacterNumber">キャラクター番号</param>
    void CharacterDownloadEvent(int argCharacterNumber)
    {
        Debug.Log("asset = " + m_assetBundleData._asset);
        Debug.Log("name = " + m_assetBundleData._asset_name);
        // The prefab must contain Character/Face, Character/Body and Character/Feeling children,
        // because each one is looked up by that path below.
        m_charObject = Instantiate((GameObject)m_assetBundleData._asset);
        m_charObject.transform.position = transform.position;
        m_charObject.name = "Character";
        m_charAnimator = m_charObject.transform.FindChild("Character/Face").gameObject.GetComponent<Animator>();
        m_charBodyAnimator = m_charObject.transform.FindChild("Character/Body").gameObject.GetComponent<Animator>();
        // After parenting, the local scale is reset to 1, so this object's scale, including a
        // negative x from ChangeFlip, applies to the character unchanged.
        m_charObject.transform.SetParent(transform);
        m_charObject.transform.localScale = new Vector3(1, 1, 1);
        m_bodyParts = m_charObject.transform.FindChild("Character/Body").gameObject;
        m_faceParts = m_charObject.transform.FindChild("Character/Face").gameObject;
        m_feelingParts = m_charObject.transform.FindChild("Character/Feeling").gameObject;

        // The bundle entry is released once the prefab has been instantiated; the built object
        // stays in the scene.
        m_assetBundleManager.RemoveAsset(m_assetBundleData._id);
        // Set last, only after all part references are cached; Remove clears it again.
        m_settingFlag = true;
    }



    /// <summary>
    /// モーション変更
    /// </summary>
    /// <param name="argMotionNumber"></param>
    public void ChangeMotion(int argMotionNumber)
    {
        if(m_charAnimator != null)
        {
            // Index 0 ("Non") and out-of-range numbers are ignored; for example, 2 plays the
            // "Smile" state and 6 does nothing.
            if(argMotionNumber>0 && argMotionNumber < m_motionStrData.Length)
            {
                m_charAnimator.Play(m_motionStrData[argMotionNumber]);
            }
        }
    }
    /// <summary>
    /// からだモーション変更
    /// </summary>
    /// <param name="argBodyMotionNumber"></param>
    public void ChangeBodyMotion(int argBodyMotionNumber)
    {
        if(m_charBodyAnimator != null)
        {
            // Only 1 and 2 are valid, playing "Body1" and "Body2"; 0 and 3 are ignored.
            if(argBodyMotionNumber>0 && argBodyMotionNumber < m_motionBodyStrData.Length)
            {
                m_charBodyAnimator.Play(m_motionBodyStrData[argBodyMotionNumber]);
            }
        }
    }

    public void ChangeFlip()
    {
        // Negates this object's x scale, so two calls restore the original facing: 1 becomes -1
        // and then 1 again. y and z are reset to 1.
        transform.localScale = new Vector3( transform.transform.localScale.x * -1, 1, 1);
    }

    /// <summary>
    /// 表情パーツ状態変更
    /// </summary>
    /// <param name="argFlag"></param>
    public void FeelingActive(bool argFlag)
    {
        m_feelingParts.SetActive(argFlag);
    }

    /// <summary>
    /// オブジェクトのアクティブ状態を変更
    /// </summary>
    /// <param name="argFlag"></param>
    public void ObjectSetActive(bool argFlag)
    {
        gameObject.SetActive(argFlag);
    }


    /// <summary>
    /// 色変え
    /// </summary>
    /// <param name="argColor"></param>
    public void SetColor(Color argColor)
    {
        // Assigns the whole color including alpha, so it replaces any alpha set earlier by
        // SetAlpha.
        m_faceParts.GetComponent<SpriteRenderer>().color = argColor;
        m_bodyParts.GetComponent<SpriteRenderer>().color = argColor;
        m_feelingParts.GetComponent<SpriteRenderer>().color = argColor;
    }


    /// <summary>
    /// アルファ値セット
    /// </summary>
    public void SetAlpha(float argAlpha)
    {
        // Each part keeps its own RGB and only alpha is replaced; for example, (1, 0.5, 0.5, 1)
        // with argAlpha 0.3 becomes (1, 0.5, 0.5, 0.3).
        Color tCol = m_faceParts.GetComponent<SpriteRenderer>().color;
        Color tBCol = m_bodyParts.GetComponent<SpriteRenderer>().color;
        Color tFCol = m_feelingParts.GetComponent<SpriteRenderer>().color;
        m_faceParts.GetComponent<SpriteRenderer>().color = new Color( tCol.r,tCol.g,tCol.b,argAlpha);
        m_bodyParts.GetComponent<SpriteRenderer>().color = new Color( tBCol.r,tBCol.g,tBCol.b,argAlpha);
        m_feelingParts.GetComponent<SpriteRenderer>().color = new Color( tFCol.r,tFCol.g,tFCol.b,argAlpha);
    }

    /// <summary>
    /// キャラクターの削除
    /// </summary>
    public void Remove()
    {
        // When no character has been built, nothing is reset, and m_assetBundleData is left as it
        // is.
        if(m_charObject != null )
        {
            m_settingFlag = false;
            m_characterNumber = 0;
            m_charAnimator = null;
            m_charBodyAnimator = null;
            Destroy(m_charObject);
            m_charObject = null;
        }
        
    }
}
