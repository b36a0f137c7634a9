/*
 * Component version of the asset sprite loader. It finds the AssetBundleManager in Awake, loads
 * one image from a bundle with a chosen pivot, and when LoadEnd runs it also puts the sprite on
 * this object's SpriteRenderer. Load and LoadNoCache set the pivot and reset the flag; callers can
 * poll LoadCheck and read GetSprite.
 */
using UnityEngine;

public class LoadAssetSpriteManager : MonoBehaviour
{
    /// <summary>
    /// LEFT is 3 and RIGHT is 4 here, the reverse of LoadAssetSprite's enum, so pass this class's
    /// own values.
    /// </summary>
    public enum SpritePivotType
    {
        CENTER,   // 中央
        UP,       // 上
        DOWN,     // 下
        LEFT,     // 左
        RIGHT,    // 右
    }

    // 画像の座標
    private int m_spritePivotType;

    // アセットバンドル用
    private AssetBundleManager m_assetBundleManager;
    // アセットデータ
    private AssetBundleData m_assetData;
    // スプライト
    private Sprite m_sprite;
    // 読み込みが終わったかどうか
    private bool m_loadCheck;

    // Awake
    void Awake()
    {
        //==============
        // アセットバンドルを読込んでます
        //==============
        if (m_assetBundleManager == null)
        {
            // ResourceManagerを捕まえます
            m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
        }
    }

    /// <summary>
    /// 読み込みます
    /// </summary>
    public void Load(string fileName, string prefabName, int spritePivotType = (int)SpritePivotType.CENTER)
    {
        // Cleared before the request so LoadCheck reads false until LoadEnd runs.
        m_loadCheck = false;
        Debug.Log("fileName = " + fileName + " prefabName = " + prefabName);
        // 画像の座標
        m_spritePivotType = spritePivotType;

        //==============
        // アセットバンドルを読込んでます
        //==============
        if (m_assetBundleManager == null)
        {
            // ResourceManagerを捕まえます
            m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
        }
        // asset name, file name, 画像:1, 音楽:2/callback
        m_assetData = m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + fileName, prefabName, 1, new Callback(LoadEnd));
    }

    /// <summary>
    /// キャッシュを保存せずに読み込みます
    /// </summary>
    public void LoadNoCache(string fileName, string prefabName, int spritePivotType = (int)SpritePivotType.CENTER)
    {
        m_loadCheck = false;
        // 画像の座標
        m_spritePivotType = spritePivotType;
        // Unlike Load, this has no fallback lookup, so it relies on Awake having already found the
        // manager.
        m_assetData = m_assetBundleManager.BeginLoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + fileName, prefabName, 1, new Callback(LoadEnd));
    }

    /// <summary>
    /// 読み込みが終わったかのフラグを返します
    /// </summary>
    /// <returns></returns>
    public bool LoadCheck()
    {
        return m_loadCheck;
    }

    /// <summary>
    /// スプライトを返します
    /// </summary>
    /// <returns></returns>
    public Sprite GetSprite()
    {
        return m_sprite;
    }

    /// <summary>
    /// 読み込み終了コールバックです
    /// </summary>
    private void LoadEnd()
    {
        Debug.Log("name = " + m_assetData._asset_name);
        Debug.Log("asset = " + m_assetData._asset);
        // 読み込みました
        m_loadCheck = true;

        //==============
        // スプライトに変換処理を書きます
        //==============
        Texture2D _tmpTexture2D = (Texture2D)(m_assetData._asset);

        // 画像の座標（指定がなければ中央）
        Vector2 _pivot = new Vector2(0.5f, 0.5f);
        // Any other value keeps the centre pivot; for example LEFT gives (0, 0.5), the middle of
        // the left edge.
        if (m_spritePivotType == (int)SpritePivotType.UP) { _pivot = new Vector2(0.5f, 1.0f); } // 上
        else if (m_spritePivotType == (int)SpritePivotType.DOWN) { _pivot = new Vector2(0.5f, 0.0f); } // 下
        else if (m_spritePivotType == (int)SpritePivotType.LEFT) { _pivot = new Vector2(0.0f, 0.5f); } // 左
        else if (m_spritePivotType == (int)SpritePivotType.RIGHT) { _pivot = new Vector2(1.0f, 0.5f); } // 右

        Debug.Log("_tmpTexture2D = " + _tmpTexture2D);

        // With a null texture, m_sprite keeps the sprite from any earlier load and the renderer is
        // left unchanged, but the asset is still removed. The object needs its own SpriteRenderer.
        if (_tmpTexture2D != null)
        {
            m_sprite = Sprite.Create(_tmpTexture2D, new Rect(0.0f, 0f, _tmpTexture2D.width, _tmpTexture2D.height), _pivot);
            GetComponent<SpriteRenderer>().sprite = m_sprite;
        }
        // アセット情報を削除する
        m_assetBundleManager.RemoveAsset(m_assetData._id);
    }
}
