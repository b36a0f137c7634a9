/*
 * Plays a dress-improvement reveal. Start parses the improvement response from the global JSON,
 * picks the asset bundle and prefab for the dress part, and starts an uncached sprite load.
 * LoadCheck keeps the center object hidden until that load finishes plus about one second, then
 * shows it and plays the ready SE. Update watches the center Animator: a tap before the loop state
 * jumps to it and stops the SE, and reaching the loop state opens the dialog after a one-second
 * wait. DialogCallback sets END, after which a tap adds the Idol scene to the history and fades to
 * it.
 */
using UnityEngine;
using System.Collections;

public class DressImproveEffectScene : MonoBehaviour {

	#region 変数宣言
    /// <summary>
    /// NON before the dialog, OPEN while it is shown, END once its callback has run; held as an int
    /// in m_dialogState.
    /// </summary>
    private enum DialogState : int
    {
        NON = 0,
        OPEN,
        END,
    }

	/* Data */
    private IdolDressImprovementResponse m_dressData;

	/* GameObject */
    public GameObject m_centerBaseObj;
    public GameObject m_leftBaseObj;
    public GameObject m_rightBaseObj;
	public GameObject m_dialog0210;

    private GameObject m_dressSpriteObj;

	/* DrawFlag */
	private int m_dialogState;

	/* Sound */
	BGMEffectManager m_soundManager;		/* サウンドマネージャ */
	private bool m_seCheck;					/* セットした衣装のSEを再生したか */
	/// <summary>
	/// Handle returned by EffectAudioPlayName, used by Update to stop the ready SE when the intro
	/// is skipped.
	/// </summary>
	private int m_seNum;					/* 再生しているSEの番号 */

	#endregion

	#region メッセージ関数
	// Use this for initialization
	void Start () {

        // The scene needs an object named SoundManager carrying a BGMEffectManager.
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		/* Init */
		m_dialogState = (int)DialogState.NON;

        /* Set Dress Data */
        m_dressData = new IdolDressImprovementResponse();
        m_dressData.setData(GlobalManager.Instance.g_jsonData);

        m_dressSpriteObj = m_centerBaseObj.transform.FindChild("Dress").gameObject;
		m_dressSpriteObj.AddComponent<LoadAssetSpriteManager> ();
        m_seCheck = false;
        // If idiresDp matches none of the four parts, both names stay empty when passed to
        // LoadNoCache.
        string assetBundleName = string.Empty;
        string prefabFilename = string.Empty;

        // 各部位の判定
        if (m_dressData.idiresDp == (int)ConstData.DressParts.HEAD)
        {
            // 頭
            assetBundleName = GlobalManager.Instance.GetAssetFileName((int)ConstData.AssetImageType.IMPROVEMENT_DRESS_HEAD, m_dressData.idiresDi);
            prefabFilename = GlobalManager.Instance.GetPrefabFilename((int)ConstData.PrefabType.IMPROVEMENT_DRESS_HEAD, m_dressData.idiresDi);
        }
        else if (m_dressData.idiresDp == (int)ConstData.DressParts.BUST)
        {
            // 胸
            assetBundleName = GlobalManager.Instance.GetAssetFileName((int)ConstData.AssetImageType.IMPROVEMENT_DRESS_BUST, m_dressData.idiresDi);
            prefabFilename = GlobalManager.Instance.GetPrefabFilename((int)ConstData.PrefabType.IMPROVEMENT_DRESS_BUST, m_dressData.idiresDi);
        }
        else if (m_dressData.idiresDp == (int)ConstData.DressParts.LOWER_BODY)
        {
            // 下半身
            assetBundleName = GlobalManager.Instance.GetAssetFileName((int)ConstData.AssetImageType.IMPROVEMENT_DRESS_LOWERBODY, m_dressData.idiresDi);
            prefabFilename = GlobalManager.Instance.GetPrefabFilename((int)ConstData.PrefabType.IMPROVEMENT_DRESS_LOWERBODY, m_dressData.idiresDi);
        }
        else if (m_dressData.idiresDp == (int)ConstData.DressParts.LEG)
        {
            // 脚
            assetBundleName = GlobalManager.Instance.GetAssetFileName((int)ConstData.AssetImageType.IMPROVEMENT_DRESS_LEG, m_dressData.idiresDi);
            prefabFilename = GlobalManager.Instance.GetPrefabFilename((int)ConstData.PrefabType.IMPROVEMENT_DRESS_LEG, m_dressData.idiresDi);
        }

		m_dressSpriteObj.GetComponent<LoadAssetSpriteManager> ().LoadNoCache(assetBundleName, prefabFilename, 0);

		this.StartCoroutine ("LoadCheck");
	}

	/// <summary>
	/// Update() 処理
	/// </summary>
	void Update()
	{
		// 開始アニメーションが終了するまではアニメーションを止める
        if (m_centerBaseObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DressImprove_Loop_AN"))
		{
			// Moving to OPEN before starting DrawDialog keeps later frames in the loop state from
			// starting it again.
			if( m_dialogState == (int)DialogState.NON )
			{
				m_dialogState = (int)DialogState.OPEN;
				this.StartCoroutine("DrawDialog");
			}
			else if ( m_dialogState == (int)DialogState.END )
			{

				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
                    GlobalManager.Instance.g_oldScene.Add((int)ConstData.Scene.IDOL_SCENE);
                    FadeInOut.SceneChangeWaitFlagSetting(true);
                    FadeInOut.LoadSceneFade("Idol", 0.5f, Color.white);
				}

			}
		}
		else
		{
			// Jumping to the loop state means the next Update takes the branch above and opens the
			// dialog.
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				// 強制的に終了する
                m_centerBaseObj.GetComponent<Animator>().Play("DressImprove_Loop_AN");
				/* SE停止 */
				m_soundManager.EffectAudioStop(m_seNum);
			}
		}
	}

	/// <summary>
	/// 画像読込完了
	/// </summary>

	IEnumerator LoadCheck()
	{
		// Kept inactive so the intro animation does not run before the dress sprite has loaded.
		m_centerBaseObj.SetActive (false);

		// ロード完了するまで待つ
		while (!m_dressSpriteObj.GetComponent<LoadAssetSpriteManager> ().LoadCheck ()) {
			yield return 0;
		}

		// Elapsed milliseconds come from deltaTime truncated to int: at 60 fps each frame adds 16,
		// so the loop exits after 63 frames (1008 > 1000).
		int time = 0;
		int endTime = 1000;			// 1秒
		while (time <= endTime)
		{
			time = time + (int)(Time.deltaTime*1000);
			yield return 0;
		}
        // The wait flag is cleared only after both the load and the delay have finished.
        FadeInOut.SceneChangeWaitFlagSetting(false);
        m_centerBaseObj.SetActive(true);

        /* 頭のSEを設定 */
        m_seNum = m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)ConstData.SeType.DRESS_READY), false, 100, (int)ConstData.SeqChType.GANERAL);
	}

	/// <summary>
	/// 開始アニメーションが終了したのでダイアログを開く処理
	/// </summary>
	
	IEnumerator DrawDialog()
	{
		// 一定時間まつ
		int time = 0;
		int endTime = 1000;			// 1秒
		while (time <= endTime)
		{
			time = time + (int)(Time.deltaTime*1000);
			yield return 0;
		}

        // DialogCallback is handed over so the dialog sets the END state, which enables the tap to
        // leave.
        m_dialog0210.GetComponent<RankUpDialog>().DrawDressImproveDialog(m_dressData, DialogCallback);
	}

	/// <summary>
	/// 最後のアニメーションスタート
	/// </summary>
	/// 
	IEnumerator PlayJingle()
	{
		// 一定時間まつ
		int time = 0;
		// Same truncated-millisecond count as above, about 0.1 seconds.
		int endTime = 100;			// 0.1秒
		while (time <= endTime)
		{
			time = time + (int)(Time.deltaTime*1000);
			yield return 0;
		}
		
		/* 頭のSEを設定 */
        m_seNum = m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)ConstData.SeType.DRESS_READY), false, 100, (int)ConstData.SeqChType.GANERAL);
	}

	/// <summary>
	/// ダイアログを閉じ終わりにする
	/// </summary>
	void DialogCallback()
	{
		m_dialogState = (int)DialogState.END;
	}
	
	private void EndPlaySe()
	{
		// m_seCheck lets the decision SE play at most once per scene instance.
		if (!m_seCheck) {
			m_seCheck = true;
            /* 強化SE再生 */
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)ConstData.SeType.DECISION), false, 100, (int)ConstData.SeqChType.GANERAL);
		}
	}

	#endregion
}
