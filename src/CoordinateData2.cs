/*
 * Holds one idol's name, bond level and experience, appeal and charm maxima, and four dress icon
 * slots, which start out null.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class CoordinateData2 {
	public string idolName;
	public int idolBond;			// アイドル絆レベル
	public int idolBondExp;			// アイドル絆経験値
	public int idolBondExpMax;		// アイドル絆最大経験値
	public int appealMax;
	public int charmMax;
	public DressIconData[] iconData = new DressIconData[4];
}
