/// <summary>
/// チャームステージ上に表示される属性別のオブジェクト群
/// また、現在登場している、属性チャームがなんの属性かを表現するために使用する
/// </summary>
public class CharmObjectGroupAttribute : CharmObjectGroupBase {
	//いまだそこまで複雑になっていないのでねじ込む
	public int _attribute;

	public CharmObjectGroupAttribute() : base() {
		// Tags the group so GetGroupType callers can tell it from a brand group.
		_group_type = GROUP_TYPE_ATTRIBUTE;
	}
}
