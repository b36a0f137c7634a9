/*
 * Shows a reward dialog with up to four reward icons, a title chosen by dialog type and, for one
 * type, a point total. Start builds the four slots once, placing a pre-made item icon and a dress
 * icon under each. Draw then switches on each slot and the matching icon from the given data, and
 * DrawType wraps Draw to set the title, the icon row position and the point text. Draw raises the
 * shared g_dialogOpenCount and sets m_isOpen. The first button click afterwards lowers the count
 * and plays the closing animation, and only OK calls the stored callback.
 */
using UnityEngine;

public class EventGetItemDialog : MonoBehaviour
{
		//		ダイアログオブジェクト
		private GameObject [] m_dialogObj;

		//		アイテムアイコンオブジェクト
		private GameObject[] m_itemIconObj;

		//		ダイアログ種別
		public enum DIALOG_TYPE {
				/// <summary>
				/// DrawType takes the type as an int and compares it with these values cast to int,
				/// so their order sets the numbers callers pass: 0 for this one and 1 for the raid
				/// one.
				/// </summary>
				EVENT_ITEM_GET,			//		イベント取得
				RAID_ITEM_GET,			//		レイド取得
		};
		/// <summary>
		/// Number of icon slots. Start expects children I_ItemIcon1 through I_ItemIcon4 under
		/// W_Dialog/ItemObject, and Draw ignores any itemData entries past this count.
		/// </summary>
		private const int	ICON_MAX	= 4;

		/// <summary>
		/// Indexes into m_dialogObj; MAX is not a child but the length of that array.
		/// </summary>
		private enum DIALOG_OBJ {
				B_DialogOK,				//		〇
				B_DialogCancel,			//		×
				F_Title,				//		タイトル
				F_DialogText,			//		メッセージ
				EventPointObject,		//		所持pt表示物
				MAX,
		};

		//		SE
		private BGMEffectManager				m_soundManager;

		//		コールバック
		public delegate void onComplete ();
		/// <summary>
		/// Replaced on each Draw, null allowed, and called only from the OK branch of ButtonClick.
		/// </summary>
		private onComplete 						m_callback;

		/// <summary>
		/// True from Draw until the first click that ButtonClick handles.
		/// </summary>
		private bool							m_isOpen;

		void Start ()
		{
				//		ダイアログオブジェクト
				m_dialogObj						= new GameObject [(int)DIALOG_OBJ.MAX];
				// FindChild returns null for a missing path, so .gameObject throws here if the
				// dialog's hierarchy lacks any of these children.
				m_dialogObj [(int)DIALOG_OBJ.B_DialogOK]			= this.transform.FindChild ("W_Dialog/B_DialogOK").gameObject;
				m_dialogObj [(int)DIALOG_OBJ.B_DialogCancel]		= this.transform.FindChild ("W_Dialog/B_DialogCancel").gameObject;
				m_dialogObj [(int)DIALOG_OBJ.F_Title]				= this.transform.FindChild ("W_Dialog/F_Title").gameObject;
				m_dialogObj [(int)DIALOG_OBJ.F_DialogText]			= this.transform.FindChild ("W_Dialog/F_DialogText").gameObject;
				m_dialogObj [(int)DIALOG_OBJ.EventPointObject]		= this.transform.FindChild ("W_Dialog/EventPointObject").gameObject;

				// Both buttons go through ButtonClick, which tells them apart only by these
				// strings, so they must match the names compared there.
				m_dialogObj [(int)DIALOG_OBJ.B_DialogOK].GetComponent<tk2dUIItem>().OnClick += () => ButtonClick("ok");
				m_dialogObj [(int)DIALOG_OBJ.B_DialogCancel].GetComponent<tk2dUIItem>().OnClick += () => ButtonClick("cansel");

				//		サウンドマネージャー
				m_soundManager					= GameObject.Find ("SoundManager").GetComponent<BGMEffectManager>();

				//		プレファブ読み込み
				GameObject	objItemPrefab		= (GameObject)Resources.Load ("Prefabs/Icon/PR_ItemIcon");
				GameObject	objDressPrefab		= (GameObject)Resources.Load ("Prefabs/Icon/PR_DressIcon");

				//		アイテムアイコン
				m_itemIconObj					= new GameObject[ICON_MAX];
				// Each slot gets one item icon and one dress icon that last as long as this
				// object. Draw finds them by the names set here, ItemIcon and PR_DressIcon, so
				// renaming either breaks Draw.
				for (int i = 0; i < ICON_MAX; i++) {
						//		アイコン位置情報
						m_itemIconObj [i]		= this.transform.FindChild ("W_Dialog/ItemObject/I_ItemIcon" + (i + 1)).gameObject;

						//		アイテム
						GameObject	objItem		= Instantiate(objItemPrefab) as GameObject;
						objItem.name			= "ItemIcon";
						objItem.transform.SetParent(m_itemIconObj[i].transform);
						objItem.transform.localPosition	= new Vector3( 0.0f,0.0f,0.0f);
						objItem.transform.localScale		= new Vector3( 0.9f,0.9f,1.0f);

						//		衣装
						GameObject	objDress		= Instantiate(objDressPrefab) as GameObject;
						objDress.name				= "PR_DressIcon";
						objDress.transform.SetParent(m_itemIconObj[i].transform);
						// The dress icon sits 0.2 units lower than the item icon in the same slot;
						// both are scaled to 0.9.
						objDress.transform.localPosition	= new Vector3( 0.0f,-0.2f,0.0f);
						objDress.transform.localScale		= new Vector3( 0.9f,0.9f,1.0f);

				}

		}


		/// <summary>
		/// Draw the specified itemData and callback.
		/// </summary>
		/// <param name="itemData">Item data.</param>
		/// <param name="callback">Callback.</param>
		public void Draw (ItemData [] itemData, onComplete callback = null)
		{
				//		ボタンシールド表示カウントプラス
				SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
				// Draw reads the slot arrays built in Start, so Start must have run first. The
				// count raised above is lowered by whichever button is clicked first.
				m_isOpen = true;

				//		アニメーション開始
				transform.GetComponent<Animator> ().Play ("DialogIn_AN");

				//		コールバック保存
				m_callback	= callback;

				//		アイコン生成部分
				for (int i = 0; i < ICON_MAX; i++) {
						//		アイテム数が足りない場合は描画しない
						//		アイコン位置非表示
						m_itemIconObj [i].SetActive (false);

						//		各アイコンを非表示
						m_itemIconObj [i].transform.FindChild ("ItemIcon").gameObject.SetActive (false);
						// Every slot and both of its icons are hidden first, so slots from an
						// earlier Draw do not stay visible. itemData must not be null, because its
						// Length is read below.
						m_itemIconObj [i].transform.FindChild ("PR_DressIcon").gameObject.SetActive (false);

						//		アイコン生成
						if (i < itemData.Length) {
								// A null entry leaves its slot hidden. For example, with three
								// entries where the second is null, slots 0 and 2 show and slots 1
								// and 3 stay hidden.
								if (null != itemData [i]) {
										//		アイコン位置表示
										m_itemIconObj [i].SetActive (true);

										GameObject iconGameObject;
										// An idIt of 3 selects the dress icon and any other value
										// selects the item icon. Only the selected icon is
										// switched on; the other stays hidden from the reset
										// above.
										if(itemData [i].idIt == 3){

												//		衣装表示
												GameObject dressObject = m_itemIconObj [i].transform.FindChild ("PR_DressIcon").gameObject;
												m_itemIconObj [i].transform.FindChild ("PR_DressIcon").gameObject.SetActive (true);	

												dressObject.GetComponent<DressIconManager> ().Init (itemData [i]);
												dressObject.GetComponent<DressIconManager> ().LoadStartItemData(null);
												dressObject.GetComponent<DressIconManager> ().DrawItem (true);
										}else{
												//		アイテム表示
												iconGameObject = m_itemIconObj [i].transform.FindChild ("ItemIcon").gameObject;
												m_itemIconObj [i].transform.FindChild ("ItemIcon").gameObject.SetActive (true);


												iconGameObject.GetComponent<ItemIconManager>().Init(false);
												iconGameObject.GetComponent<ItemIconManager>().LoadIcon(itemData[i],null,true);
										}


								}
						}
				}
		}


		/// <summary>
		/// ダイアログタイプ毎の表示.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="itemData">Item data.</param>
		/// <param name="point">Point.</param>
		/// <param name="callback">Callback.</param>
		public void DrawType (int type, ItemData [] itemData, int point = 0, onComplete callback = null)
		{
				//		表示はdrawに任せる
				Draw (itemData, callback);

				//	ポイント箇所非表示
				m_dialogObj [(int)DIALOG_OBJ.EventPointObject].SetActive (false);

				// This switch runs after Draw and sets only the title, the icon row position and
				// the point display. A type that matches neither case keeps the previous title and
				// row position and leaves the point display hidden.
				switch (type) {
				// Event rewards: the icon row is placed at y 0.03 and no point display is shown.
				case (int)DIALOG_TYPE.EVENT_ITEM_GET:
						//		ダイアログタイトル
						SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite (m_dialogObj [(int)DIALOG_OBJ.F_Title].GetComponent<tk2dSprite> (), "Dialog_TitleEventReward_F", string.Empty);

						//		アイコン配置座標
						transform.FindChild ("W_Dialog/ItemObject").localPosition	= new Vector3 (0.0f,  0.03f, 0.0f);

						break;
				// Raid rewards: the icon row is placed at y -0.198 and the point display is shown
				// with the total as text. For example, point 250 gives 250pt.
				case (int)DIALOG_TYPE.RAID_ITEM_GET:
						//		ダイアログタイトル
						SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite (m_dialogObj [(int)DIALOG_OBJ.F_Title].GetComponent<tk2dSprite> (), "Dialog_SubdueReward_F", string.Empty);

						//		アイコン配置座標
						transform.FindChild ("W_Dialog/ItemObject").localPosition	= new Vector3 (0.0f, -0.198f, 0.0f);

						//		ポイント箇所表示
						m_dialogObj [(int)DIALOG_OBJ.EventPointObject].SetActive (true);

						//		ポイント配置
						m_dialogObj [(int)DIALOG_OBJ.EventPointObject].transform.FindChild ("F_Text").GetComponent<TextMesh> ().text = "" + point + "pt";

						break;
				}
		}



		/// <summary>
		/// ボタンクリック
		/// </summary>
		/// <param name="name">Name.</param>
		private void ButtonClick (string name)
		{

				// Clicks before any Draw, or after this dialog has already closed, do nothing.
				if (!m_isOpen) {
						return;
				}
				m_isOpen = false;

				// Both buttons lower g_dialogOpenCount, matching the single increment in Draw.
				// Only the first click after Draw does so; later clicks return above.
				if (name == "ok") {

						//		ボタンシールド表示カウントマイナス
						SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;

						//		アニメーション開始
						transform.GetComponent<Animator> ().Play ("DialogOut_AN");

						//		SE
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);

						//		呼んだ側でダイアログ化する
						if (null != m_callback) {
								// The callback runs after the count is lowered and the out
								// animation has started, so code it opens sees the count already
								// decremented.
								m_callback ();
						}
				} else if (name == "cansel") {

						//		ボタンシールド表示カウントマイナス
						SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;

						//		アニメーション開始
						transform.GetComponent<Animator> ().Play ("DialogOut_AN");

						//		SE
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (3), false, 100, 0);
				}
		}
}
