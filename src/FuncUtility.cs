/// <summary>
/// Shared helper numbers; SE_LIST holds the SE ids passed to GlobalManager.GetSeFilename.
/// </summary>
public class FuncUtility
{
	public enum SE_LIST
	{
		DECITION = 2,	// 決定
	}
}
