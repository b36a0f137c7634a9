/*
 * Runs the live story screen. Start requests the guest list, and FriendInit fills the guest rows
 * from the reply. The two buttons send either a song-reward request that opens a dialog or a unit
 * request that moves to the Game scene. Rows and other scripts share the selection state through
 * the public index list and the count getters and setters. UnitConnect reads m_liveFriendResponse,
 * so it needs FriendInit to have finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ライブストーリー画面（"Scripts" に付く）。ゲスト選択の人数を管理し、選んだ曲（g_selectData）の報酬ダイアログと、
/// 選んだゲストでのユニット決定からゲームへ進む。
/// </summary>
public class LiveStoryScene : MonoBehaviour {

	// リストのドラッグ中フラグ（ドラッグ終わりのクリックで選択しない）
	public bool			m_DragFlag = false;
	// 選択したゲストのインデックス（選んだ順）
	public List<int>	m_friendSelectNumberIndex = new List<int>();

	// 選択できるゲストの最大数
	private int			m_friendSelectMaxNumber = 1;
	// 選択中のゲストの数
	private int			m_friendSelectNowNumber = 0;
	// 残り選択可能数の表示
	private int			m_friendNumber = 1;
	// アイコンの読み込みが終わったゲスト
	private List<int>	m_iconLoadIndex = new List<int>();

	// 曲の報酬ボタンと決定ボタン
	public GameObject	m_musicFeeButton;
	public GameObject	m_startButton;

	private liveFriendMethodConnect	m_liveFriendMethodConnect;
	private liveRewardMethodConnect	m_liveRewardMethodConnect;
	private liveUnitMethodConnect	m_liveUnitMethodConnect;
	private LiveFriendResponse		m_liveFriendResponse;
	private LiveStoryMusicFee		m_musicFee;

	void Start()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		m_musicFee = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0301").GetComponent<LiveStoryMusicFee>();
		m_musicFeeButton.GetComponent<tk2dUIItem>().OnClick += MusicFeeConnect;
		m_startButton.GetComponent<tk2dUIItem>().OnClick += UnitConnect;

		m_liveFriendMethodConnect = GameObject.Find("Connect").GetComponent<liveFriendMethodConnect>();
		m_liveFriendMethodConnect.m_data.creqUi = gm.UserId;
		m_liveFriendMethodConnect.m_data.creqSi = gm.SessionId;
		m_liveFriendMethodConnect.m_data.creqWi = gm.WorldId;
		// The reply is handled in a coroutine so that FriendInit can wait a frame.
		m_liveFriendMethodConnect.connect(() => { StartCoroutine(FriendInit()); }, true);
	}

	/// <summary>
	/// ゲストの行（"FriendSelect" + 番号）を返信のゲストで埋める
	/// </summary>
	private IEnumerator FriendInit()
	{
		m_liveFriendResponse = new LiveFriendResponse();
		m_liveFriendResponse.setData(m_liveFriendMethodConnect.resultData);
		LiveStoryFriend[] rows = new LiveStoryFriend[m_liveFriendResponse.lfresFl.Length];
		for(int i = 0; i < rows.Length; i++)
		{
			// Rows are looked up by position, from "FriendSelect0" upward, one per guest in the
			// reply.
			rows[i] = GameObject.Find("UICamera/Anchor/FriendSelect/List/FriendSelect" + i).GetComponent<LiveStoryFriend>();
		}
		// 行の Start（アイコンの準備）を待つ
		yield return null;
		for(int i = 0; i < rows.Length; i++)
		{
			rows[i].Init(i, m_liveFriendResponse.lfresFl[i], LiveStoryFriend.GuestIconSortType.APLEAL_POINT);
		}
		// With the defaults this shows 1 - 0 = 1 guest still selectable.
		SetFriendNumber(m_friendSelectMaxNumber - m_friendSelectNowNumber);
		// Waiting for the scene change is released only after the rows are filled.
		FadeInOut.SceneChangeWaitFlagSetting(false);
	}

	private void MusicFeeConnect()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		// The connector is fetched on each click, and its request data is overwritten with the
		// current user, session, world, song and difficulty.
		m_liveRewardMethodConnect = GameObject.Find("Connect").GetComponent<liveRewardMethodConnect>();
		m_liveRewardMethodConnect.m_data.creqUi = gm.UserId;
		m_liveRewardMethodConnect.m_data.creqSi = gm.SessionId;
		m_liveRewardMethodConnect.m_data.creqWi = gm.WorldId;
		m_liveRewardMethodConnect.m_data.lreqMi = gm.g_selectData.musicId;
		m_liveRewardMethodConnect.m_data.lreqMd = gm.g_selectData.Difficulty;
		m_liveRewardMethodConnect.connect(() => {
			LiveRewardResponse response = new LiveRewardResponse();
			response.setData(m_liveRewardMethodConnect.resultData);
			// 曲名は曲リスト（live.liveMethod）にしかない
			m_musicFee.DrawDialog(gm.g_selectData.Difficulty - 1, string.Empty, response);
		}, true);
	}

	/// <summary>
	/// 選んだゲストでユニットを決めてゲームへ
	/// </summary>
	private void UnitConnect()
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		int[] friendId = new int[m_friendSelectNumberIndex.Count];
		for(int i = 0; i < friendId.Length; i++)
		{
			// Selection indices point into lfresFl and are sent in the order chosen. With indices
			// [2], the request carries the updUi of the third guest.
			friendId[i] = m_liveFriendResponse.lfresFl[m_friendSelectNumberIndex[i]].updUi;
		}
		m_liveUnitMethodConnect = GameObject.Find("Connect").GetComponent<liveUnitMethodConnect>();
		m_liveUnitMethodConnect.m_data.creqUi = gm.UserId;
		m_liveUnitMethodConnect.m_data.creqSi = gm.SessionId;
		m_liveUnitMethodConnect.m_data.creqWi = gm.WorldId;
		m_liveUnitMethodConnect.m_data.lreqMi = gm.g_selectData.musicId;
		m_liveUnitMethodConnect.m_data.lreqMd = gm.g_selectData.Difficulty;
		m_liveUnitMethodConnect.m_data.lureqFi = friendId;
		m_liveUnitMethodConnect.connect(() => {
			// リザルトがユニット決定の返信を読む
			gm.g_jsonData = m_liveUnitMethodConnect.resultData;
			// gameLevel takes the selected difficulty before the fade begins loading Game.
			gm.gameLevel = gm.g_selectData.Difficulty;
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Game", 0.5f, Color.white);
		}, true);
	}

	public int GetFriendSelectMaxNumber()
	{
		return m_friendSelectMaxNumber;
	}

	public int GetFriendSelectNowNumber()
	{
		return m_friendSelectNowNumber;
	}

	public void SetFriendSelectNowNumber(int number)
	{
		m_friendSelectNowNumber = number;
	}

	/// <summary>
	/// 残り選択可能数を表示する
	/// </summary>
	public void SetFriendNumber(int number)
	{
		m_friendNumber = number;
		GameObject numberObj = GameObject.Find("UICamera/Anchor/FriendSelect/F_FriendNumber");
		// If the text object or its mesh is missing, the display is skipped but the count is still
		// stored.
		if(numberObj != null && numberObj.GetComponent<tk2dTextMesh>() != null)
		{
			numberObj.GetComponent<tk2dTextMesh>().text = string.Empty + m_friendNumber;
		}
	}

	/// <summary>
	/// ゲストのアイコン読み込み完了
	/// </summary>
	public void IconLoadEvent(int index)
	{
		// Repeated reports of the same index are ignored, so the list holds each loaded guest
		// once.
		if(!m_iconLoadIndex.Contains(index))
		{
			m_iconLoadIndex.Add(index);
		}
	}
}
