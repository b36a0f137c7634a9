/// <summary>
/// Screen headings and their subtitles, both looked up by TextIndex.
/// </summary>
public class MenuTitleTextData
{
    #region - enum - 
    /// <summary>
    /// Each member indexes both TitleText and SubTitleText, so both arrays must list entries in
    /// this same order. The compiler does not tie the arrays to the enum. Adding or reordering a
    /// member without updating both arrays shifts every later text, and a member past the array end
    /// throws IndexOutOfRangeException.
    /// </summary>
    public enum TextIndex
    {
        IDOL_PROF,          //アイドルプロフィール
        IDOL_RANKUP,        //アイドル試験
        UNITEDIT,           //ユニット編成
        /// <summary>
        /// Its title and subtitle contain {0:G}, so they must go through string.Format with one
        /// argument. The other entries have no placeholder.
        /// </summary>
        IDOL_COLLECTION,    //コレクション
        IDOL_DRESSLIST,     //ドレス一覧
        IDOL_DRESS_SELL,    //ドレス売却
        IDOL_DRESS_IMPROVE, //ドレス改良
        LIVE_GUESTMORD,     //ゲストモード選択
        LIVE_GUESTSELECT,   //エントリー
        LIVE_UNITCOORD,     //ユニットコーディネート
        STORY_IDOL,			// アイドルストーリー
        COORD,				// コーディネート
        MENU_ITEM,			// アイテム欄
        USERPROFILE, //プロフィール
        PRESENT_LIST, //プレゼント一覧
        FRIEND_FRIENDLIST, //フレンド
        FRIEND_SEND, //送信中の申請
        FRIEND_RECEPTION,//受信中の申請
        FRIEND_SEARCH, //プレイヤーID検索
        IPIC_PRIVATE, // プライベート
        IPIC_PUBLIC, // パブリック
        IPIC_REQUEST, // リクエスト
        ROOM,	     //ルーム
        ITEM,	     //アイテム確認
        ENTRY_SELECT,//対戦相手選択
    }
    #endregion
    
    #region - static - 

    //メインでっかいテキスト
    public static string[] TitleText = new string[]{
			"アイドルプロフィール",     //IDOL_PROF
			"アイドル試験",             //IDOL_RANKUP
			"ユニット編成",             //UNITEDIT
			"コレクション -{0:G}-",     //IDOL_COLLECTION
			"ドレス一覧",               //IDOL_DRESSLIST
			"ドレス売却",               //IDOL_DRESS_SELL
			"ドレス改良",               //IDOL_DRESS_IMPROVE
			"ゲストモード選択",         //LIVE_GUESTMORD
			"エントリー",               //LIVE_GUESTSELECT
			"ユニットコーディネート",   //LIVE_UNITCOORD
			"アイドルストーリー",		// STORY_IDOL
			"コーディネート",			// COORD
			"アイテム確認",				// MENU_ITEM,
			"プロフィール",             //USERPROFILE,
			"プレゼント一覧",           //PRESENT_LIST
			"フレンド",                 //FRIEND_FRIENDLIST
			"送信中の申請",             //FRIEND_SEND
			"受信中の申請",             //FRIEND_RECEPTION
			"プレイヤー検索",			//FRIEND_SEARCH
			"プライベート",				// IPIC_PRIVATE
			"パブリック",				// IPIC_PUBLIC
			"リクエスト",				// IPIC_REQUEST
			"ルーム",					//ROOM
			"アイテム確認",				// ITEM,
			"対戦相手選択",             //TIME/ENTRY_SELECT
	};
	//サブでっかいテキスト
	public static string[] SubTitleText = new string[]{
			"アイドルのプロフィールを確認できます",			//IDOL_PROF
			"アイドル議員をランクアップさせます",				//IDOL_RANKUP
			"ライブに出演するマイユニットを編成します",		//UNITEDIT
			"{0:G}の衣装コレクションを見ることが出来ます",	//IDOL_COLLECTION
			"所持しているドレスの一覧を見ることができます",	//IDOL_DRESSLIST
			"所持しているドレスを改良ポイントに交換できます",	//IDOL_DRESS_SELL
			"改良ポイントを使ってドレスを改良できます",		//IDOL_DRESS_IMPROVE
			"ライブに出演するゲストのモードを設定します",	//LIVE_GUESTMORD
			"ライブに出演するゲストを登録します",				//LIVE_GUESTSELECT
			"ライブに出演するアイドルと衣装を設定します",		//LIVE_UNITCOORD
			"アイドルのストーリーを閲覧することができます",		// STORY_IDOL
			"アイドルをコーディネートします",				// COORD
			"所持アイテムの確認をすることができます",		// MENU_ITEM,
			"プロフィール情報を表示します",				//USERPROFILE,
			"プレゼント一覧を確認することができます",		//PRESENT_LIST
			"フレンド情報を確認することができます",			//FRIEND_FRIENDLIST
			"送信中の申請を確認することができます",			//FRIEND_SEND
			"受信中の申請を確認することができます",			//FRIEND_RECEPTION
			"プレイヤーID検索をすることができます",      //FRIEND_SEARCH
			"アイドルから最近の状況を確認できます",		//IPIC_PRIVATE
			"アイドルの最近の状況を確認できます",			//IPIC_PUBLIC
			"アイドルにリクエストを送って報酬を獲得できます",	//IPIC_REQUEST
			"ルームの模様替えをします",					//ROOM
			"所持アイテムの確認をすることができます",		//ITEM,
			"対戦相手を選択してください",				//TIME /ENTRY_SELECT
	};
    #endregion
}
