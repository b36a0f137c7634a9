/*
 * Brand object group whose constructor tags it GROUP_TYPE_BRAND and which carries a brand number.
 */
using UnityEngine;

/// <summary>
/// チャームステージ上に表示されるブランド毎のオブジェクトグループ
/// 現在登場しているチャームキャラのブランドを表現するために使用
/// </summary>
public class CharmObjectGroupBrand : CharmObjectGroupBase {
	//いまだそこまで複雑になっていないのでねじ込む
	public int _brand;

	public CharmObjectGroupBrand() : base() {
		_group_type = GROUP_TYPE_BRAND;
	}

}
