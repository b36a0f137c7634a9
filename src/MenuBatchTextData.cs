using UnityEngine;
using System.Collections.Generic;

public class MenuBatchTextData
{
	/// <summary>
	/// MAX counts the menus and has no row in BatchText, so it must not be used as an index. The
	/// members follow the menu bar's slot order, because MenuUI casts a slot index to this enum.
	/// </summary>
	public enum MenuBatchIndex
	{
		Home,
		Idol,
		Story,
		Live,
		Battle,
		Gacha,
		Menu,
		MAX
	}
	/// <summary>
	/// Rows follow the MenuBatchIndex order. Live labels at positions 0 to 5 match flag bits 1, 2,
	/// 4, 8, 16 and 32.
	/// </summary>
	private static string[][] BatchText = new string[][]{
		new string[]{//Home
			"ミッション達成",
		},
		new string[]{//Idol
			"新メンバー加入！",
		},
		new string[]{//Story
			"未読{0:D}件",
		},
		new string[]{//Live
			"ライバル出現中",
			"SPライブ開催中",
			"フィーバータイム","新曲追加！",
			"イベント開催中 ",
			"レイドイベント",
		},
		new string[]{//Battle
			"イベント開催中",
		},
		new string[]{//Gacha
			"期間限定",
		},
		new string[]{//その他
			string.Empty,
		},
	};

	/// <summary>
	/// Returns the badge labels for one menu; the list is empty when no flag applies. For Story,
	/// flg is the unread count and not a bit mask, so a value of 3 gives "未読3件".
	/// </summary>
	public static List<string> GetBatchText(MenuBatchIndex menuBatchIndex,int flg)
	{
		int i = (int)menuBatchIndex;
		List<string> lst = new List<string>();
		switch(menuBatchIndex)
		{
		case MenuBatchIndex.Home:
			if(BitCheck(flg,1))lst.Add(BatchText[i][0]);
			break;
		case MenuBatchIndex.Story:
			if(flg>0)lst.Add(string.Format(BatchText[i][0],flg));
			break;
		case MenuBatchIndex.Idol:
			if(BitCheck(flg,1))lst.Add(BatchText[i][0]);
			break;
		case MenuBatchIndex.Live:
			if(BitCheck(flg,1))lst.Add(BatchText[i][0]);
			if(BitCheck(flg,2))lst.Add(BatchText[i][1]);
			if(BitCheck(flg,4))lst.Add(BatchText[i][2]);
			if(BitCheck(flg,8))lst.Add(BatchText[i][3]);
			if(BitCheck(flg,16))lst.Add(BatchText[i][4]);
			if(BitCheck(flg,32))lst.Add(BatchText[i][5]);
			break;
		case MenuBatchIndex.Battle:
			if(BitCheck(flg,1))lst.Add(BatchText[i][0]);
			break;
		case MenuBatchIndex.Gacha:
			if(BitCheck(flg,1))lst.Add(BatchText[i][0]);
			break;
		case MenuBatchIndex.Menu:

			break;
		default:
			break;
		}

		return lst;
	}

	/// <summary>
	/// True only when every bit of checkFlg is set in baseFlg. For example, 5 &amp; 4 == 4 gives
	/// true.
	/// </summary>
	private static bool BitCheck(int baseFlg,int checkFlg)
	{
		return (baseFlg & checkFlg) == checkFlg;
	}
}
