/*
 * Creates a skill-info dialog from a prefab and keeps it hidden until draw fills in the skill name
 * and detail, shows it and plays the opening animation. Clicking its close button plays a sound
 * effect, releases the global dialog open count and plays the closing animation. init must run
 * before draw, and Start must have found the sound manager before any click.
 */
using UnityEngine;

public class DressSkillDialog : MonoBehaviour {
	/// <summary>
	/// Indexed by DialogObjData values; max gives the array length.
	/// </summary>
	private GameObject[] m_dialogObj;
	private GameObject m_base;
	private BGMEffectManager m_soundManager = null;
	/// <summary>
	/// Lets one close count against each draw, so repeated clicks during the closing animation do
	/// not decrement the global count again.
	/// </summary>
	private bool m_isOpen = false;
	private enum DialogObjData{
		B_Close = 0,
		F_SkillName,
		F_SkillDetail,
        max
	}
	// Use this for initialization
	void Start () {
        // Looked up by object name; clickButton calls it without a null check.
        this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}
	
    public void init(GameObject parent)
    {
        m_base = (GameObject)Instantiate(Resources.Load("Prefabs/Common/DialogS_0009"));

        //参照の取得
        m_dialogObj = new GameObject[(int)DialogObjData.max];
        // If a child path is missing from the prefab, FindChild returns null and reading
        // gameObject throws.
        m_dialogObj[(int)DialogObjData.B_Close] = this.m_base.transform.FindChild("Contents/B_Close").gameObject;
        m_dialogObj[(int)DialogObjData.F_SkillName] = this.m_base.transform.FindChild("Contents/F_SkillName").gameObject;
        m_dialogObj[(int)DialogObjData.F_SkillDetail] = this.m_base.transform.FindChild("Contents/F_SkillDetail").gameObject;
        //クリックイベント登録
        ((tk2dUIItem)m_dialogObj[(int)DialogObjData.B_Close].transform.GetComponent<tk2dUIItem>()).OnClick += (() => clickButton("B_Close"));
        m_base.SetActive(false); //通常時は見えないようにしておく	
    }

    public void draw(string skillName, string skillDetail)
    {
        //ダイアログオープンカウント
        GlobalManager.Instance.g_dialogOpenCount++;
        m_isOpen = true;

        ((TextMesh)m_dialogObj[(int)DialogObjData.F_SkillName].transform.GetComponent<TextMesh>()).text = skillName;
        ((TextMesh)m_dialogObj[(int)DialogObjData.F_SkillDetail].transform.GetComponent<TextMesh>()).text = skillDetail;
        //見えるようにする
        m_base.SetActive(true);
        //アニメーション開始
        this.m_base.transform.GetComponent<Animator>().Play("DialogIn_AN");
    }

    private void clickButton(string name)
    {
        if (!m_isOpen)
        {
            return;
        }
        m_isOpen = false;
        if (name == "B_Close")
        {
            //SE再生
            this.m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SeId.ANNAI), false, 100, 0);
        }

        //ダイアログオープンカウント
        GlobalManager.Instance.g_dialogOpenCount--;
        //アニメーション開始
        this.m_base.transform.GetComponent<Animator>().Play("DialogOut_AN");
    }
}
