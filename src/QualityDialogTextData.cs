/*
 * Holds static titles, labels and descriptions for the quality settings dialog. Its enums name the
 * option positions for cut-in quality, live quality, tap sound and timing.
 */
using UnityEngine;

public class QualityDialogTextData : MonoBehaviour
{
	//	インデックス
	public enum CUT_IN_INDEX {
		HIGH,
		LOW,
	}

	public enum LIVE_QUALITY_INDEX {
		HIGH,
		MIDDLE,
		LOW,
	}

	public enum SE_INDEX {
		ON,
		OFF,
	}

	public enum TIMING_INDEX {
		LEFT,
		RIGHT,
		ZERO,
		SETTING,
	}

	public static string[] QualityDialogTitleText = new string[] {
		"クオリティ設定",
		"ドレススキルカットイン",
		"ノーツのタップ音",
		"ノーツタップ練習",
		"ノーツタイミング調節",
	};

	public static string[] QualityDialogSubTitleText = new string[] {
		"チュートリアルのリズムゲームを再度プレイできます",
		"リズムノーツの判定タイミングを調節できます",
	};


	//ライブ画質の説明用の文章
	public static string[] LiveQualitySubItemText = new string[] {
		"【ハイクオリティ】",
		"【ミドルクオリティ】",
		"【ロークオリティ】",
	};

	/// <summary>
	/// Each description pairs with the LiveQualitySubItemText label at the same position, in the
	/// HIGH, MIDDLE, LOW order of LIVE_QUALITY_INDEX.
	/// </summary>
	public static string[] LiveQualitySubItemDetailText = new string[] {
		"全てのライブ演出を表示します",
		"一部の演出をカットし、ライブ演出を表示します",
		"全ての演出をカットし、背景を２Dで表示します",
	};

	//	カットイン画質の説明用の文章
	public static string[] CutInSubItemText = new string[] {
		"【ハイクオリティ】",
		"【ロークオリティ】",
	};

	/// <summary>
	/// These pair with CutInSubItemText by position, in CUT_IN_INDEX order HIGH then LOW.
	/// </summary>
	public static string[] CutInSubItemDetailText = new string[] {
		"ドレススキルカットインをバストアップで表示します",
		"ドレススキルカットインをバナーで表示します",
	};


}
