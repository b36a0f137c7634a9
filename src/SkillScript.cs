/*
 * Holds the active skill effect percentages in two arrays indexed by SKILL_EFFECT, one for idol
 * skills and one for charm skills.
 */
using UnityEngine;

/// <summary>
/// ゲーム中に発動しているスキルの効果（％）
/// </summary>
public class SkillScript : MonoBehaviour {

	public enum SKILL_EFFECT {
		YESNO = 0,		// YES/NO加点の上昇
		CHARM,			// 魅力点の上昇
		MAX
	};

	// アイドルスキルの効果（SKILL_EFFECT 順、％）
	public int[] m_skillEffect = new int[(int)SKILL_EFFECT.MAX];
	// チャームスキルの効果（SKILL_EFFECT 順、％）
	public int[] m_charmSkillEffect = new int[(int)SKILL_EFFECT.MAX];

	public int GetSkillEffect(int effect)
	{
		// Takes the enum as an int: (int)SKILL_EFFECT.CHARM is 1.
		return m_skillEffect[effect];
	}

	public int GetCharmSkillEffect(int effect)
	{
		return m_charmSkillEffect[effect];
	}
}
