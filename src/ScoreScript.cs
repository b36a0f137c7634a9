/*
 * Tracks the score of one play: each judged note, bonus or charm event adds points to m_nowScore,
 * and ScoreCheck then refreshes the progress bar, the score text, the rank and the rank-wall
 * animation. init must run first, because it resets the score and derives the per-note base
 * points, per-note appeal points and full-combo bonus that AddScore reads. The gauge maps the
 * score onto four equal-width bar segments, each covering a fraction of m_maxScore set by
 * m_evaluatePer. Friend bonus points are added inside AddScore before ScoreCheck, so the display
 * includes them.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {

    public GameObject m_scoreGauge;
    public GameObject m_scoreNum;
    public GameObject m_scoreEffect;

    public GameObject m_rankWall;

    /// <summary>
    /// One effect object per lane, indexed by the lineType passed to AddScore.
    /// </summary>
    public GameObject[] m_friendBonusEffect;

    // 評価ゲージ用の基礎ポイント
    private int m_charParameter = 30000;                          // 代表キャラのパラメータ
    private float m_battleRank = 1;                               // 楽譜の定数

    public int m_ScoreRank;

    private int m_gameLevel;
    private int m_nowScore;
    private int m_maxScore;
    private int m_notesScore;       // 1ノーツあたりの基礎点
    private int m_maxComboBonus;    // 最大コンボ時のコンボボーナス
    private int m_maxCombo;         // 最大コンボ数
    private int m_charScore;        // 1ノーツあたりの魅力点
    private bool m_friendBonusFlg;  // フレンドボーナス点のフラグ
    private int m_maxBaseScore = 10000;

    /// <summary>
    /// Used until setFriendBonusNum replaces it.
    /// </summary>
    private int m_friendBonusNum = 100;

    private SkillScript m_skillScript;

    // ノーツの種類による加点係数（ノーツ, フリックノーツ, 3列同時タッチ, リリースロングノーツ）
    private float[,] m_notesEvaluateCoefficient = new float[4, 4]
    {
        {
            1f, 0.5f, 0f, 0f,
        },
        {
            1.2f, 0.7f, 0f, 0f,
        },
        {
            1.2f, 0.7f, 0f, 0f,
        },
        {
            1.2f, 0.7f, 0f, 0f,
        }
    };

    // 楽曲難易度による加点係数
    private float[] m_gameLevelCoefficient = new float[4] { 1f, 2, 3, 4 };
    // 魅力ポイントの難易度による補正
    private float[] m_notesScoreLevelCoefficient = new float[4] { 0.8f, 0.7f, 0.6f, 0.5f };

    /// <summary>
    /// Share of the visual bar given to each segment; these sum to 1.
    /// </summary>
    private float[] m_gaugePer = new float[4] { 0.25f, 0.25f, 0.25f, 0.25f };
    /// <summary>
    /// Fraction of m_maxScore each segment covers; their running sums (0.5, 0.7, 0.9, 1.0) are the
    /// rank thresholds in ScoreCheck.
    /// </summary>
    private float[] m_evaluatePer = new float[4] {
        0.5f,   // S
        0.2f,   // A
        0.2f,   // B
        0.1f,   // C
    };

    public void init(int maxCombo, int gameLevel, int clearScore, int baseScore, int appealPoint, int battleRankBonus)
    {
        m_nowScore = 0;
        m_maxCombo = maxCombo;
        m_gameLevel = gameLevel;
        m_friendBonusFlg = false;
        m_skillScript = null;
        if (transform.GetComponent<SkillScript>() != null)
        {
            m_skillScript = transform.GetComponent<SkillScript>();
        }

        m_maxScore = clearScore;

        // Integer division drops the remainder, e.g. 100000 / 400 = 250 per note; a maxCombo of
        // zero throws here.
        m_notesScore = baseScore / maxCombo;
        m_charScore = appealPoint / m_maxCombo;
        // battleRankBonus is a percentage, e.g. (100000 + 20000) * 10 / 100 = 12000.
        m_maxComboBonus = (int)((baseScore + appealPoint) * (battleRankBonus / 100f));

        m_scoreGauge.transform.GetComponent<tk2dUIProgressBar>().Value = 0;
        if (m_scoreNum != null)
        {
            m_scoreNum.transform.GetComponent<tk2dTextMesh>().text = "0";
        }
        // 1 is the rank ScoreCheck gives below the first threshold.
        m_ScoreRank = 1;
    }

    /// <summary>
    /// ゲージの合計スコアを設定する
    /// </summary>
    /// <param name="maxScore"></param>
    public void initGauge(int maxScore) {
        // Only the cap and score change; per-note values and the display stay as they were.
        m_maxScore = maxScore;
        m_nowScore = 0;
    }

    /// <summary>
    /// ノーツ判定のスコアを加算する
    /// </summary>
    /// <param name="evaluate">判定内容</param>
    /// <param name="notesType">ノーツの種類</param>
    /// <param name="comboNum">現在のコンボ数</param>
    /// <param name="lineType">レーン番号</param>
    public void AddScore(int evaluate, int notesType, int comboNum, int lineType)
    {
        // A type of -1 adds nothing and skips the display refresh.
        if (notesType == -1) {
            return;
        }
        int totalScore = (m_notesScore + m_charScore);
        // Full-combo bonus per note, divided by appeal points (at least 1 to avoid a zero
        // divisor). With a bonus of 12000, 400 notes and 50 appeal, tmp = 30 / 50 = 0.6, and at
        // combo 10 yesNoBonus = ceil(0.6 + 9 * 1.2) = 12.
        float tmp = (m_maxComboBonus / (float)m_maxCombo) / Mathf.Max(m_charScore, 1);
        float fIncrement = ( tmp * 2 );   // コンボ数による加点量の増加値
        // YES/NO加点 = 初回加点量 + ( (コンボ数 - 1) * コンボ数による加点量の増加値 )
        int yesNoBonus = Mathf.CeilToInt(tmp + ( ( comboNum - 1 ) * fIncrement ));
        // Percentages from both skill queries are summed, e.g. 20% on 12 gives ceil(14.4) = 15.
        if (m_skillScript != null) {
            int charmPercent = 0;
            int yesNoPercent = 0;
            yesNoPercent += m_skillScript.GetSkillEffect((int)SkillScript.SKILL_EFFECT.YESNO);
            yesNoPercent += m_skillScript.GetCharmSkillEffect((int)SkillScript.SKILL_EFFECT.YESNO);
            if (yesNoPercent != 0)
            {
                yesNoBonus = Mathf.CeilToInt(yesNoBonus + ( yesNoBonus * (float)yesNoPercent ) / 100.0f);
            }
            charmPercent += m_skillScript.GetSkillEffect((int)SkillScript.SKILL_EFFECT.CHARM);
            charmPercent += m_skillScript.GetCharmSkillEffect((int)SkillScript.SKILL_EFFECT.CHARM);
            if (charmPercent != 0)
            {
                totalScore = Mathf.CeilToInt(totalScore + ( totalScore * (float)charmPercent ) / 100.0f);
            }
        }
        // Both indices must be 0–3; evaluate columns 2 and 3 weight zero, so those judgements add
        // only yesNoBonus.
        m_nowScore += Mathf.CeilToInt(totalScore * m_notesEvaluateCoefficient[notesType, evaluate]) + yesNoBonus;
        if (m_friendBonusFlg) {
            FriendBonusEffect(m_friendBonusNum, lineType);
        }
        ScoreCheck();
    }

    /// <summary>
    /// ボーナス点を加算する
    /// </summary>
    /// <param name="score"></param>
    public void AddBonusScore(int score)
    {
        m_nowScore += score;
        ScoreCheck();
    }

    /// <summary>
    /// 魅力点の条件を満たした際の加算点
    /// </summary>
    public void AddCharmScore()
    {
        // m_gameLevel must be 0–3; level 2 adds 9000.
        m_nowScore += (int)(3000 * m_gameLevelCoefficient[m_gameLevel]);
        ScoreCheck();
    }

    /// <summary>
    /// フレンドボーナスのフラグを変える
    /// </summary>
    /// <param name="flg"></param>
    public void setFriendBonus(bool flg)
    {
        m_friendBonusFlg = flg;
    }

    /// <summary>
    /// フレンドボーナスの加算点
    /// </summary>
    /// <param name="num"></param>
    public void setFriendBonusNum(int num) {
        // Scaled by 0.01 and truncated, with a floor of 10: 1500 gives 15, 500 gives 10.
        m_friendBonusNum = (int)(num * 0.01f);
        if (m_friendBonusNum < 10) {
            m_friendBonusNum = 10;
        }
    }

    /// <summary>
    /// ゲージの最大スコアを取得する
    /// </summary>
    /// <returns></returns>
    public int GetMaxScore() {
        return m_maxScore;
    }

    /// <summary>
    /// 現在のスコア数を取得する
    /// </summary>
    /// <returns></returns>
    public int GetNowScore() {
        return m_nowScore;
    }

    /// <summary>
    /// 現在のスコア数から算出された、現在のゲージ段階を返す
    /// </summary>
    /// <returns></returns>
    public int GetScoreRank() {
        return m_ScoreRank;
    }

    /// <summary>
    /// 渡されたスコアから、現在のスコアを設定し、ゲージを表示する
    /// </summary>
    /// <param name="score"></param>
    public void setGauge(int score) {
        // Only the bar is redrawn; text, rank and animations are left unchanged.
        m_nowScore = score;
        m_scoreGauge.transform.GetComponent<tk2dUIProgressBar>().Value = GetGaugePer();
    }

    /// <summary>
    /// ゲージ段階を初期化し、表示を更新する
    /// </summary>
    public void ResetScoreRank() {
        m_ScoreRank = 1;
        ScoreCheck();
    }


    /// <summary>
    /// 現在のスコアから、ゲージを更新する
    /// </summary>
    private void ScoreCheck()
    {
        float per = (float)m_nowScore / (float)m_maxScore;

        // ゲージを設定する
        m_scoreGauge.transform.GetComponent<tk2dUIProgressBar>().Value = GetGaugePer();

        // 表示スコアを設定する
        m_scoreNum.transform.GetComponent<tk2dTextMesh>().text = string.Empty + m_nowScore;

        // ゲージの色替え部分を色替えする
        float gaugeLineNum;
        tk2dClippedSprite colorBarObj = m_scoreGauge.transform.FindChild("G_Score").gameObject.transform.GetComponent<tk2dClippedSprite>();

        // Rank is 1 plus the number of thresholds reached; a ratio of 0.75 passes 0.5 and 0.7,
        // giving 3.
        int breath = 1;
        gaugeLineNum = 0;
        for (int i = 0; i < m_evaluatePer.Length; i++)
        {
            gaugeLineNum += m_evaluatePer[i];
            if (per >= gaugeLineNum)
            {
                breath = 2 + i;
            }
        }

        // The effect plays on any change, up or down, so ResetScoreRank replays it when the score
        // is already past a threshold.
        if (m_ScoreRank != breath) {
            m_ScoreRank = breath;
            m_scoreEffect.transform.GetComponent<Animator>().Play("ScoreEffect01_AN");
        }

        // Played on every check, giving RankWall0_AN through RankWall4_AN for ranks 1 to 5.
        m_rankWall.transform.GetComponent<Animator>().Play("RankWall" + ( m_ScoreRank - 1 ) + "_AN");
    }

    /// <summary>
    /// スコアを%に変更する
    /// ※ゲージのスライドに反映するため
    /// </summary>
    /// <returns></returns>
    private float GetGaugePer()
    {
        // Each segment fills in proportion to the score that falls inside it, capped at its share.
        // With a max of 100000 and a score of 60000, segment one is full (0.25), the 10000 left
        // fills half of segment two (0.125), and the result is 0.375.
        float score = m_nowScore;
        float per = 0;
        for (int i = 0; i < m_evaluatePer.Length; i++)
        {
            float x = score / (m_maxScore * m_evaluatePer[i]) * m_gaugePer[i];
            if (x >= m_gaugePer[i])
            {
                x = m_gaugePer[i];
            }
            score -= m_maxScore * m_evaluatePer[i];
            if (score < 0)
            {
                score = 0;
            }

            per += x;
        }
        return per;
    }

    /// <summary>
    /// フレンドボーナスのメッセージとスコアを反映する
    /// </summary>
    /// <param name="num"></param>
    private void FriendBonusEffect(int num, int lineType) {
        // Deactivating first restarts the effect even if it is still showing on that lane.
        m_friendBonusEffect[lineType].SetActive(false);
        m_friendBonusEffect[lineType].SetActive(true);
        m_friendBonusEffect[lineType].transform.GetComponent<Animator>().Play("FriendAppealBonus_AN");
        m_friendBonusEffect[lineType].transform.FindChild("F_BonusPoint").GetComponent<tk2dTextMesh>().text = "+" + num;
        // Added directly, so skill percentages do not apply to friend points.
        m_nowScore += num;
    }
}
