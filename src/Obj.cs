/// <summary>
/// オブジェクトの区分
/// </summary>
public class Obj {
	public class SHOP_ITEM {
		// アイテムのカテゴリー（ItemData.idIt と同じ、3:ドレス）
		public enum CATEGORY {
			POINT = 1,			// ポイント（ジェム、コインなど）
			CONSUMPTION,		// 消費品
			DRESS,				// ドレス
			MUSIC,				// 楽曲
			ROOM,				// ルーム
			TITLE,				// 称号
		}
	}
}
