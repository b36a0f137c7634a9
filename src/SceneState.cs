/// <summary>
/// 前のシーンの履歴（GlobalManager.g_oldScene）に入るシーン
/// </summary>
public enum SceneState {
	/// <summary>
	/// Values come from SceneDataList.SCENE_ID, so both enums convert to the same numbers.
	/// </summary>
	SCENE_TITLE = (int)SceneDataList.SCENE_ID.Title,
	SCENE_MENU = (int)SceneDataList.SCENE_ID.Menu,
}
