using UnityEngine;

//----------------------------------------------
//-- シーンリスト、シーンIDリスト管理.
//------------------------------------
//-- @date   2014/11/19
//----------------------------------------------
public static class SceneDataList{

	/**
	 * シーンIDテーブル
	 */
	public enum SCENE_ID{
		/// <summary>
		/// Each value indexes SCENE_NAME_LIST, so this enum and that array must keep the same order
		/// and length. A new scene goes into both at the same position.
		/// </summary>
		Title = 0,				// タイトル
		Game,					// ゲーム
		LiveStory,				// ライブストーリー
		Home,					// ホーム
		Idol,					// 腕時計
		StorySelect,			// ストーリー選択
		Gacha,					// ガチャ
		Menu,					// メニュー
		LoginBonus,				// ログインボーナスのシーン
		IdolProfile,			// アイドルプロフィール
		Friend,					// フレンド
		Report,					// レポート
		Ipic,					// アイピック
		Battle,					// バトル
		Shop,					// ショップ
		Item,					// アイテム
		Story,					// ストーリー
		GachaDirection,			// ガチャ演出
		Result,					// リザルト
		IdolTest,				// 適性検査
		DressImprove,			// 衣装強化
		Profile,				// プロフィール
		FirstCharaSelect,		// 最初のアイドルを選ぶシーン
		TutorialGame,			// チュートリアルのゲーム部分
		Opening,				// 最初のシーン
		PanelMission,			// パネルミッション
		BattleGame,				// バトルのゲーム部分.
		Maintenance,			// メンテナンスシーン. どこにも属さないやつ.
		Loading,				// ローディングシーン. どこにも属さないやつ.
		TutorialCharm,			// チュートリアルのちゃーまー
		Event,					// イベント
		Select,					// どこかを選択するシーン
	}

	/**
	 * シーン名リスト
	 */
	private static readonly string[] SCENE_NAME_LIST	= {
		 "Title",				// タイトル
		 "Game",				// ゲーム
		 "LiveStory",			// ライブストーリー
		 "Home",				// ホーム
		 "Idol",				// 腕時計
		 "StorySelect",			// ストーリー選択
		 "Gacha",				// ガチャ
		 "Menu",				// メニュー
		 "LoginBonus",			// ログインボーナスのシーン
		 "IdolProfile",			// アイドルプロフィール
		 "Friend",				// フレンド
		 "Report",				// レポート
		 "Ipic",				// アイピック
		 "Battle",				// バトル
		 "Shop",				// ショップ
		 "Item",				// アイテム
		 "Story",				// ストーリー
		 "GachaDirection",		// ガチャ演出
		 "Result",				// リザルト
		 "IdolTest",			// 適性検査
		 "DressImprove",		// 衣装強化
		 "Profile",				// プロフィール
		 "FirstCharaSelect",	// 最初のアイドルを選ぶシーン
		 "TutorialGame",		// チュートリアルのゲーム部分
		 "Opening",				// 最初のシーン
		 "PanelMission",		// パネルミッション
		 "BattleGame",			// バトルのゲーム部分
		 "Maintenance",			// メンテナンスシーン
		 "Loading",				// ローディングシーン
		 "TutorialCharm",		// チュートリアルのちゃーまー
		 "Event",				// イベント
		 "Select",				// どこかを選択するシーン
	};

	//------------------
	// シーンの名前を取得.
	//------------------
	public static string GetSceneName(SCENE_ID id){
		// A value cast from outside the enum's range throws IndexOutOfRangeException.
		return SCENE_NAME_LIST[(int)id];
	}

	//------------------
	// シーンの番号を取得.
	//------------------
	public static int GetSceneID(SCENE_ID id){
		// The number is the enum position, for example Home gives 3.
		return (int)id;
	}

}
