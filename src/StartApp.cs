/// <summary>
/// アプリの状態
/// </summary>
public class StartApp {
	// 前のシーンの履歴（GlobalManager.g_oldScene）に入る状態
	public enum StateState {
		BATTLE = (int)SceneDataList.SCENE_ID.Battle,
	}
}
