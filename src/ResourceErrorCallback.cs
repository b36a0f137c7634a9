/// <summary>
/// リソースロード失敗時のコールバック(エラーメッセージを受け取る)
/// </summary>
public delegate void ResourceErrorCallback(string message);
