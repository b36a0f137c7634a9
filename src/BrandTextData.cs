/*
 * Holds a static table of brand names whose index zero is empty.
 */
using UnityEngine;

public class BrandTextData : MonoBehaviour {

	static public string[] BrandNameData = {
		string.Empty,
		"ロイヤルロード",
		"カラフルバンビ",
		"ダークムーン",
		"ブリリアントガール",
		"チアフルサウンド",
		"キューティーエンジェル",
		"ポップスマイル"
	};

	public enum TEXT_INDEX{
		NON,
		TOKIMEKI
	}
}
