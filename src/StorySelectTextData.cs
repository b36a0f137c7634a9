/*
 * Holds story-select titles, subtitles and labels in StorySelectTextIndex order; the
 * REWARD_CONTENT entry's {1:D} needs an integer argument, while {0:G} takes the item name.
 */
using UnityEngine;

public class StorySelectTextData : MonoBehaviour {

	public enum StorySelectTextIndex
	{
		MAIN_STORY_TITLE = 0,
		IDOL_STORY_TITLE,
		UNIT_STORY_TITLE,
		EVENT_STORY_TITLE,
		MAIN_STORY_SUB,
		IDOL_STORY_SUB,
		UNIT_STORY_SUB,
		EVENT_STORY_SUB,
		CHART_ROUND,
		REWARD_CONTENT,
	}

	public static string[] TextData = new string[]{
		"メインストーリー",
		"アイドルストーリー",
		"ユニットストーリー",
		"イベントストーリー",
		"メインのストーリーを閲覧することができます",
		"アイドルのストーリーを閲覧することができます",
		"ユニットのストーリーを閲覧することができます",
		"イベントのストーリーを閲覧することができます",
		"話",
		"【達成報酬】{0:G}×{1:D}",
	};
}
