/// <summary>
/// SE numbers of the idol screens, passed straight to GlobalManager.GetSeFilename(int).
/// </summary>
public class IdolEvent
{
	public static class SeFile
	{
		public const int LIST = 8;		// 枠タッチ
		public const int KETTEI = 2;	// 決定
	}
}
