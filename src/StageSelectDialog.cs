/*
 * Declares a MonoBehaviour dialog with a one-value enum, an array of GameObjects and a base
 * object; its constructor and init do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ選択ダイアログ
/// </summary>
public class StageSelectDialog : MonoBehaviour 
{
    public enum DialogType
    {
        aaa,
    }

    private GameObject[] m_dialogObj;
    private GameObject m_base;

    public StageSelectDialog()
    {
    }

    public void init(GameObject parent)
    {
    }
}
