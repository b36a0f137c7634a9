/*
 * Turns idol records into the numbers a status screen shows: summed attribute and appeal values,
 * values without the bond part, gauge fill ratios, costume skill rows, and changes against an
 * earlier record. DataSet(IdolData) fills the numeric fields. The IdolDetailData methods call it
 * first and then rebuild the costume skill arrays. DifferenceDataSet runs that path on the newer
 * record and then compares it with the older one. Each call overwrites the shared public fields,
 * so read them only after the call returns. GetGaugePer turns one value into a fill ratio over
 * four bands.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * アイドルのステータス設定を管理するクラス
 */
public class IdolStatusSettingManager
{

	/** DataTypeのenum */
	public enum DATA_TYPE
	{
		/// <summary>
		/// Has the values 0 and 1, the same values the int dataType parameters below check: 0 adds
		/// the bond values into the gauge, 1 leaves them out.
		/// </summary>
		NORMAL,
		NO_BOND
	}


	/** 自信値 */
	public int appeal = 0;
	/** 前回自信値から見た変化量 */
	public int appealDifference = 0;
	/** 絆補正のない自信値 */
	public int appealBond = 0;
	/** 魅力値 */
	public int charm = 0;
	/** 前回魅力値から見た変化量 */
	public int charmDifference = 0;
	/** 基礎能力値 */
	public int[] attNum;
	/** 絆補正のない基礎能力値 */
	public int[] attBondNum;
	/** 前回基礎能力値から見た変化量 */
	public int[] attDifferenceNum;
	/** 基礎能力ゲージ割合 */
	public float[] attGaugeNum;
	/** 衣装スキル名称 */
	public string[] dressSkillName;
	/** 衣装スキル種別 */
	public int[] dressSkillType;
	/** 衣装スキルLv */
	public int[] dressLv;
	/** 衣装スキル上昇幅 */
	public int[] dressStar;
	/** 衣装スキル変化状態 */
	public int[] dressSkillUpDown;

	/** 基礎能力値上限 */
	private int m_attNumMax = 100000;
	/** ゲージの処理分け */
	private float[] m_attGaugePer = { 0.5f, 0.2f, 0.2f, 0.1f };
	
	/**
	 * アイドル詳細情報のデータからステータス表示用の数値を取りまとめる	
	 * @param idolDetailData アイドル詳細情報
	 * @param dataType データの読み込み方　defaultで絆のデータを含める
	 */
	public void DetailDataSet(IdolDetailData idolDetailData, int dataType = 0)
	{
		// The cast picks the IdolData overload, which fills the numeric fields before the skill
		// arrays are rebuilt.
		DataSet((IdolData)idolDetailData, dataType);
		dressSkillName = null;
		dressSkillType = null;
		dressLv = null;
		dressStar = null;
		Debug.Log("DataSet1");
		// 衣装スキルが存在するとき
		if (idolDetailData.iddCd.cdDsi != null) {
			// 衣装スキルデータ取得
			int dressSkillMax = idolDetailData.iddCd.cdDsi.Length;
			Debug.Log("dressSkillMax = " + dressSkillMax);
			dressSkillName = new string[dressSkillMax];
			dressSkillType = new int[dressSkillMax];
			dressLv = new int[dressSkillMax];
			dressStar = new int[dressSkillMax];
			for (int i = 0; i < dressSkillMax; i++) {
				// The skill id indexes SkillNameData directly, so every id in cdDsi must be a
				// valid index there.
				dressSkillName[i] =  SkillTextData.SkillNameData[idolDetailData.iddCd.cdDsi[i]];
				dressSkillType[i] = idolDetailData.iddCd.cdDsi[i];
				// cdDsl packs level times ten plus star, for example 23 gives level 2 and star 3.
				// It must be at least as long as cdDsi.
				dressLv[i] = idolDetailData.iddCd.cdDsl[i]/10;
				dressStar[i] = idolDetailData.iddCd.cdDsl[i] % 10;
			}
		// 衣装スキルがないとき
		} else {
			// Empty arrays rather than null, unlike the DataSet overload below, which leaves the
			// fields null when there are no costume skills.
			dressSkillName = new string[0];
			dressSkillType = new int[0];
			dressLv = new int[0];
			dressStar = new int[0];
		}
	}
	
	/**
	 * アイドルのデータからステータス表示用の数値を取りまとめる	
	 * @param idolDetailData アイドル詳細情報
	 * @param dataType データの読み込み方　defaultで絆のデータを含める
	 */
	public void DataSet(IdolDetailData idolDetailData, int dataType = 0)
	{
		// Without the cast this call would resolve to this same overload and recurse forever.
		DataSet((IdolData)idolDetailData, dataType);
		dressSkillName = null;
		dressSkillType = null;
		dressLv = null;
		dressStar = null;
		Debug.Log("DataSet1");
		// 衣装スキルが存在するとき
		if (idolDetailData.iddCd.cdDsi != null) {
			// 衣装スキルデータ取得
			int dressSkillMax = idolDetailData.iddCd.cdDsi.Length;
			Debug.Log("dressSkillMax = " + dressSkillMax);
			dressSkillName = new string[dressSkillMax];
			dressSkillType = new int[dressSkillMax];
			dressLv = new int[dressSkillMax];
			dressStar = new int[dressSkillMax];
			for (int i = 0; i < dressSkillMax; i++) {
				dressSkillName[i] =  SkillTextData.SkillNameData[idolDetailData.iddCd.cdDsi[i]];
				dressSkillType[i] = idolDetailData.iddCd.cdDsi[i];
				dressLv[i] = idolDetailData.iddCd.cdDsl[i]/10;
				dressStar[i] = idolDetailData.iddCd.cdDsl[i] % 10;
			}
		}
	}
	
	/**
	 * アイドルのデータからステータス表示用の数値を取りまとめる	
	 * @param idolData アイドル情報
	 * @param dataType データの読み込み方　defaultで絆のデータを含める
	 */
	public void DataSet(IdolData idolData, int dataType = 0)
	{
		Debug.Log("DataSet2");
		appeal = idolData.idItap + idolData.idItabp;
		appealDifference = 0;
		appealBond = idolData.idItalp;
		charm = idolData.idItch;
		charmDifference = 0;
		// attBondNum is sized from idIalp, but the loop runs over idIap, so idIalp must be at
		// least as long.
		attNum = new int[idolData.idIap.Length];
		attBondNum = new int[idolData.idIalp.Length];
		attGaugeNum = new float[idolData.idIap.Length];
		attDifferenceNum = new int[idolData.idIap.Length];
		for (int i = 0; i < attNum.Length; i++) {
			attNum[i] = idolData.idIap[i] + idolData.idIabp[i];
			attBondNum[i] = idolData.idIalp[i];
			attDifferenceNum[i] = 0;
			// 絆のデータを含める
			if (dataType == 0) {
				attGaugeNum[i] = GetGaugePer(attNum[i] + attBondNum[i]);
			// 絆のデータを含めない
			} else if (dataType == 1) {
				attGaugeNum[i] = GetGaugePer(attNum[i]);
			}
		}
	}
	
	/**
	 * 差分とステータス表示用の数値を取りまとめる	
	 * @param beforData 前回データ
	 * @param afterData データ
	 * @param dataType データの読み込み方　defaultで絆のデータを含める
	 */
	public void DifferenceDataSet(IdolDetailData beforData, IdolDetailData afterData, int dataType = 0)
	{
		DataSet(afterData, dataType);

		// Compares the summed appeal without the bond part. For example, a current total of 120
		// against an earlier 100 + 5 gives 15.
		appealDifference = appeal - (beforData.idItap + beforData.idItabp);
		charmDifference = charm - beforData.idItch;

		for (int i = 0; i < attDifferenceNum.Length; i++) {
			// The earlier record's idIap and idIabp must be at least as long as the current ones.
			attDifferenceNum[i] = attNum[i] - (beforData.idIap[i] + beforData.idIabp[i]);
		}

		List<string> nameList = new List<string>();
		List<int> skillTypeList = new List<int>();
		List<int> lvList = new List<int>();
		List<int> starList = new List<int>();
		List<int> changeList = new List<int>();

		if (dressSkillType != null) {
			Debug.Log("list setting");
			// 衣装スキル一式格納
			for (int i = 0; i < dressSkillType.Length; i++) {
				nameList.Add(dressSkillName[i]);
				skillTypeList.Add(dressSkillType[i]);
				lvList.Add(dressLv[i]);
				starList.Add(dressStar[i]);
				changeList.Add(0);
			}
		}
		if (beforData.iddCd.cdDsi != null) {
			Debug.Log("beforData = " + beforData.iddCd.cdDsi.Length);
			for (int i = 0; i < beforData.iddCd.cdDsi.Length; i++) {
				bool hantei = false;

				if (dressSkillType != null) {
					for (int j = 0; j < dressSkillType.Length; j++) {
						// Only the first dressSkillType.Length entries are searched, so skills
						// appended from the earlier record are not matched again.
						if (skillTypeList[j] == beforData.iddCd.cdDsi[i]) {
							hantei = true;
							// Codes: 1 means the level rose, 2 means it fell, 0 means unchanged.
							// For example, a current level of 3 against an earlier cdDsl of 25
							// (level 2) gives a diff of 1, so code 1.
							int diff = lvList[j] - beforData.iddCd.cdDsl[i] / 10;
							if (diff < 0) {
								changeList[j] = 2;
							} else if (diff > 0) {
								changeList[j] = 1;
							} else {
								changeList[j] = 0;
							}
							break;
						}
					}
					if (!hantei) {
						// A skill found only in the earlier record is kept with level 0 and star
						// 0.
						nameList.Add((string)SkillTextData.SkillNameData[beforData.iddCd.cdDsi[i]]);
						skillTypeList.Add(beforData.iddCd.cdDsi[i]);
						lvList.Add(0);
						starList.Add(0);
						changeList.Add(0);
					}
				} else {
					changeList.Add(0);
				}
			}
		}

		// The arrays are sized by skillTypeList, and dressSkillUpDown is only filled here.
		dressSkillName = new string[skillTypeList.Count];
		dressSkillType = new int[skillTypeList.Count];
		dressLv = new int[skillTypeList.Count];
		dressStar = new int[skillTypeList.Count];
		dressSkillUpDown = new int[skillTypeList.Count];
		for (int i = 0; i < skillTypeList.Count; i++) {
			dressSkillName[i] = nameList[i];
			dressSkillType[i] = skillTypeList[i];
			dressLv[i] = lvList[i];
			dressStar[i] = starList[i];
			dressSkillUpDown[i] =  changeList[i];
		}
	}
	
	
	/**
	 * ステータスゲージ表示用の基礎能力値のデータ作成
	 * @param attNum アイドル能力値一覧
	 */
	public void AttDataSet(int[] attNum)
	{
		// attBondNum and attDifferenceNum are left unchanged, and the gauge is computed from the
		// given values alone.
		this.attNum = new int[attNum.Length];
		attGaugeNum = new float[attNum.Length];
	    for (int i = 0; i < attNum.Length; i++) {
			this.attNum[i] = attNum[i];
			attGaugeNum[i] = GetGaugePer(this.attNum[i]);
	    }
	}

	/**
	 * ゲージの割合を算出
	 * @param num アイドル能力値
	 */
	public float GetGaugePer(int num)
	{
		float allNum = (float)num;
		float per = 0f;
		//ゲージの分け方分回す
		float oneMaxPer = 1f / m_attGaugePer.Length;
		for (int i = 0; i < m_attGaugePer.Length; i++) {
			// その段階の割合算出
			float oneNumPer = allNum / (m_attNumMax * m_attGaugePer[i]) * oneMaxPer;
			// MAX以上の場合はMAX値を代入
			if (oneNumPer >= oneMaxPer) {
				oneNumPer = oneMaxPer;
			}
			// 算出し終わったらその部分だけ引く
			allNum -= m_attNumMax * m_attGaugePer[i];
			// マイナスになったら0に直す
			if (allNum < 0) {
				allNum = 0;
			}
			per += oneNumPer;
		}

		return per;
	}

}
