/*
 * Holds the fixed Japanese strings that dialogs display, each selected by a DialogTextIndex
 * member. The enum gives no explicit values, so its members are numbered 0, 1, 2 and onward in
 * declaration order. The static TextData array pairs with them only by position, so
 * TextData[(int)index] yields a member's string. Some entries are composite format strings with
 * {n:G}, {n:D} or {n:F2} placeholders to be filled through string.Format, while the rest can be
 * shown as they are. A separate TGS_TEXT string sits outside the array, so no enum value reaches
 * it, and although the class derives from MonoBehaviour, all its data is static and needs no
 * instance.
 */
using UnityEngine;

// ダイアログの文章を管理するデータ
public class DialogTextData : MonoBehaviour
{
	// ダイアログの文章の種類
	public enum DialogTextIndex : int
	{
		/// <summary>
		/// With int as the underlying type and no assigned values, this first member is 0 and
		/// selects TextData[0]. Each later member is one more than the one before, so inserting,
		/// removing or reordering a member shifts the string that every later member reaches unless
		/// TextData changes the same way.
		/// </summary>
		MUSIC_DOWN_CONFIRM,					// 楽曲をダウンロードしますか
		MUSIC_DOWN_WAIT,					// 楽曲をダウンロードしています
		DIALOG_FRIEND_RELEASE,				// フレンド解除しますか
		DIALOG_FAVORITE,					// お気に入り登録しますか
		DIALOG_FAVORITE_RELEASE,			// お気に入り解除しますか
		DIALOG_SEND_RELEASE,				// 送信中のフレンド申請を取り消しますか
		DIALOG_RECEPTION,					// フレンド申請を承認しますか
		DIALOG_RECEPTION_RELEASE,			// フレンド申請を拒否しますか
		DIALOG_FRIEND_MAX_PLAYER,			// あなたのフレンドが最大です
		DIALOG_FRIEND_MAX_OPPONENT,			// 相手のフレンドが最大です
		DIALOG_SEARCH_FLASE,				// 存在しないIDです
		DIALOG_IMPROVE_SHORTAGE,			// 改良ポイントが足りません
		/// <summary>
		/// The paired entry takes three arguments, joins the first two with an underscore, and puts
		/// a line break where this comment shows a bar. For example, "A", "B" and "C" give
		/// "A_BのアイドルランクがCになりました！" followed by the skill line. Supplying fewer than three arguments
		/// makes string.Format throw a FormatException.
		/// </summary>
		DIALOG_RANKUP_POWER,				// {0:G}_{1:G}のアイドルランクが{2:G}になりました！ | スキルレベルがアップしました！
		DIALOG_RANKUP_STORY,				// {0:G}_{1:G}のストーリーが開放されました
		DIALOG_DETAIL,						// ドレス詳細
		DIALOG_IMPROVE_CHECK,				// ドレスを改良しますか？
		DIALOG_IMPROVE,						// ドレス改良
		DIALOG_IMPROVE_LEVELFIVE,			// 5Lv上げる
		DIALOG_IMPROVE_LEVELLIMIT,			// 限界まで上げる
		DIALOG_IMPROVE_LEVELONE,			// 1lv上げる
		DIALOG_SELL,						// ドレスを売却して改良ポイントを獲得しますか？（コレクションボーナスは減少します）
		DIALOG_SELL_TITLE,					// ドレス売却
		DIALOG_SELL_WARNING,				// 売却したドレスは戻ってきません
		DIALOG_NEWS,						// お知らせ
		DIALOG_RANKUP_CONFIRMATION,			// アイテムとコインを消費してアイドル議員をランクアップさせますか？
		DIALOG_SORT_IPIC,					// 終了時間設定
		DIALOG_SORT_IPIC_SUB,				// リクエスト終了時間を変更しますか？
		DIALOG_SORT_COORD,					// この条件でコーディネートを変更しますか？
		DIALOG_SORT_COORD_SUBONE,			// 優先する属性
		DIALOG_SORT_COORD_SUBTWO,			// 優先するステータス
		DIALOG_SORT_COORD_TITLE,			// おすすめコーディネート
		DIALOG_SORT_DRESS,					// この条件でソートしますか？
		DIALOG_SORT_DRESS_SUBONE,			// 表示属性
		DIALOG_SORT_DRESS_SUBTWO,			// 優先するステータス
		DIALOG_SORT_DRESS_TITLE,			// ドレス一覧ソート
		DIALOG_SORT_IDOL,					// この条件でソートしますか？
		DIALOG_SORT_IDOL_SUBONE,			// 優先するステータス
		DIALOG_SORT_IDOL_TITLE,				// アイドル一覧ソート
		DIALOG_RANKUP_TITLE,				// アイドル試験確認
		/// <summary>
		/// The paired array entry puts a line break right after the placeholder, so the received
		/// item's name sits on its own line above the rest of the message.
		/// </summary>
		REPORT_ITEM_GET,					// {0:G}を受け取りました
		REPORT_ALLITEM_CHECK,				// プレゼントを全て受け取ります\nよろしいですか？
		/// <summary>
		/// The D format accepts only integer types. A count of 12 yields "アイテム 12個" followed by a
		/// line break and the rest of the sentence. Passing a float or a string for this
		/// placeholder makes formatting throw a FormatException instead of printing.
		/// </summary>
		REPORT_ALLITEM_GET,					// アイテム{0:D}個を受け取りました
		DIALOG_IDOLRANKUP,					// {0:G}のアイドルランクが{1:G}になりました！
		DIALOG_SKILLUP,						// スキルレベルがアップしました！
		DIALOG_STORY_MOVE,					// {0:G}のストーリーが解放されました
		DIALOG_SCORERANK_REWARD,			// スコアランク獲得報酬
		DIALOG_COMBORANK_REWARD,			// コンボランク獲得報酬
		DIALOG_CLERARANK_REWARD,			// クリアランク獲得報酬
		LIVESTORY_FEE_TITLE,				// 報酬一覧
		LIVESTORY_FEE_EASY,					// Easy
		LIVESTORY_FEE_NORMAL,				// Normal
		LIVESTORY_FEE_HARD,					// Hard
		LIVESTORY_FEE_INCIDENT,				// Incident
		/// <summary>
		/// What the dialog shows is the array entry at this position, not the English words in the
		/// inline comment. The array holds a Japanese title here.
		/// </summary>
		LIVESTORY_MUSIC_INFO_TITLE,			// Music Information
		LIVESTORY_RANKING_TITLE,			// Ranking
		DIALOG_USERLEVELUP,					// ユーザーレベルがアップしました！
		DIALOG_IDOLLEVELUP,					// {0:G}の絆レベルがアップしました！
		DIALOG_IDOLLEVELUP_STORYOPEN,		// {0:G}の新しいストーリーが開放されました！
		DIALOG_PLAYERLEVELUP_STORYOPEN,		// 新しいメインストーリーが開放されました！
		/// <summary>
		/// F2 rounds to exactly two decimal places. Arguments 1.5 and 2.25 produce
		/// "1.50%から2.25%になりました！", and 3 produces "3.00%". The array text begins with "絆アピール", which
		/// is shorter than the wording in this comment.
		/// </summary>
		DIALOG_APPEALRATE,					// 絆レベルアピール上昇率が{0:F2}%から{1:F2}%になりました！
		DIALOG_REQUEST,						// フレンド申請を行いますか？
		DIALOG_REQUEST_SENT,				// {0:G}さんにフレンド申請を行いました。
		DIALOG_ITEMGET_NAME,				// アイテム名
		DIALOG_ITEMGET_RECEIVE,				// 上記のアイテムを受け取りました
		DIALOG_SCENARIO_GET,				// シナリオが解放されました！
		DIALOG_MENU_WEB_CONNECT,			// ブラウザーを立ち上げてWebサイトに遷移します\nよろしいですか？
		DIALOG_WEB_TITLE_HELP,				// ヘルプ
		DIALOG_WEB_TITLE_POLLICY,			// 利用規約
		DIALOG_WEB_TITLE_REL,				// 権利表記
		DIALOG_SHOP_PRICE,					// 価格
		DIALOG_DONTBUY_ROOM,				// 購入できる家具はありません。
		DIALOG_TITLE_LIST,					// 称号一覧
		DIALOG_PROFILE_TITLE,				// プロファイル変更
		DIALOG_PROFILE_EXPLANATION,			// プロファイルを上記の内容に変更しますか?
		DIALOG_NAME_TITLE,					// 名前
		/// <summary>
		/// The character limit is filled in at runtime through an integer D placeholder. A value of
		/// 10 gives "10文字以内で入力してください", so the shown limit follows whatever number the caller
		/// passes.
		/// </summary>
		NUMBER_OF_CHARACTERS,				// {0:D}文字以内で入力してください
		DIALOG_PROFILE_COMMENT,				// コメント
		DIALOG_PROFILE_COLOR_TITLE,			// プロファイルの色
		DIALOG_GAME_TUTORIAL,				// リズムゲームの操作を練習しますか？
		DIALOG_GAME_TUTORIAL_REPLAY,		// もう一度今の練習を行いますか？ 
		DIALOG_IDOLNAME,					// {0:G}でよろしいですか?
		DIALOG_NAMEINPUT,					// 名前を入力してください
		/// <summary>
		/// The paired array entry has no fixed-count placeholder. The 10 is literal text, so it
		/// stays the same whatever limit NUMBER_OF_CHARACTERS is formatted with.
		/// </summary>
		DIALOG_NAMEINPUT_DESCRIPTION,		// 名前は10文字以内で入力してくださいない\n名前は後からでも変更することができます
		DIALOG_SORT_QUALITY,				// ライブクォリティ
		DIALOG_SORT_QUALITY_SUB,			// クオリティ設定
		DIALOG_GACHA_INFO,					// ドレス詳細
		DIALOG_GACHA_INFO_SUB1,				// レアリティ別提供割合
		DIALOG_GACHA_INFO_SUB2,				// 取得可能ドレス
		DIALOG_GO_TITLE_MESSAGE,			// タイトルに戻りますか?
		DIALOG_DIFFICULTYOPEN,				// 難易度{0:G}が解放されました！
		DIALOG_MUSICOPEN,					// 「{0:G}」が解放されました！
		DIALOG_UNITSTORYOPEN,				// 新しいユニットストーリーが解放されました！
		DIALOG_NEWSTORY,					// {0:G}のストーリーが解放されました！
		DIALOG_IMPROVEMENTLEVEL_UP,			// {0:G}の{1:G}を改良しました！
		DIALOG_IMPROVEMENTLEVEL_MAX,		// 改良レベルがMAXになりました
		/// <summary>
		/// This entry mixes formats. The first argument goes through G and may be any type, but the
		/// second must be an integer for D. The array text also drops the spaces around the plus
		/// sign, so "S" and 5 give "コレクションボーナスS+5！".
		/// </summary>
		DIALOG_IMPROVEMENT_BONUS,			// コレクションボーナス{0:G} + {1:D}
		DIALOG_PLAYERRANKUP,				// プレイヤーのランクがアップしました！
		DIALOG_PLAYERRANKUP_ADDITION,		// ルームショップに家具が追加されました！
		DIALOG_SORT_FRIEND_TITLE,			// フレンド一覧ソート
		DIALOG_SORT_FRIEND,					// この条件でソートしますか?
		DIALOG_SORT_GUEST_TITLE,			// ゲスト選択ソート
		DIALOG_SORT_GUEST,					// この条件でソートしますか?
		DIALOG_SORT_QUALITY_TITLE,			// クオリティ設定
		DIALOG_SORT_QUALITY_SET,			// この条件でクオリティ設定を変更しますか?
		/// <summary>
		/// Two arguments are needed here. The first can be any value shown through G, and the
		/// second is the integer point amount. For example, a name and 300 produce the name
		/// followed by "を売却しました", a line break, and "改良pt300pt取得しました".
		/// </summary>
		DIALOG_MESSAGE_SELL,				// {0:G}を売却しました\n改良ポイント{1:D}pt取得しました
		DIALOG_RETIRE,						// リタイヤしますか？\n使用した活力は戻りません。
		REPORT_PRESENT_SEND,				// 上記の報酬をプレゼントボックスに送りました。
		/// <summary>
		/// Although its comment runs over three source lines, this is one member with one array
		/// string. That string contains embedded line breaks, including a blank line from the
		/// doubled \n.
		/// </summary>
		DIALOG_TWITTER,						// Twitterアプリと連携して
											// 撮った写真をTwitterにアップしますか？\n\nTwitterに投稿すると
											// 1日1回のみ活力を全回復させることができます。
		DIALOG_POLLICY_CONFIRMATION,		// 利用規約に同意してアプリを開始しますか？
		DIALOG_ACCOUNT_LOCK,				// このアカウントはロックされています。\nお問い合わせにご連絡ください。
		/// <summary>
		/// Both placeholders use D, so both arguments must be integers. Values 5 and 2 render as
		/// "フレンドptを5pt入手しました" and, after a blank line, "あと2回グッドを送信することができます".
		/// </summary>
		DIALOG_GOOD_TRANSMISSION,			// グッドを送信しました！\nフレンドptを{0:D}pt入手しました\n\nあと{1:D}回グッドを送信することができます
		DIALOG_GOOD_SENT,					// このプレイヤーにはグッドを送信済みです
		DIALOG_CHOICEIDOL_ERROR,			// アイドルを選択してください
		DIALOG_NOT_RECEIVE_GIFTS,			// 所持数が限界に達しているため\nプレゼントが受け取れません
		DIALOG_RECOVERY,					// 桜ジェムまたはアイテムを利用して\n{0:G}を回復しますか？
		DIALOG_BUY_SAKURAJEM,				// 桜ジェムが足りません。\n桜ジェムを購入しますか？
		DIALOG_ITEM_NOT,					// 使用できるアイテムがありません。
		DIALOG_RIVAL_APPEAR,				// ライバル出現！
		DIALOG_JEM_BUY,						// 桜ジェム購入
		DIALOG_JEM_NUMBER,					// 桜ジェム      {0:D}個
		DIALOG_JEM_CHECK,					// 桜ジェムを{0:D}個使用して、{1:G}を全回復しますか
		/// <summary>
		/// The next three array entries are sentence pieces rather than whole messages. This
		/// member's string ends with a line break, and the following two continue the same
		/// sentence, so read alone each one is incomplete. Each of the first two takes one G
		/// argument.
		/// </summary>
		DIALOG_JEM_CAUTION1,				// {0:G}が残った状態で桜ジェムを使用した場合
		DIALOG_JEM_CAUTION2,				// 残っていた{0:G}を足した状態
		DIALOG_JEM_CAUTION3,				// で回復をします
		DIALOG_JEM_FULLRECOVERY,			// {0:G}が全回復しました
		DIALOG_ITEMGET_RECEIVE_FOLLOWING,	// 下記のアイテムを受け取りました。
		DIALOG_ITEM_USE_CHECK,				// 上記のアイテムを使用しますか？
		DIALOG_JEM_AHEAD_FREE,				// (無償桜ジェムから先に消費されます。)
		LIVESTORY_IDOLSELECT_TITLE,			// アイドル選択
		DIALOG_MAX_NUMBER,					// 最大所持数{0:D}個
		DIALOG_NOREDUCED_RECOVERY,			// {0:G}が減っていないので回復できません。
		DIALOG_PRACTICEEXIT_CONFIRMATION,	// 練習を終了しますか？
		DIALOG_SPECIALLIVE,					// スペシャルライブ！
		DIALOG_JEM_BUY_NUMBER,				// 桜ジェム{0:D}個購入
		DIALOG_WEB_TITLE_FAQ,				// よくある質問
		DIALOG_TAKEOVER_TITLE,				// 引き継ぎ設定
		/// <summary>
		/// The array text keeps the line break after the first clause and adds line breaks where
		/// this comment continues onto new source lines. The result is a four-line paragraph.
		/// </summary>
		DIALOG_TAKEOVER_CAUTION1,			// 引き継ぎを行うためには、\n更新ボタンを押して引き継ぎIDとパスワードを発行してください。
											// 引き継ぎ先の端末に引き継ぎIDとパスワードを設定することで、
											// 端末のデータを引き継ぐことができます。	
		DIALOG_TAKEOVER_CAUTION2,			// ※異なるプラットフォーム間では、有償桜ジェムを引き継ぐことができません。\n※引き継ぎIDとパスワードはメモ等で控え、大切に保管してください。\n※第三者への公開は、絶対に行わないでください。
		DIALOG_IDPASSWORD_INPUT,			// 引き継ぎIDとパスワードを入力してください。
		DIALOG_ID_TEXT,						// 引き継ぎID
		DIALOG_PASSWORD_TEXT,				// パスワード
		DIALOG_TAKEOVER_CAUTION1_SETTING,	// 更新ボタンを押すことで、引き継ぎIDとパスワードが更新されます。
											// 引き継ぎ先の端末に引き継ぎIDとパスワードを設定することで、
											// 端末のデータを引き継ぐことができます。
		DIALOG_TAKEOVER_START_CAUTION,		// 異なるプラットフォーム間では、\n有償桜ジェムを引き継ぐことができません。\nその場合でも、有償桜ジェムが消えてしまうわけではなく、\n元のプラットフォームに戻れば復活します。
		DIALOG_TAKEOVERIMPORTANT,			// 【重要】
		DIALOG_TAKEOVER_START_CAUTION_CHECK1,	// 端末のプレイデータを\n引き継ぐために、\nこの端末のプレイデータを\n初期化します。
		DIALOG_TAKEOVER_START_CAUTION_CHECK2,	// ※初期化した場合、この端末のプレイデータは消えてしまいます。\nこの端末のプレイデータを保存したい場合は、\nアプリ内で「引き継ぎ設定」を行ってください。
		/// <summary>
		/// The paired array entry uses a full stop where this comment shows a line break, so the
		/// warning shows on one line.
		/// </summary>
		DIALOG_CAUTION_SR_SALE,				// SR以上のドレスが選択されています\n売却したドレスは戻ってきません
		DIALOG_BUY_SAKURAJEM_2,				// 桜ジェムを購入しますか？
		DIALOG_SHORTAGE_SAKURAJEM,			// 桜ジェムが不足しています
		DIALOG_SHORTAGE_PAYSAKURAJEM,		// 有償桜ジェムが不足しています
		DIALOG_SAKURAJEM,					// 合計桜ジェム
		DIALOG_PAYSAKURAJEM,				// 有償桜ジェム
		DIALOG_TITLE_BACKLOG,				// バックログ
		DIALOG_GAME_OUT,					// ゲームが中断されました。
		/// <summary>
		/// The \n\n in the array entry leaves an empty line between the shortage notice and the
		/// hint below it. The same layout is used by the coin, rank-up item and supporter entries.
		/// </summary>
		DIALOG_SHORTAGE_FRIENDPOINT,		// フレンドポイントが不足しています\n\nフレンドポイントはライブ演説でフレンドを選ぶことで
											// より多く獲得することができます
		DIALOG_SHORTAGE_TICKET,				// チケットが不足しています
		DIALOG_SHORTAGE_COIN,				// コインが不足しています\n\nコインはバトル議事堂で対戦を行うことで手に入れることができます
		DIALOG_SHORTAGE_RANKUPITEM,			// ランクアップアイテムが不足しています\n\nランクアップアイテムはライブ演説を
											// クリアすることで手に入れることができます
		DIALOG_SHORTAGE_SUPPORTER,			// 支援者が不足しています\n\n支援者はライブ演説に支援者を増やしたいアイドル議員を
											// 参加させることで手に入れることができます
		DIALOG_COORDINATE_RANK_ACHIEVE,		// コーディネートランク{0:G}ランク達成
		DIALOG_COORDINATE_CUMULATIVE,		// 累計バトルポイント{0:D}以上
		DIALOG_RANKING_RANK_ACHIEVE,		// ランキングボーナス{0:G}効果
		DIALOG_UPPERLEVEL,					// ボーダー{0:D}位
		DIALOG_SCOREBONUS_INCREASE,			// アピールポイントとチャームボーナスが{0:D}%増加
		DIALOG_COORDINATERANK_REWARD_GET,	// コーディネートランク{0:G}獲得報酬
		DIALOG_COORDINATERANK_UP,			// コーディネートランクがアップしました
		DIALOG_COORDINATERANKING_JOIN,		// コーディネートランキングに参加できます
		DIALOG_TITLE_COORDINATERANK,		// コーディネートランク
		DIALOG_TITLE_RANKINGBONUS,			// ランキングボーナス
		DIALOG_GAME_REPLAYEND,				// リプレイを終了しますか？
		DIALOG_GAME_PVEND,					// PVを終了しますか？
		DIALOG_IMPROVE_MAX,					// これ以上改良することはできません
		DIALOG_APPLICATION_UPDATE,			// アプリケーションが更新されています
		DIALOG_CAPACITY_WARNING,			// 端末のディスク容量が不足しています。\n使用していないアプリや写真、動画を削除して\n容量を確保してください。
		DIALOG_CHANGE_DAY,					// 日付が変更されました
		/// <summary>
		/// The array string for this member is longer than its comment. It names the gem use and
		/// ends with a line break and a trailing clause. CAUTION5 supplies the words that follow.
		/// </summary>
		DIALOG_JEM_CAUTION4,				// 対戦バッジが残った状態で
		DIALOG_JEM_CAUTION5,				// それ以上は回復しません
		DIALOG_ACHIEVEREWARD_LIST,			// 獲得報酬一覧
		DIALOG_EVENTRANKING,				// イベントランキング
		/// <summary>
		/// Given the integer 1, this entry produces "1位". DIALOG_POINT just below it works the same
		/// way with the "pt" suffix.
		/// </summary>
		DIALOG_RANK,						// {0:D}位
		DIALOG_POINT,						// {0:D}pt
		DIALOG_EVENTPOINT,					// イベントPt
		DIALOG_ACHIEVEREWARD,				// 達成報酬
		DIALOG_TOTALPOINT_ACHIEVE,			// 累計獲得pt {0:D}達成
		/// <summary>
		/// Two integer arguments mark the lower and upper ends of the range. Arguments 1 and 10
		/// give "1位～10位". The code does not reorder them, so passing 10 and 1 prints the range
		/// backwards.
		/// </summary>
		DIALOG_RANKRANGE,					// {0:D}位～{1:D}位
		DIALOG_CURRENT_BORDER,				// 現在のボーダー
		DIALOG_EVENTSTORYOPEN,				// 新しいイベントストーリーが解放されました
		DIALOG_RANKCLEARLIVEOPEN,			// 新しい難易度{0:G} Sランククリアライブが解放されました
		DIALOG_DRESSINCREASE_CHECK,			// 桜ジェムを{0:D}個使用してドレスの所持数を増加しますか？
		DIALOG_DRESS_POSSESSION,			// ドレスの所持数
		DIALOG_DRESSINCREASE,				// ドレスの所持数が増加しました
		DIALOG_DRESSMYSET_ENTRY,			// マイセットに現在のドレスを登録しますか？
		DIALOG_DRESSHOME_ENTRY,				// ホーム用に現在のドレスを登録しますか？
		DIALOG_DRESSHOME,					// ホーム用ドレス
		/// <summary>
		/// The current and new entries each wrap one G argument, so the same template can label
		/// whatever value a caller passes. DIALOG_MYSET below takes an integer set number through
		/// D.
		/// </summary>
		DIALOG_CURRENT,						// 現在の{0:G}
		DIALOG_NEW,							// 新しい{0:G}
		DIALOG_MYSET,						// マイセット{0:D}
		DIALOG_DRESSCHANGE_CHECK,			// 素材を消費してドレスと交換を行いますか？
		DIALOG_DRESSCHANGE_TITLE,			// 交換ドレス
		DIALOG_MATERIAL_SHORTAGE,			// 素材が足りません
		DIALOG_MATERIAL_ITEM_CHANGE,		// 素材とアイテムが交換されました
		DIALOG_MATERIAL_UPPERLIMIT,			// これ以上交換はできません
		DIALOG_HOWTOPLAY_TITLE,				// 遊び方
		DIALOG_TREND_TITLE,					// トレンド
		DIALOG_HOMEDRESS_MESSAGE,			// ホーム用ドレスを設定しました
		DIALOG_DRESS_NOTSET,				// 選択されているドレスがありません
		DIALOG_DRESS_SETMAX,				// これ以上選択できません
		/// <summary>
		/// Like DIALOG_MESSAGE_SELL but without the name argument. It takes only the integer point
		/// total, so a call with 1200 reports "改良pt1200pt取得しました" after the line break.
		/// </summary>
		DIALOG_DRESS_ALLSELL,				// ドレスを一括売却しました\n改良ポイント{0:D}pt取得しました
		DIALOG_SUPPORT_REQUESTFINISH,		// サポート要請済みです
		DIALOG_SUPPORT_REQUESTCONFIRM,		// サポートして要請しますか？
		DIALOG__CONTENT_GETEVENTPOINT,		// 獲得イベントPt                 
		DIALOG__CONTENT_GETSUPPORTPOINT,	// 獲得サポートチケット
		DIALOG_SUPPORT_REQUESTLIST,			// サポート申請のリスト
		DIALOG_SUBDUEHISTORY,				// 討伐履歴
		DIALOG_ATTACKCONFIRM,				// アタック確認
		DIALOG_RAIDBOSSATTACKCONFIRM,		// このレイドボスにアタックしますか?
		DIALOG_ATTACKCONFIRM_CAUTION,		// ※初回時のみ討伐バッジの消費はありません
		DIALOG_SUBDUEHISTORY_NOT,			// 討伐履歴がありません
		DIALOG_SUPPORT_REQUEST_NOT,			// サポート申請がありません
		/// <summary>
		/// Its array entry follows the same pattern as CAUTION4: the gem-use clause, a line break
		/// and a trailing clause, with only the badge word changed.
		/// </summary>
		DIALOG_JEM_CAUTION6,				// 討伐バッジが残った状態で
		/// <summary>
		/// This final member has the value 220. Any member added after it reaches a string only if
		/// a matching string is appended at the end of TextData.
		/// </summary>
		DIALOG_FRIEND_SUPPORTREQUEST,		// フレンドにサポート要請しました
	}

	// ダイアログの文章の種類に紐付く文章
	public static string TGS_TEXT = "TGS版ではこの機能を遊ぶことはできません";
	/// <summary>
	/// Each position here matches the enum member with the same value, and nothing but order links
	/// the two. Indexing with a value outside the array's length throws an
	/// IndexOutOfRangeException. Entries containing braces must go through string.Format with at
	/// least as many arguments as their highest placeholder index plus one. Entries without braces
	/// can be shown directly, and some keep trailing spaces that appear as written.
	/// </summary>
	public static string[] TextData = {
		"楽曲をダウンロードしますか？",
		"楽曲をダウンロード中です",
		"フレンド解除しますか？",
		"お気に入り登録しますか？",
		"お気に入り解除しますか？",
		"送信中のフレンド申請を取り消しますか？",
		"フレンド申請を承認しますか？",
		"フレンド申請を拒否しますか？",
		"あなたのフレンドが最大です",
		"相手のフレンドが最大です",
		"存在しないIDです",
		"改良ポイントが不足しています",
		"{0:G}_{1:G}のアイドルランクが{2:G}になりました！\nスキルレベルがアップしました！",
		"{0:G}_{1:G}のストーリーが開放されました",
		"ドレス詳細",
		"ドレスを改良しますか？",
		"ドレス改良",
		"5Lv上げる",
		"限界まで上げる",
		"1Lv上げる",
		"ドレスを売却して改良ポイントを獲得しますか？（コレクションボーナスは減少します）",
		"ドレス売却",
		"売却したドレスは戻ってきません",
		"お知らせ",
		"アイテムとコインを消費してアイドル議員をランクアップさせますか？",
		"終了時間設定",
		"リクエスト終了時間を変更しますか？",
		"この条件でコーディネートを変更しますか？",
		"優先する属性",
		"優先するステータス",
		"おすすめコーディネート",
		"この条件でソートしますか？",
		"表示属性",
		"優先するステータス",
		"ドレス一覧ソート",
		"この条件でソートしますか？",
		"優先するステータス",
		"アイドル一覧ソート",
		"アイドル試験確認",
		"{0:G}\nを受け取りました",
		"プレゼントを全て受け取ります\nよろしいですか？",
		"アイテム {0:D}個\nを受け取りました",
		"{0:G}のアイドルランクが{1:G}になりました！",
		"スキルレベルがアップしました！",
		"{0:G}のストーリーが解放されました",
		"スコアランク{0:G}獲得報酬",
		"コンボランク{0:G}獲得報酬",
		"クリアランク{0:G}獲得報酬",
		"報酬一覧",
		"Easy",
		"Normal",
		"Hard",
		"Incident",
		"楽曲情報",
		"ランキング",
		"ユーザーレベルがアップしました！",
		"{0:G}の絆レベルがアップしました！",
		"{0:G}の新しいストーリーが開放されました！",
		"新しいメインストーリーが開放されました！",
		"絆アピール上昇率が{0:F2}%から{1:F2}%になりました！",
		"フレンド申請を行いますか？",
		"{0:G}さんにフレンド申請を行いました",
		"アイテム名",
		"上記のアイテムを受け取りました",
		"シナリオが解放されました！",
		"ブラウザーを立ち上げてWebサイトに遷移します\nよろしいですか？",
		"ヘルプ",
		"利用規約",
		"権利表記",
		"価格",
		"購入できる家具はありません",
		"称号一覧",
		"プロフィール変更",
		"プロフィールを上記の内容に変更しますか？",
		"名前",
		"{0:D}文字以内で入力してください",
		"コメント",
		"プロフィールの色",
		"リズムゲームの操作を練習しますか？",
		"もう一度今の練習を行いますか？ ",
		"{0:G}でよろしいですか？",
		"名前を入力してください",
		"名前は10文字以内で入力してください\n名前は後からでも変更ができます",
		"ライブクォリティ",
		"クオリティ設定",
		"ドレス詳細",
		"レアリティ別提供割合",
		"取得可能ドレス",
		"タイトルに戻りますか？",
		"難易度{0:G}が開放されました！",
		"「{0:G}」が解放されました！",
		"新しいユニットストーリーが解放されました！",
		"{0:G}の新しいストーリーが開放されました！",
		"{0:G}の{1:G}を改良しました！",
		"改良レベルがMAXになりました！",
		"コレクションボーナス{0:G}+{1:D}！",
		"プレイヤーのランクがアップしました！",
		"ルームショップに家具が追加されました！",
		"フレンド一覧ソート",
		"この条件でソートしますか？",
		"ゲスト選択ソート",
		"この条件でソートしますか？",
		"クオリティ設定",
		"この条件でクオリティ設定を変更しますか？",
		"{0:G}を売却しました\n改良pt{1:D}pt取得しました",
		"リタイヤしますか？\n使用した活力は戻りません",
		"上記の報酬をプレゼントボックスに送りました",
		"Twitterアプリと連携して\n撮った写真をTwitterにアップしますか？\n\nTwitterに投稿すると\n1日1回のみ活力を全回復させることができます",
		"利用規約に同意してアプリを開始しますか？",
		"このアカウントはロックされています\nお問い合わせにご連絡ください",
		"グッドを送信しました！\nフレンドptを{0:D}pt入手しました\n\nあと{1:D}回グッドを送信することができます",
		"このプレイヤーにはグッドを送信済みです",
		"アイドルを選択してください",
		"所持数が限界に達しています\nプレゼントを受け取ることができません",
		"桜ジェムまたはアイテムを利用して\n{0:G}を回復しますか？",
		"桜ジェムが不足しています\n桜ジェムを購入しますか？",
		"使用できるアイテムがありません",
		"ライバル出現！",
		"桜ジェム購入",
		"桜ジェム\u3000\u3000{0:D}個",
		"桜ジェムを{0:D}個使用して{1:G}を全回復しますか？",
		"{0:G}が残った状態で桜ジェムを使用した場合\n",
		"残っていた{0:G}を足した状態",
		"で回復をします",
		"{0:G}全回復しました",
		"下記のアイテムを受け取りました",
		"上記のアイテムを使用しますか？",
		"無償桜ジェムから先に消費されます",
		"アイドル選択",
		"最大所持数{0:D}個",
		"{0:G}が減ってないので回復できません",
		"練習を終了しますか？",
		"スペシャルライブ！",
		"桜ジェムを{0:D}個購入しました",
		"FAQ",
		"引き継ぎ設定",
		"引き継ぎを行うためには、\n更新ボタンを押して引き継ぎIDとパスワードを発行してください。\n引き継ぎ先の端末に引き継ぎIDとパスワードを設定することで\n端末のデータを引き継ぐことができます。",	
		"※異なるプラットフォーム間では有償桜ジェムは引き継ぐことができません\n※引き継ぎIDとパスワードはメモ等で控え、大切に保管してください\n※第三者への公開は絶対に行わないでください",
		"引き継ぎIDとパスワードを入力してください",
		"引き継ぎID",
		"パスワード",
		"更新ボタンを押すことで引き継ぎIDとパスワードが更新されます。\n引き継ぎ先の端末に引き継ぎIDとパスワードを設定することで\n端末のデータを引き継ぐことができます。",
		"異なるプラットフォームに引き継ぐ場合、\n有償桜ジェムは引き継ぐことができません。\nその場合でも有償桜ジェムが消えてしまうわけではなく、\n元のプラットフォームに戻れば復活します",
		"【重要】",
		"データ引き継ぎを行うために\nこの端末のプレイデータを初期化します。",
		"※初期化した場合、この端末のプレイデータは消えてしまいます。\nこの端末のプレイデータを保存したい場合は、\nアプリ内で「引き継ぎ設定」を行ってください。",
		"SR以上のドレスが選択されています。売却したドレスは戻って来ません",
		"桜ジェムを購入しますか？",
		"桜ジェムが不足しています",
		"有償桜ジェムが不足しています",
		"合計桜ジェム",
		"有償桜ジェム",
		"バックログ",
		"ゲームが中断されました ",
		"フレンドポイントが不足しています\n\nフレンドポイントはライブ演説で\nフレンドを選ぶことでより多く獲得することができます",
		"チケットが不足しています",
		"コインが不足しています\n\nコインはバトル議事堂で対戦を行うことで\n手に入れることができます",
		"ランクアップアイテムが不足しています\n\nランクアップアイテムはライブ演説を\nクリアする事で手に入れることができます",
		"支援者が不足しています\n\n支援者はライブ演説に支持者を増やしたい\nアイドル議員を参加させることで\n手に入れることができます",
		"コーディネートランク {0:G}ランク達成",
		"累計バトルポイント {0:D}以上",
		"ランキングボーナス {0:G}効果",
		"ボーダー {0:D}位",
		"アピールポイントとチャームボーナスが{0:D}%増加",
		"コーディネートランク {0:G}獲得報酬",
		"コーディネートランクがアップしました",
		"コーディネートランキングに参加できます",
		"コーディネートランク",
		"ランキングボーナス",
		"リプレイを終了しますか？",
		"PVを終了しますか？",
		"これ以上改良することはできません",
		"アプリケーションが更新されています",
		"端末のディスク容量が不足しています。\n使用していないアプリや写真、動画を削除して\n容量を確保してください",
		"日付が変更されました",
		"対戦バッジが残った状態で桜ジェムを使用した場合\n全回復しますが、",
		"それ以上は回復しません",
		"獲得報酬一覧 ",
		"イベントランキング",
		"{0:D}位",
		"{0:D}pt",
		"イベントPt",
		"達成報酬",
		"累計獲得pt {0:D}達成",
		"{0:D}位～{1:D}位",
		"現在のボーダー",
		"新しいイベントストーリーが解放されました！",
		"難易度{0:G}のSランククリアライブが解放されました！",
		"桜ジェムを{0:D}個使用してドレス所持数を増加しますか？",
		"ドレス所持数",
		"ドレス所持数増加しました",
		"マイセットに現在のドレスを登録しますか？",
		"ホーム用に現在のドレスを登録しますか？",
		"ホーム用ドレス",
		"現在の{0:G}",
		"新しい{0:G}",
		"マイセット{0:D}",
		"必要素材を消費してドレスと交換しますか？",
		"交換ドレス",
		"素材が足りません",
		"素材とアイテムを交換しました",
		"これ以上交換できません",
		"遊び方",
		"トレンド",
		"ホーム用ドレスを設定しました",
		"選択されているドレスがありません",
		"これ以上選択できません",
		"ドレスを一括売却しました\n改良pt{0:D}pt取得しました",
		"サポート要請済みです",
		"サポート要請しますか？",
		"獲得イベントpt",
		"獲得サポートチケット",
		"サポート要請リスト",
		"討伐履歴",
		"アタック確認",
		"このレイドボスにアタックしますか？",
		"※初回時のみ討伐バッジの消費はありません",
		"討伐履歴がありません",
		"サポート要請がありません",
		"討伐バッジが残った状態で桜ジェムを使用した場合\n全回復しますが、",
		"フレンドにサポート要請しました",
	};
}
