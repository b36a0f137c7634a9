/*
 * Downloads an image from a URL with WWW and shows it on the given object's SpriteRenderer as a
 * sprite covering the whole texture with a centred pivot.
 */
using UnityEngine;
using System.Collections;

public class LoadTextureManager : MonoBehaviour
{
    private string m_url;

    private GameObject m_obj;

    private int m_w;

    private int m_h;

    /// <summary>
    /// 読み込みます
    /// </summary>
    public void Load(string url, GameObject obj)
    {
        m_url = url;
        m_obj = obj;
        StartCoroutine("LoadCheck");
    }

    private IEnumerator LoadCheck()
    {
        // Copied before the first yield, so a later Load that replaces m_obj does not redirect
        // where this download is shown.
        GameObject obj = m_obj;
        WWW file = new WWW(m_url);
        yield return file;
        Sprite createdSprite = Sprite.Create(file.texture, new Rect(0, 0, file.texture.width, file.texture.height), new Vector2(0.5f, 0.5f));
        obj.transform.GetComponent<SpriteRenderer>().sprite = createdSprite;
    }
}
