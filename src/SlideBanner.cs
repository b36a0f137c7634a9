/*
 * Runs an auto-advancing, swipe-driven banner carousel with page-indicator dots. Init must run
 * before SlideUpdate does anything: it stores the sprites and link ids, lays out the dots, and
 * derives left, center and right slots from the first two banner objects. Only two banner objects
 * are used. PageChange loads the next sprite into the off-screen one, a MOVE state slides both by
 * one slot over m_slideMoveEnd milliseconds, and then the two swap roles. Presses and swipes only
 * set flags, which SlideUpdate consumes while idle; a click while idle follows the current page's
 * link.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// スライドバナークラス
public class SlideBanner : MonoBehaviour {
	
	// 移動にかかる時間
	private int m_slideMoveStart = 0;
	/// <summary>
	/// Slide length in milliseconds; m_slideMoveStart counts the elapsed milliseconds of the
	/// current slide toward it.
	/// </summary>
	private int m_slideMoveEnd = 500;
	// スライドまでの時間(ミリ秒)
	public int m_slideTime = 2000;
	// スライド用変数
	private int m_slideTimeNow = 0;
	// 中央ページの座標
	public Vector3 m_pageCenterPos;
	// ページ表示用オブジェクト
	private int m_nowPage = 0;
	/// <summary>
	/// Page count, equal to the number of sprites given to Init; also the number of dots in use.
	/// </summary>
	private int m_maxPage = 0;
	public GameObject[] m_bannerSprite;
	public GameObject[] m_bannerNumObj;
	public Color m_selectColor = new Color(253.0f / 255.0f, 2.0f / 255.0f, 91.0f / 255.0f);
	public Color m_noSelectColor = new Color(104.0f / 255.0f, 104.0f / 255.0f, 104.0f / 255.0f);
	public float m_pageMoveX = 0.12f;
	private Sprite[] m_bannerSpriteData;
	/// <summary>
	/// Entry 0 names the banner object on screen and entry 1 the one receiving the next sprite;
	/// they are swapped after every slide.
	/// </summary>
	private int[] m_useBannerIndex;
	private int m_spriteDataIndex;
	private int m_spriteDataMax;
	private Vector3[] m_spriteBannerPos;
	/// <summary>
	/// Holds a BANNER_STATE as int; it stays LOAD from Start until Init, and the switch does
	/// nothing for LOAD.
	/// </summary>
	private int m_bannerState;
	/// <summary>
	/// -1 after a left swipe, 1 after a right swipe, 0 when none is pending.
	/// </summary>
	private int m_slideFlg;
	/// <summary>
	/// Set by a press on the banner; a pending swipe is acted on only while this is true.
	/// </summary>
	private bool m_tapFlg;
	// スライドバナーの状態
	private enum BANNER_STATE
	{
		LOAD,		// バナー情報を取得中
		NO_MOVE,	// 停止中
		MOVE_LEFT,	// 左に移動
		MOVE_RIGHT	// 右に移動
	}
	// バナー画像左右のBannerGameObject座標
	private enum SPRITE_BANNER_POS
	{
		LEFT,
		CENTER,
		RIGHT,
		MAX
	}

	private bool spriteSetCheck;

	private int[] m_linkId;
	private int[] m_subLinkId;
	private BGMEffectManager m_soundManager;
	private newsMethodConnect m_newsMethodConnect;
	private NewsResponse m_newsResponse;

	void Start () {
		m_newsMethodConnect = GameObject.Find ("Connect").GetComponent<newsMethodConnect> ();
		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
		
		m_bannerState = (int)BANNER_STATE.LOAD;
	}

	// 初期化
	public void Init(Sprite[] spriteData, int[] linkId, int[] subLinkId)
	{
		m_tapFlg = false;
		m_nowPage = 0;
		m_slideTimeNow = 0;
		m_slideFlg = 0;
		m_bannerSpriteData = spriteData;
		m_linkId = linkId;
		m_subLinkId = subLinkId;

		m_useBannerIndex = new int[2];
		// 初期化
		for (int i = 0; i < m_useBannerIndex.Length; i++) {
			m_useBannerIndex [i] = i;
		}

		// 全部とった時に何枚あるか
		m_spriteDataIndex = 0;
		m_spriteDataMax = m_bannerSpriteData.Length;

		// 表示するバナー数
		m_maxPage = m_spriteDataMax;

		// ページの位置更新
		Vector3 setPosNum = m_pageCenterPos;
		// Centers the row of dots: with 3 pages and m_pageMoveX 0.12, the first dot sits 0.12 left
		// of center, then center, then 0.12 right.
		setPosNum.x += m_pageMoveX / 2 * -1 * (m_spriteDataMax - 1);

		for (int i = 0; i < m_bannerNumObj.Length; i++) {
			if (i < m_spriteDataMax) {
				m_bannerNumObj [i].transform.localPosition = setPosNum;
				setPosNum.x += m_pageMoveX;
			} else {
				// SetPageObj colors a dot for every page, so Init expects no more sprites than
				// dots.
				m_bannerNumObj [i].SetActive (false);
			}
		}

		// バナー画像の座標を3パターン取得しておく
		Vector3 moveBannerPos = m_bannerSprite[1].transform.localPosition - m_bannerSprite[0].transform.localPosition;
		if (moveBannerPos.x < 0.0f) {
			moveBannerPos.x *= -1;
		}
		m_spriteBannerPos = new Vector3 [(int)SPRITE_BANNER_POS.MAX];
		m_spriteBannerPos [(int)SPRITE_BANNER_POS.LEFT] = m_bannerSprite [0].transform.localPosition - moveBannerPos;
		m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER] = m_bannerSprite [0].transform.localPosition;
		m_spriteBannerPos [(int)SPRITE_BANNER_POS.RIGHT] = m_bannerSprite [0].transform.localPosition + moveBannerPos;

		m_bannerState = (int)BANNER_STATE.NO_MOVE;

		// Only object 0 gets a sprite here; object 1 is filled by PageChange before each slide.
		m_bannerSprite [0].transform.GetComponent<SpriteRenderer>().sprite = m_bannerSpriteData [0];
		spriteSetCheck = false;

		// ページの表示更新
		SetPageObj();

		// Each Init call adds another pair of handlers to these events.
		transform.GetComponent<tk2dUIItem> ().OnClick += () => ButtonClick ("banner");
		transform.GetComponent<tk2dUIItem> ().OnDown += () => ButtonDown ("banner");
	}

	// スライド
	public void SlideUpdate()
	{
		if (m_bannerSpriteData != null) {
			
			// With zero or one sprite there is nothing to slide to, so timers and swipes are not
			// processed.
			if (m_spriteDataMax <= 1) {
				return;
			}

			// On the first call only, puts sprite 0 back on object 0 if its sprite is null.
			if (!spriteSetCheck) {
				if (m_bannerSprite [0].transform.GetComponent<SpriteRenderer> ().sprite == null) {
					m_bannerSprite [0].transform.GetComponent<SpriteRenderer> ().sprite = m_bannerSpriteData [0];
					spriteSetCheck = true;
				}else{
					spriteSetCheck = true;
				}
			}
			switch (m_bannerState) {
			// 移動していない
			case (int)BANNER_STATE.NO_MOVE:
				{
					// Idle time accumulates in whole milliseconds; after m_slideTime (2000 by
					// default) the banner advances left to the next page.
					m_slideTimeNow += (int)(Time.deltaTime * 1000);
					if (m_slideTimeNow >= m_slideTime) // 自動スライド
					{
						m_slideMoveStart = 0;
						PageChange (m_nowPage, m_nowPage + 1);
						m_bannerState = (int)BANNER_STATE.MOVE_LEFT;
					}
					// スワイプで前か次へ移動
					if (m_tapFlg) {
						if (m_slideFlg == -1) {
							m_slideMoveStart = 0;
							PageChange (m_nowPage, m_nowPage + 1);
							m_bannerState = (int)BANNER_STATE.MOVE_LEFT;
							m_tapFlg = false;
							m_slideFlg = 0;
						} else if (m_slideFlg == 1) {
							m_slideMoveStart = 0;
							PageChange (m_nowPage, m_nowPage - 1);
							m_bannerState = (int)BANNER_STATE.MOVE_RIGHT;
							m_tapFlg = false;
							m_slideFlg = 0;
						}
					}

					break;
				}
			// 左に移動
			case (int)BANNER_STATE.MOVE_LEFT:
				{
					m_slideMoveStart += (int)(Time.deltaTime * 1000);

					// With m_slideMoveEnd 500, the ratio is 0.5 after 250 ms and each banner has
					// moved half a slot.
					float setRatio = (float)m_slideMoveStart / (float)m_slideMoveEnd;

					Vector3 moveBannerPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.RIGHT] - m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
					if (moveBannerPos.x < 0.0f) {
						moveBannerPos.x *= -1;
					}

					// スライド中
					for (int cnt = 0; cnt < m_useBannerIndex.Length; cnt++) {
						Vector3 setPos = new Vector3();
						Vector3 moveLimitPos = new Vector3 ();
						if (cnt == 0) {
							setPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
							moveLimitPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.LEFT];
						} else if (cnt == 1) {
							setPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.RIGHT];
							moveLimitPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
						}
						// Each banner moves left by the ratio times one slot and is clamped at its
						// target, so overshoot on the last frame lands exactly on the slot.
						setPos.x -= moveBannerPos.x * setRatio;
						if (moveLimitPos.x > setPos.x) {
							setPos = moveLimitPos;
						}
						m_bannerSprite [m_useBannerIndex [cnt]].transform.localPosition = setPos;

					}

					// スライド終了時
					if (setRatio >= 1.0f) {
						// インデックスを反転する
						for (int i = 0; i < m_useBannerIndex.Length; i++) {
							// Swapping roles makes the banner now at center entry 0 for the next
							// slide.
							if (m_useBannerIndex [i] == 0) {
								m_useBannerIndex [i] = 1;
							} else if (m_useBannerIndex [i] == 1) {
								m_useBannerIndex [i] = 0;
							}
						}
						m_slideTimeNow = 0;
						m_bannerState = (int)BANNER_STATE.NO_MOVE;
					}
					// Flags set during a slide are cleared, so presses and swipes made while
					// moving have no effect.
					m_tapFlg = false;
					m_slideFlg = 0;
					break;
				}
			// 右に移動
			case (int)BANNER_STATE.MOVE_RIGHT:
				{
					m_slideMoveStart += (int)(Time.deltaTime * 1000);

					float setRatio = (float)m_slideMoveStart / (float)m_slideMoveEnd;

					Vector3 moveBannerPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.RIGHT] - m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
					if (moveBannerPos.x < 0.0f) {
						moveBannerPos.x *= -1;
					}

					// スライド中
					for (int cnt = 0; cnt < m_useBannerIndex.Length; cnt++) {
						Vector3 setPos = new Vector3();
						Vector3 moveLimitPos = new Vector3 ();
						// Mirror of MOVE_LEFT: the shown banner moves from CENTER toward RIGHT,
						// and the incoming one moves from LEFT to CENTER.
						if (cnt == 0) {
							setPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
							moveLimitPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.RIGHT];
						} else if (cnt == 1) {
							setPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.LEFT];
							moveLimitPos = m_spriteBannerPos [(int)SPRITE_BANNER_POS.CENTER];
						}
						setPos.x += moveBannerPos.x * setRatio;
						if (moveLimitPos.x < setPos.x) {
							setPos = moveLimitPos;
						}
						m_bannerSprite [m_useBannerIndex [cnt]].transform.localPosition = setPos;
					}

					// スライド終了時
					if (setRatio >= 1.0f) {
						// インデックスを反転する
						for (int i = 0; i < m_useBannerIndex.Length; i++) {
							if (m_useBannerIndex [i] == 0) {
								m_useBannerIndex [i] = 1;
							} else if (m_useBannerIndex [i] == 1) {
								m_useBannerIndex [i] = 0;
							}
						}
						m_slideTimeNow = 0;
						m_bannerState = (int)BANNER_STATE.NO_MOVE;
					}
					m_tapFlg = false;
					m_slideFlg = 0;
					break;
				}
			default:
				break;
			}
		}
	}

	// ページを移動させる
	void PageChange(int nowPage, int nextPage)
	{
		// ずれている分前に移動させる
		if (nextPage >= m_maxPage) {
			// Wraps around: with 4 pages, the next page after 3 is 0 and the previous page before
			// 0 is 3.
			nextPage = 0;
		}
		if (nextPage < 0) {
			nextPage = m_maxPage - 1;
		}

		// 次に表示する画像を登録しておく
		m_bannerSprite[ m_useBannerIndex[1] ].transform.GetComponent<SpriteRenderer> ().sprite = m_bannerSpriteData [nextPage];
		m_nowPage = nextPage;
		SetPageObj ();
	}

	// ページ送りの表示を更新する
	void SetPageObj()
	{
		// Greys every used dot, then highlights the current page's dot.
		for (int cnt = 0; cnt < m_maxPage; cnt++) {
			m_bannerNumObj [cnt].transform.GetComponent<tk2dSprite> ().color = m_noSelectColor;
		}
		m_bannerNumObj [m_nowPage].transform.GetComponent<tk2dSprite> ().color = m_selectColor;
	}

	// ボタンが押された
	void ButtonClick(string name)
	{
		if (name == "banner") {
			// Taps during a slide are ignored, because m_nowPage names the centered page only
			// while idle.
			if (m_bannerState == (int)BANNER_STATE.NO_MOVE) {
				Debug.Log ("banner");
				m_tapFlg = false;
				if (m_linkId != null) {
					m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
					// Both link arrays are indexed by page, so each needs at least m_maxPage
					// entries.
					int linkId = m_linkId [m_nowPage];
					int[] returnInit = SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange (linkId, m_subLinkId[m_nowPage]);
					// When the returned pair is NewsDialog with ClickOpen, the news dialog is
					// drawn here from m_newsMethodConnect.resultData.
					if (returnInit [0] == (int)GlobalManager.TransScene.NewsDialog && returnInit [1] == (int)GlobalManager.eTransLinkMode.ClickOpen) {
						m_newsResponse = new NewsResponse ();
						m_newsResponse.setData (m_newsMethodConnect.resultData);
						GameObject.Find ("Dialog_0101").GetComponent<NewsDialog> ().DrawDialog (m_newsResponse, null);
					}
				}
			}
		}
	}
	void ButtonDown(string name)
	{
		if (name == "banner") {
			// Only records the press; SlideUpdate decides whether a pending swipe follows.
			m_tapFlg = true;
		}
	}

	// スワイプ監視を開始(フィンガー)
	protected virtual void OnEnable()
	{
		// 監視対象にOnFingerSwipe関数を登録
		Lean.LeanTouch.OnFingerSwipe += OnFingerSwipe;
	}
	
	// スワイプ監視を終了(フィンガー)
	protected virtual void OnDisable()
	{
		// 監視対象を削除
		Lean.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}
	
	// フリック時の関数
	public void OnFingerSwipe(Lean.LeanFinger finger)
	{
		// ダイアログが開いていなかったら
		if(!SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg){
			// フリック量
			Vector2 setDelta = finger.SwipeDelta;
			
			// 左フリック
			if(setDelta.x < - Mathf.Abs(setDelta.y)){
				// A swipe counts as horizontal only when its x movement is larger than its y
				// movement; any other swipe leaves the flag as it was.
				m_slideFlg = -1;
			}
			// 右フリック
			if(setDelta.x > Mathf.Abs(setDelta.y)){
				m_slideFlg = 1;
			}
		}
	}

	/// <summary>
	/// When run as a coroutine, restores the first sprite on object 0 after sec seconds.
	/// </summary>
	IEnumerator waitSec(int sec)
	{
		yield return new WaitForSeconds (sec);
		m_bannerSprite [0].transform.GetComponent<SpriteRenderer> ().sprite = m_bannerSpriteData [0];
	}
}
