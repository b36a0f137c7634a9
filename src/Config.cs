using UnityEngine;

/// <summary>
/// 設定値の定義.
/// </summary>
public class Config
{
	// 画質(SortTextData.LIVE_QUALITY_INDEX と同じ並び)
	public enum GRAPHIC_QUALITY
	{
		HIGH,		// ハイクオリティ
		MIDDLE,		// ミドルクオリティ
		LOW,		// ロークオリティ
	}
}
