/// <summary>
/// 引数なしの完了通知コールバック
/// </summary>
public delegate void Callback();
