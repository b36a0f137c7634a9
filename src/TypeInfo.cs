/// <summary>
/// Groups nested enums that name categories for lives, stories, items, dress, skills, gacha,
/// requests, shop and idols; the class has no other members.
/// </summary>
public class TypeInfo
{
	public enum LIVE_CATEGORY_DATA
	{
		NON,
		MAIN,
		SIDE,
		OUTBREAK_LIVE,
		EVENT
	}

	public enum LIVE_APPEARANCE_DATA
	{
		NON,
		STAGE_CLEAR,
		IDOL_RANK,
		DRESS_GET,
		PLAYER_RANK,
		OUTBREAK_LIVE,
		PERIOD_LIMITATION
	}

	public enum STORY_DATA
	{
		NON,
		MAIN,
		IDOL,
		UNIT,
		EVENT
	}

	/// <summary>
	/// Values step by 10, so an int cast to this enum matches a member only at 0, 10, 20, 30 or 40;
	/// any other value gives an unnamed enum value.
	/// </summary>
	public enum REARITI_DATA
	{
		NON = 0,
		N = 10,
		R = 20,
		SR = 30,
		OSR = 40
	}

	public enum POINT_ITEM_TYPE_DATA
	{
		NON,
		SAKURA_JEM,
		COIN,
		FRIEND_POINT,
		DRESS_POINT,
		SAKURA_JEM_YUUSHOU
	}

	public enum ITEM_TYPE_DATA
	{
		NON,
		POINT_ITEM,
		CONSUMPTION_ITEM,
		DRESS_ITEM,
		MUSIC_ITEM,
		ROOM_ITEM,
		TITLE_ITEM
	}

	public enum CONSUMPTION_ITEM_DATA
	{
		NON,
		HEAL_ITEM,
		LIVE_ITEM,
		RHYTHM_ITEM,
		PRESENT_ITEM,
		APPRAISAL_ITEM,
		GATYA_TICKET
	}

	/// <summary>
	/// There is no NON member here: CLICK_LEFT is 0, so a default value of this type is CLICK_LEFT.
	/// </summary>
	public enum NOTES_TYEP_DATA
	{
		CLICK_LEFT,
		CLICK_RIGHT,
		HOLD,
		SLIDE_LEFT,
		SLIDE_RIGHT,
		SLIDE_UP,
		SLIDE_DOWN
	}

	public enum DIFFICULTY_DATA
	{
		NON,
		EASY,
		NORMAL,
		HARD,
		INCIDENT
	}

	/// <summary>
	/// MAX is 6, the count of entries including NON, so it can serve as an array size or loop
	/// bound.
	/// </summary>
	public enum ROOM_TYPE
	{
		NON,
		WallAndFloor,
		InteriorA,
		InteriorB,
		InteriorC,
		InteriorD,
		MAX
	}

	/// <summary>
	/// Only NON (0) is defined, so any other value is unnamed.
	/// </summary>
	public enum SUB_ITEM_DATA
	{
		NON
	}

	public enum VALUABLES_ITEM_DATA
	{
		NON,
		LIVE_CAR,
		FURNITURE,
		MUSIC
	}

	public enum DRESS_POS_DATA
	{
		NON,
		HEAD,
		TOPS,
		BOTTOMS,
		SHOES
	}

	public enum DRESS_TREND_DATA
	{
		NORMAL,
		TREND
	}

	public enum DRESS_GROWTH_DATA
	{
		NON,
		EASY,
		NORMAL,
		HARD
	}

	public enum DRESS_SETTING_DATA
	{
		NON,
		HAVE,
		SET,
		NEW
	}

	public enum CHARM_PRODUCTION_DATA
	{
		NON,
		LINE,
		CENTER,
		SHUTTER,
		GAUGE,
		ALL
	}

	public enum CHARM_SKILL_EFFECT_TYPE
	{
		NON,
		NOTES_SCORE,
		COMBO_BONUS,
		DRESS_SKILL_UP
	}

	public enum SALE_RESTRICTION_DATA
	{
		NON,
		RESTRICTION,
		ONE_DAY,
		PERIOD
	}

	public enum REQUEST_CATEGORY_DATA
	{
		NON,
		NORMAL,
		DAYRY,
		EVENT,
		T_COOPERATION
	}

	public enum REQUEST_GET_DATA
	{
		NON,
		MAIN_STORY,
		IDOLE_RANK_STORY,
		IDOL_BOND_STORY,
		UNIT_STORY,
		EVENT_STORY,
		LOGIN_DAY,
		MUSIC_CLEAR,
		MUSIC_SCORE,
		MUSIC_COMBO,
		MUSIC_PLAY,
		MUCIK_FULL_COMBO,
		IDOL_USE,
		IDOL_RANKUP_NUM,
		POLITICAL_NUM,
		LIVE_STAGE_CLEAR,
		LIVE_PLAY_NUM,
		BATTLE_VICTORY,
		DRESS_IMPROVEMENT_TIME
	}

	public enum EMBLEM_DATA
	{
		NON,
		PLAYER_RANK,
		REQUEST_CLEAR,
		IDOL_RANK,
		IDOL_BOND_LV,
		EVENT_RANK
	}

	public enum MODEL_FINITE_DATA
	{
		NON,
		IDOL_COUNCILOR,
		IDOL_CHARACTER
	}

	public enum IDOL_ICON_UNITSET
	{
		NON,
		PARTNER,
		MAIN_UNIT,
		NEW
	}

	public enum SKILL_EFFECT_DATA
	{
		NON,
		SCORE_UP_IDOL,
		SCORE_UP_UNIT
	}

	/// <summary>
	/// Numbering starts at 1, so 0 is not a named skill and MAX equals 9.
	/// </summary>
	public enum SKILL_TYPE
	{
		SCORE_UP = 1,
		COMBO_BONUS,
		PERFECT_SUPPORT,
		COMBO_CONTINUE,
		MONEY_UP,
		DROP_UP,
		BONDEXP_UP,
		SUPPORTER_UP,
		MAX
	}

	public enum GATYA_CATEGORY_DATA
	{
		NON,
		N,
		R,
		OUTBREAK_GATYA,
		PERIOD_LIMITATION_R
	}

	public enum GATYA_LIMITATION_DATA
	{
		NON,
		OR,
		ONCE,
		ONE_DAY
	}

	public enum MUSIC_GET_DATA
	{
		NON,
		PLAYER_RANK,
		POLITICS_MONEY
	}

	public enum IDOL_RANK_TYPE_DATA
	{
		NON,
		F,
		E,
		D,
		C,
		B,
		A,
		S
	}

	/// <summary>
	/// STAR_1 is 0, so a star count n maps to member n - 1, and MAX is 4.
	/// </summary>
	public enum SKILL_STAR_NUM
	{
		STAR_1,
		STAR_2,
		STAR_3,
		STAR_4,
		MAX
	}

	public enum IDOL_CHARACTER_DATA
	{
		NON,
		PRETTY,
		FINE,
		ADULT
	}

	public enum SHOP_CATEGORY_DATA
	{
		NON,
		SAKURA_JEM,
		POLITICS_MONEY,
		ITEM_POINT
	}

	/// <summary>
	/// MAX is 6 and counts NON as well as the five attributes.
	/// </summary>
	public enum ATT_DATA
	{
		NON,
		CUTE,
		POP,
		COOL,
		PURE,
		SEXY,
		MAX
	}

	public enum CHARACTERISTIC_BONUS_DATA
	{
		NON
	}

	/// <summary>
	/// NON is 0 and the seven brands take 1 to 7; there is no MAX member to bound them.
	/// </summary>
	public enum BRAND_DATA
	{
		NON,
		PURE_MARINE,
		ELEGANT_QUEEN,
		COLORFUL_BANBI,
		SEXY_SOUND,
		POP_SMILE,
		DARK_MOON,
		CUTEY_ANGEL
	}
}
