/// <summary>
/// GlobalManagerで使う値
/// </summary>
public class GlobalManagerData
{
	/// <summary>
	/// プロフィールから戻るシーン（g_oldSceneに積む番号、ProfileSceneの戻り先と同じ）
	/// </summary>
	public enum SceneList
	{
		LIVE_STORY = 15,
		BATTLE = 16,
		EVENT = 17,
		//上記以外（ホームに戻る）
		RANKING = 18,
	}
}
