using UnityEngine;

/// <summary>
/// One prize slot of the gacha main animation. Init keeps the drawn dress; SetView shows the slot
/// with the mark of its result (dgdGf: new, sewing or improved) and raises m_newMarkSettingFlag,
/// which the scene waits for before the reveal.
/// </summary>
public class Gacha3dIcon : MonoBehaviour
{
	public bool m_newMarkSettingFlag;

	private int m_index;
	private DressGachaData m_dressData;

	public void Init(int argIndex, DressGachaData argDressData)
	{
		m_index = argIndex;
		m_dressData = argDressData;
		m_newMarkSettingFlag = false;
	}

	public void SetView()
	{
		gameObject.SetActive(true);
		transform.FindChild("S_New").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.NEW);
		transform.FindChild("S_Sewing").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.SEWING);
		transform.FindChild("S_Improved").gameObject.SetActive(m_dressData.dgdGf == GlobalDefine.GachaProducitonFrag.IMPROVED);
		Debug.Log("[Gacha3dIcon] " + m_index + " : " + m_dressData.ddDi + " flag " + m_dressData.dgdGf);
		m_newMarkSettingFlag = true;
	}
}
