/*
 * Shows an unlock notice for a song, a difficulty or guest mode. Start caches the dialog's child
 * objects and hooks the OK button. Draw then picks the banner and message for the unlock kind and
 * starts loading the album jacket. AlbumLoadEnd puts the loaded image on the jacket, and the OK
 * click closes the dialog and runs the stored callback. It shares GlobalManager's
 * g_dialogOpenCount with MessageDialog, raising it in Draw and lowering it once on OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicUnlockDialog : MonoBehaviour
{
    /// <summary>
    /// Its values 0, 1 and 2 match the int unlockType that Draw compares against.
    /// </summary>
    public enum UnlockType
    {
        MUSIC,
        DIFFICULTY,
        GUESTMODE,
    }
    /// <summary>
    /// The order must match the indexes Start assigns in m_dialogObj, and MAX (6) sizes that array.
    /// </summary>
    private enum DialogObj
    {
        F_DialogText,
        CDJacket,
        S_MusicOpen,
        S_DifficultyOpen,
        B_DialogOK,
        S_GuestModeOpen,
        MAX
    }
    private MusicUnlockDialog.onComplete m_callback;
    private GameObject[] m_dialogObj;
    
    AssetBundleManager m_assetBundleManager;
    /// <summary>
    /// Filled by BeginMultiLoad in Draw and read by AlbumLoadEnd, which takes the jacket texture
    /// from the first entry.
    /// </summary>
    List<AssetBundleData> m_assetBundleDataList;
    Sprite m_albumSprite;
    private BGMEffectManager m_soundManager;
    /// <summary>
    /// Set by Draw and cleared by the first OK click, so later clicks do nothing until the next
    /// Draw.
    /// </summary>
    private bool m_isOpen;

    // Use this for initialization
    void Start()
    {
        m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
        this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        int unlockType = (int)MusicUnlockDialog.DialogObj.MAX;
        this.m_dialogObj = new GameObject[unlockType];
        this.m_dialogObj[0] = base.transform.FindChild("W_Dialog/F_DialogText").gameObject;
        this.m_dialogObj[1] = base.transform.FindChild("W_Dialog/CDJacket").gameObject;
        this.m_dialogObj[2] = base.transform.FindChild("W_Dialog/S_MusicOpen").gameObject;
        this.m_dialogObj[3] = base.transform.FindChild("W_Dialog/S_DifficultyOpen").gameObject;
        this.m_dialogObj[4] = base.transform.FindChild("W_Dialog/B_DialogOK").gameObject;
        this.m_dialogObj[5] = base.transform.FindChild("W_Dialog/S_GuestModeOpen").gameObject;

        this.m_dialogObj[4].GetComponent<tk2dUIItem>().OnClick += delegate()
        {
            this.ButtonClick("ok");
        };
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Needs Start to have filled m_dialogObj and m_soundManager first.
    /// </summary>
    public void Draw(int unlockType, MusicNameData musicNameData, MusicUnlockDialog.onComplete callback)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        this.m_isOpen = true;
        base.transform.GetComponent<Animator>().Play("DialogIn_AN");
        // All three banners are hidden first so only the one for this unlockType shows. A value
        // other than 0, 1 or 2 leaves none shown and the text unchanged.
        this.m_dialogObj[2].SetActive(false);
        this.m_dialogObj[3].SetActive(false);
        this.m_dialogObj[5].SetActive(false);
        this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(8), false, 100, 0);

        string str = string.Empty;
        if (unlockType == 0)
        {
            this.m_dialogObj[2].SetActive(true);
            str = DialogTextData.TextData[90];
            // The song name fills the message's {0}; the difficulty and guest-mode cases fill it
            // from DifficultyTextData indexed by mndMd.
            this.m_dialogObj[0].GetComponent<TextMesh>().text = string.Format(str, musicNameData.mndMn);
        }
        else if (unlockType == 1)
        {
            this.m_dialogObj[3].SetActive(true);
            str = DialogTextData.TextData[89];
            this.m_dialogObj[0].GetComponent<TextMesh>().text = string.Format(str, CommonTextData.DifficultyTextData[musicNameData.mndMd]);
        }
        else if (unlockType == 2)
        {
            this.m_dialogObj[5].SetActive(true);
            str = DialogTextData.TextData[187];
            this.m_dialogObj[0].GetComponent<TextMesh>().text = string.Format(str, CommonTextData.DifficultyTextData[musicNameData.mndMd]);
        }
        // Cleared so the previous jacket is not shown while the new one loads.
        this.m_dialogObj[1].GetComponent<SpriteRenderer>().sprite = null;
        string[] loadMusicIdList = new string[] {SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(7, musicNameData.mndMi) };
        // The URL is assetUrl followed by the bundle file name GetAssetFileName gives for this
        // song's id; AlbumLoadEnd is called when the load finishes.
        m_assetBundleDataList = m_assetBundleManager.BeginMultiLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + 
                                                                    SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(7, musicNameData.mndMi),
                                                                    loadMusicIdList, 1, AlbumLoadEnd);
        this.m_callback = callback;
    }
    private void ButtonClick(string name)
    {
        if (name == "ok")
        {
            if (!this.m_isOpen)
            {
                return;
            }
            // The steps run as flag, sound, count, animation, then callback, so a callback that
            // calls Draw again starts from a closed, balanced state.
            this.m_isOpen = false;
            this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
            base.transform.GetComponent<Animator>().Play("DialogOut_AN");
            if (this.m_callback != null)
            {
                this.m_callback();
            }
        }
    }

    /// <summary>
    /// Builds a sprite that covers the whole texture with a centred pivot. For example, a 256 by
    /// 256 texture gives the rect (0, 0, 256, 256) and pivot (0.5, 0.5). The sprite put on the
    /// jacket is the second one created here.
    /// </summary>
    void AlbumLoadEnd()
    {
        Texture2D albumTexture = (Texture2D)m_assetBundleDataList[0]._asset;
        m_albumSprite = Sprite.Create(albumTexture, new Rect(0, 0, albumTexture.width, albumTexture.height), new Vector2(0.5f, 0.5f));

        if (albumTexture != null)
        {
            Sprite drawSprite = Sprite.Create(albumTexture, new Rect(0f, 0f, albumTexture.width, albumTexture.height), new Vector2(0.5f, 0.5f));
            m_dialogObj[1].GetComponent<SpriteRenderer>().sprite = drawSprite;
        }
    }

    public delegate void onComplete();
}
