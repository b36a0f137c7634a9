/*
 * Lets the player cycle the furniture shown for each furniture type in the home room, and saves
 * each choice to the server. Init finds the UI, the connections and the sound manager, and wires
 * the back, shop, change and type buttons. setData opens the UI with every type's position reset
 * and the background type selected. Each change press takes the owned items of the selected type
 * from the last room reply held by roomMethodConnect, steps to the next one, shows it through
 * HomeItemManager and sends it with roomUpdateMethodConnect. Back clears the focus and runs the
 * callback given to setData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ホームの部屋の模様替え
/// 家具の種類を選び、持っている家具を順に置き換えてサーバーに送る。家具ショップも開ける。
/// </summary>
public class RoomScript : MonoBehaviour
{
	//コールバック
	public delegate void onComplete();

	//部屋の家具管理
	private HomeItemManager m_homeItemManager;

	//模様替えのUI
	private GameObject m_roomObj;

	//家具ショップ
	private RoomShopDialog m_roomShopDialog;

	//通信
	private roomMethodConnect m_roomMethodConnect;
	private roomUpdateMethodConnect m_roomUpdateMethodConnect;

	private BGMEffectManager m_soundManager;

	//模様替え終了時の呼び出し先
	private onComplete m_backCallback;

	//選択中の家具の種類
	private int m_selectType;

	//種類ごとの表示中の家具（所持リストの番号）
	private int[] m_furnitureIndex;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(HomeItemManager homeItemManager)
	{
		m_homeItemManager = homeItemManager;
		// Indexed directly by type, so it needs FURNITURES_TYPE_NUM + 1 slots to reach the highest
		// type; values are positions in the list from GetOwnFurnitures.
		m_furnitureIndex = new int[HomeItemManager.FURNITURES_TYPE_NUM + 1];

		m_roomObj = GameObject.Find("UICamera/Anchor/RoomObject");
		m_roomShopDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0105").GetComponent<RoomShopDialog>();
		//ショップの所持コインはホームのユーザーステータスから
		m_roomShopDialog.m_UIScriptObj = GameObject.Find("UIScripts");
		m_roomMethodConnect = GameObject.Find("Connect").GetComponent<roomMethodConnect>();
		m_roomUpdateMethodConnect = GameObject.Find("Connect").GetComponent<roomUpdateMethodConnect>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		m_roomObj.transform.FindChild("B_Back").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("back"); };
		m_roomObj.transform.FindChild("B_Shop").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("shop"); };
		m_roomObj.transform.FindChild("B_Change").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("change"); };
		for(int type = HomeItemManager.FURNITURES_TYPE_BACKGROUND; type <= HomeItemManager.FURNITURES_TYPE_NUM; type++){
			// Copies the loop variable so each button's handler keeps its own type instead of
			// sharing the single loop variable.
			int index = type;
			m_roomObj.transform.FindChild("TypeButton/B_Type" + type).GetComponent<tk2dUIItem>().OnClick += () => { TypeClick(index); };
		}
		m_roomObj.SetActive(false);
	}

	/// <summary>
	/// 模様替え開始（終了時にcallbackを呼ぶ）
	/// </summary>
	public void setData(onComplete callback)
	{
		m_backCallback = callback;
		for(int i = 0; i < m_furnitureIndex.Length; i++){
			// -1 makes the first change press land on position 0, since (-1 + 1) % count is 0.
			m_furnitureIndex[i] = -1;
		}
		m_roomObj.SetActive(true);
		SelectType(HomeItemManager.FURNITURES_TYPE_BACKGROUND);
	}

	/// <summary>
	/// 模様替えUIの表示
	/// </summary>
	public void MoveIn()
	{
		m_roomObj.GetComponent<Animator>().Play("RoomIn_AN");
	}

	//ボタン押下
	private void ButtonClick(string name)
	{
		if(name == "back"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			m_homeItemManager.Focus(HomeItemManager.FURNITURES_TYPE_NONE);
			m_roomObj.GetComponent<Animator>().Play("RoomOut_AN");
			m_roomObj.SetActive(false);
			if(m_backCallback != null){
				m_backCallback();
			}
		}else if(name == "shop"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			m_roomShopDialog.Draw(delegate() {});
		}else if(name == "change"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			ChangeFurniture();
		}
	}

	//家具の種類ボタン
	private void TypeClick(int type)
	{
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		SelectType(type);
	}

	private void SelectType(int type)
	{
		m_selectType = type;
		m_homeItemManager.Focus(type);
	}

	//選択中の種類の、持っている家具
	private List<RoomData> GetOwnFurnitures(int type)
	{
		List<RoomData> list = new List<RoomData>();
		RoomResponse roomResponse = new RoomResponse();
		roomResponse.setData(m_roomMethodConnect.resultData);
		// Without a parsed list the result stays empty, and ChangeFurniture then does nothing.
		if(roomResponse.rresRsl != null){
			foreach(RoomData data in roomResponse.rresRsl){
				// Only rows of the wanted type with a non-zero rdGf are offered.
				if(data.rdRt == type && data.rdGf != 0){
					list.Add(data);
				}
			}
		}
		return list;
	}

	//次の持っている家具に置き換える
	private void ChangeFurniture()
	{
		List<RoomData> own = GetOwnFurnitures(m_selectType);
		if(own.Count == 0) {return;}
		// Wraps around the owned list: with 3 items, position 2 steps to (2 + 1) % 3 = 0. The list
		// is re-read on each press, so its length can differ between presses.
		int index = (m_furnitureIndex[m_selectType] + 1) % own.Count;
		m_furnitureIndex[m_selectType] = index;
		RoomData data = own[index];
		// The room is redrawn before the save request goes out, and connect gets no completion
		// handler, so nothing here reacts to the reply.
		m_homeItemManager.ChangeFurniture(data.rdRt, data.rdRi, null);

		//配置をサーバーに保存
		m_roomUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_roomUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_roomUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_roomUpdateMethodConnect.m_data.rudUt = 1;
		m_roomUpdateMethodConnect.m_data.rudRi = data.rdRi;
		m_roomUpdateMethodConnect.m_data.rudRt = data.rdRt;
		m_roomUpdateMethodConnect.m_data.rudRuc = data.rdRuc;
		m_roomUpdateMethodConnect.m_data.rudRc = 0;
		m_roomUpdateMethodConnect.m_data.iureqUf = 0;
		m_roomUpdateMethodConnect.connect(null, true);
	}
}
