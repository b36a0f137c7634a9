/*
 * Holds up to three quality variants of a stage object group and a type tag that subclasses set in
 * their constructors. GetObjectByQuality picks the variant for a quality constant, and Remove
 * drops all three references.
 */
using UnityEngine;

/// <summary>
/// チャームステージ上に表示されるオブジェクトグループのベース
/// </summary>
public class CharmObjectGroupBase : MonoBehaviour {
	public const int GROUP_TYPE_NONE = 0;
	public const int GROUP_TYPE_BRAND = 1;
	public const int GROUP_TYPE_ATTRIBUTE = 2;

	//アニメーション用変数 設定は属性やブランドごと
	public const int QUALITY_LOW_N = 10;
	public const int QUALITY_LOW = 20;
	public const int QUALITY_MID = 30;
	public const int QUALITY_HIGH = 40;

	protected int _group_type;
	public StageAnimationManager _low_quality;
	public StageAnimationManager _mid_quality;
	public StageAnimationManager _high_quality;

	public int GetGroupType() {
		return _group_type;
	}

	/// <summary>
	/// クオリティーに該当する物のみをメッシュをレンダリング状態にして返す
	/// </summary>
	public StageAnimationManager GetObjectByQuality(int quality) {
		// QUALITY_LOW_N and QUALITY_LOW share the low variant; any other value, such as 0 or 25,
		// yields null, as does an unassigned slot.
		switch (quality) {
			case QUALITY_LOW_N:
			case QUALITY_LOW:
				return _low_quality;
			case QUALITY_MID:
				return _mid_quality;
			case QUALITY_HIGH:
				return _high_quality;
		}

		return null;
	}


	/// <summary>
	/// 削除用
	/// </summary>
	public void Remove() {
		_low_quality = null;
		_mid_quality = null;
		_high_quality = null;
	}

}
