using UnityEngine;

/// <summary>
/// One prize slot of the gacha main animation. Init keeps the drawn dress, sets the mark of its
/// result (dgdGf: new, sewing or improved) on the hidden view and raises m_newMarkSettingFlag,
/// which the scene waits for before the animation; SetView shows the view.
/// </summary>
public class Gacha3dIcon : MonoBehaviour
{
	public bool m_newMarkSettingFlag;

	private int m_index;
	private DressGachaData m_dressData;
	private GameObject m_viewObj;

	public void Init(int argIndex, DressGachaData argDressData)
	{
		m_index = argIndex;
		m_dressData = argDressData;
		m_viewObj = transform.FindChild("View").gameObject;
		m_viewObj.SetActive(false);
		m_viewObj.transform.FindChild("S_New").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.NEW);
		m_viewObj.transform.FindChild("S_Sewing").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.SEWING);
		m_viewObj.transform.FindChild("S_Improved").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.IMPROVED);
		m_newMarkSettingFlag = true;
	}

	public void SetView()
	{
		Debug.Log("[Gacha3dIcon] " + m_index + " : " + m_dressData.ddDi + " flag " + m_dressData.dgdGf);
		m_viewObj.SetActive(true);
	}
}
