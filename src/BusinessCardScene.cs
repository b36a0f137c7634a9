/*
 * Shows a business card: Start finds two TextMesh children under centerObj, fills one with the
 * idol name for g_idolID followed by the common manager label and the other with the user name,
 * then clears the scene-change wait flag, and a left mouse press in Update fades to the Story
 * scene.
 */
using UnityEngine;

public class BusinessCardScene : MonoBehaviour {

	#region 変数宣言
    private MakeTutorialEndResponse m_makeTutorialEndResponse;
    
    // Center Object
    public GameObject centerObj;

    private GameObject[] m_object;

    private enum ObjectType
    {
        F_CharacterManager,
        F_ManagerName,
		MAX
    }

	#endregion

	#region メッセージ関数
	// Use this for initialization
	void Start () {

        // マルチタップを無効にする
        GlobalManager.Instance.setTk2dUIManagerUserMultiTap(false);

        // Sized by MAX so each ObjectType value indexes one slot; new entries must be added before
        // MAX.
        m_object = new GameObject[(int)ObjectType.MAX];

        m_object[(int)ObjectType.F_CharacterManager] = centerObj.transform.FindChild("F_CharacterManager").gameObject;
        m_object[(int)ObjectType.F_ManagerName] = centerObj.transform.FindChild("F_ManagerName").gameObject;

        // Must run after both lookups above, because setData reads these array slots.
        setData();

        FadeInOut.SceneChangeWaitFlagSetting(false);
	}

    /// <summary>
    /// Update() 処理
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            FadeInOut.SceneChangeWaitFlagSetting(true);
            FadeInOut.LoadSceneFade("Story", 0.5f, Color.white);
        }
    }
    #endregion

	#region private 関数

    /// <summary>
    /// 名刺情報を取得してセットする。
    /// </summary>
    private void setData()
    {
        int idolID = GlobalManager.Instance.g_idolID;
        // g_idolID indexes IdolName directly, so an ID outside that array throws here.
        m_object[(int)ObjectType.F_CharacterManager].GetComponent<TextMesh>().text = IdolNameTextData.IdolName[idolID] + " " + CommonTextData.TextData[(int)CommonTextData.TextIndex.Manager];
        m_object[(int)ObjectType.F_ManagerName].GetComponent<TextMesh>().text = GlobalManager.Instance.UserName;
    }
	#endregion
}
