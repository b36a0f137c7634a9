/*
* @file		IdolDataScripts.cs
* @brief	アイドル共通クラス
*/

using UnityEngine;

/// <summary>
/// Plain data holder for one dress icon. The empty constructor leaves every field at its C# default
/// (0, null, false), so callers run Init before reading it.
/// </summary>
public class DressIconData {
	public int idolId;
	public string idolName;
	
	public int dressId;
	public string dressName;
	public string dressComment;
	
	public int dressType;
	public int rarity;
	public int attType;
	public int dressLv;
	public int reinforcement;
	public int apNum;
	public int chNum;
	public int fashion;
	public int skillType;
	public int skillNum;
	public int blandType;
	
	public bool newFlg;
	public bool setFlg;
	public bool trendFlg;
	
	public DressIconData(){
	}

	/// <summary>
	/// Only the idol id, dress id and dress type come from the arguments. Every other field is
	/// overwritten with fixed values, so calling Init again on a reused object discards earlier
	/// data, including flags set to true.
	/// </summary>
	public void Init(int _idolId, int _dressId, int _dressType){
		idolId = _idolId;
		dressId = _dressId;
		dressType = _dressType;
		// The names and the comment are constant literals, not looked up from the idol or dress
		// id.
		idolName = "アイドル名";
		dressName = "ドレス名";
		dressComment = "ドレス説明";
		rarity = 1;
		attType = 1;
		dressLv = 1;
		reinforcement = 1;
		// Both counts start at 100, while the other numeric fields start at 1.
		apNum = 100;
		chNum = 100;
		fashion = 1;
		skillType = 1;
		blandType = 1;
		skillNum =1;
		
		newFlg = false;
		setFlg = false;
		trendFlg = false;
	}
}

/// <summary>
/// There is no constructor or initializer, so idolStatus, idolSkill, idolProf, fashion and
/// charProfile stay null until outside code assigns them.
/// </summary>
public class IdolDetailData2 {
	public string idolName;
	public int idolId;
	public int idolBond;
	public int idolBondExp;
	public int idolBondExpMax;
	public int idolSetType;
	
	public class IdolStatus{
		public int idolRank;
		public int idolRankExp;
		public int idolRankExpMax;
		public int supporterNum;
		public int supporterMax;
		public int bondBonus;
		/// <summary>
		/// These arrays are not allocated here, so their length is whatever the assigning code
		/// supplies.
		/// </summary>
		public int[] appealNum;
		public int[] appealBonus;
		public int appealMax;
		public int appealBonusMax;
		public int charmBonus;
	};
	public IdolDetailData2.IdolStatus idolStatus;
	
	public class IdolSkill{
		public int idolSkillLv;
		public string idolSkillName;
		public string idolSkillContents;
		public string charmSkillName;
		public string charmSkillContesnts;
		public int[] dressSkillType;
		public string[] dressSkillName;
		public string[] dressSkillContents;
		public int[] dressSkillStar;
	};
	public IdolDetailData2.IdolSkill idolSkill;
	
	public class IdolProf{
		public string belonging;
		public string homeTown;
		public string birthDay;
		public string cv;
		public string personality;
		public string pledge;
		public string hobby;
		public string taste;
		public string specialAbility;
		public string threeSize;
	};
	public IdolDetailData2.IdolProf idolProf;
	
	public FashionCoordinate fashion;
	public CharacterProfile charProfile;
}
