/// <summary>
/// ステージアニメーションの再生カテゴリ(0は常に再生、1以降はStageAnimationPlayer.SetCategoryで選ぶ).
/// </summary>
public enum EStageAnimationCategory : byte
{
	ALL = 0,	// 全カテゴリで再生
}
