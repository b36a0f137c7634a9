/*
 * Shows the raid support list. Init loads the PR_SupportList row prefab, sets the spacing and
 * texts, adds the eventRaidSupportMethodConnect component, builds the row pool through
 * ScrollParent.Init and wires each row's click. Draw sends a request carrying the user, session
 * and world IDs from GlobalManager. ConnectEnd fills each row from the response and shows the
 * list; from then on Update counts the per-row times down every frame until Close clears
 * m_dialogOpenFlg. A row click plays a sound and opens RaidAttackDialog on Dialog_0906 with that
 * row's data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScrollSupportDialog : ScrollParent {

	/// <summary>
	/// Raid
	/// </summary>
	private eventRaidSupportMethodConnect m_eventRaidSupportMethodConnect;
	private EventRaidSupportResponse m_eventRaidSupportResponse;
	/// <summary>
	/// Per-row times, filled in ConnectEnd and decreased in Update. ListClick passes on the current
	/// value.
	/// </summary>
	private float[] m_time;

	/// <summary>
	/// ダイアログ
	/// </summary>
	private GameObject m_dialog0906;

	/// <summary>
	/// 音再生
	/// </summary>
	private BGMEffectManager m_soundManager;

	/// <summary>
	/// 開いている時はUpdateを回して時間経過を監視
	/// </summary>
	private bool m_dialogOpenFlg = false;

	/// <summary>
	/// Init the specified baseObj.
	/// </summary>
	/// <param name="baseObj">Base object.</param>
	public void Init(GameObject baseObj) {
		this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		this.m_dialog0906 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0906");

		this.m_listObj = (GameObject)Resources.Load("Prefabs/List/PR_SupportList");

		this.m_listBasePos = new Vector3(0.0f, 0.0f, -0.3f);
		this.m_moveListY = 1.3f;

		//ConnectAttaching
		baseObj.AddComponent<eventRaidSupportMethodConnect>();
		// The component is added to baseObj and fetched back so that Draw can fill its request
		// data and connect.
		this.m_eventRaidSupportMethodConnect = baseObj.GetComponent<eventRaidSupportMethodConnect>();
		
		// These texts and the fields above must be set before base.Init, which builds the pool
		// from them.
		this.m_titleText = DialogTextData.TextData[212];
		this.m_noListText = DialogTextData.TextData[218];
		//初期化
		base.Init(baseObj);
		for (int a = 0; a < m_scrollObjMax; a++) {
			// Copying a into index gives each handler its own value. Capturing the shared loop
			// variable would make every handler see m_scrollObjMax.
			int index = a;
			this.m_list[a].GetComponent<tk2dUIItem>().OnClick += delegate () {
			ListClick(index);
			};
		}	
	}

	/// <summary>
	/// Requests the support list and draws it when the connection ends.
	/// </summary>
	public void Draw() {
		this.m_eventRaidSupportMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		this.m_eventRaidSupportMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		this.m_eventRaidSupportMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		// ConnectEnd runs as the callback once the connection finishes.
		this.m_eventRaidSupportMethodConnect.connect(this.ConnectEnd, true);
	}

	public void Close () {
		base.Close();
		// Clearing the flag stops Update from counting down.
		this.m_dialogOpenFlg = false;
	}

	/// <summary>
	/// Connects the end.
	/// </summary>
	private void ConnectEnd () {
		this.m_eventRaidSupportResponse = new EventRaidSupportResponse();
		this.m_eventRaidSupportResponse.setData(this.m_eventRaidSupportMethodConnect.resultData);
		int len = 0;

		// A null ersresRi means no entries, so len stays 0 and Draw shows the empty-list notice.
		if (this.m_eventRaidSupportResponse.ersresRi != null) {
			len = this.m_eventRaidSupportResponse.ersresRi.Length;
		}
		this.m_time = new float[len];
		for (int a = 0; a < len; a++) {
			int curr = this.m_eventRaidSupportResponse.ersresRhp[a];	//残りhp
			int max = this.m_eventRaidSupportResponse.ersresRmhp[a];	// 最大ｈｐ
			// The row's time is seeded from getSec of the response's cresSt and the row's
			// ersresSt. getTimeStr then displays it as the remaining time.
			this.m_time[a] = SingletonMonoBehaviour<GlobalManager>.Instance.getSec(this.m_eventRaidSupportResponse.cresSt,this.m_eventRaidSupportResponse.ersresSt[a]);
			// The gauge shows the remaining fraction: 300 of 1200 hp gives 0.25, and the text
			// reads 300/1200.
			this.m_list[a].transform.FindChild("Gauge").GetComponent<tk2dUIProgressBar>().Value = (float)curr / (float)max;
			this.m_list[a].transform.FindChild("F_HitPoint").GetComponent<tk2dTextMesh>().text = string.Empty + curr + "/" + max;
			this.m_list[a].transform.FindChild("F_Text").GetComponent<TextMesh>().text = this.m_eventRaidSupportResponse.ersresUn[a];		//ユーザー名
			this.m_list[a].transform.FindChild("F_TimeLimit").GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr((int)this.m_time[a]); //残りの時間
			this.m_list[a].transform.FindChild("F_TotalAttack").GetComponent<TextMesh>().text = string.Empty + this.m_eventRaidSupportResponse.ersresAn[a];
			this.m_list[a].transform.FindChild("F_BossCharacter").GetComponent<TextMesh>().text = this.m_eventRaidSupportResponse.ersresRn[a];	// レイドボスの名前
			this.m_list[a].transform.FindChild("S_Support").gameObject.SetActive(false);										// Support
			// An ersresUs of 2 shows S_Support and 1 shows S_New. Any other value shows neither,
			// since both are hidden first.
			if (this.m_eventRaidSupportResponse.ersresUs[a] == 2) {
				this.m_list[a].transform.FindChild("S_Support").gameObject.SetActive(true);
			}
			this.m_list[a].transform.FindChild("S_New").gameObject.SetActive(false);										// new
			if(this.m_eventRaidSupportResponse.ersresUs[a] == 1) {
				this.m_list[a].transform.FindChild("S_New").gameObject.SetActive(true);
			}
		}
		// This resolves to ScrollParent.Draw(int), which activates the first len rows and sizes
		// the scroll area.
		this.Draw(len);
		// Set only after the rows are filled, so Update never runs before m_time exists.
		this.m_dialogOpenFlg = true;
	}

	/// <summary>
	/// Lists the click.
	/// </summary>
	/// <param name="index">Index.</param>
	private void ListClick (int index) {
		// タップSE
		this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)FuncUtility.SE_LIST.DECITION), false, 100, 0);
		this.m_dialog0906.GetComponent<RaidAttackDialog>().Draw(this.m_eventRaidSupportResponse, this.m_time[index], index);
	}

	/// <summary>
	/// Counts down the remaining time while the dialog is open.
	/// </summary>
	private void Update () {
		if (this.m_dialogOpenFlg) {
			for (int a = 0; a < this.m_time.Length; a++) {
				// Subtracting Time.deltaTime each frame counts down in real seconds. The int cast
				// truncates the shown value to whole seconds.
				this.m_time[a] -= Time.deltaTime;
				this.m_list [a].transform.FindChild ("F_TimeLimit").GetComponent<TextMesh> ().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr ((int)this.m_time [a]); //残りの時間
			}
		}
	}
}
