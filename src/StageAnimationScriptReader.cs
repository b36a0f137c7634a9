/*
 * Parses a stage animation script text into an ordered list of StageAnimationScriptDataBase
 * objects and gathers the material, child asset and movie names the script refers to. Initialize
 * strips block comments and '[' characters, splits the text on ';', and hands each trimmed command
 * to CommandBranch, which picks a parser from the text before the first '('; an unknown keyword is
 * parsed as a bare simple animation. Most parsers split the command body on ']' into a target
 * list, a category list and a comma data part whose field 1 is the call time. Initialize must run
 * before the other public members, since it creates the lists they use, and Remove sets those
 * lists back to null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// ステージアニメーションのスクリプトを読み込むクラス。
/// </summary>
public class StageAnimationScriptReader {
    /// <summary>
    /// Each keyword must match the command text exactly up to its '(', letter case included,
    /// because CommandBranch compares them in a string switch.
    /// </summary>
    private const string COMMAND_SIMPLE_ANIMATION = "PlayAnimation";
    private const string COMMAND_SET_ACTIVE = "SetActive";
    private const string COMMAND_CHANGE_MATERIAL = "ChangeMaterial";
    private const string COMMAND_PLAY_MOVIE = "PlayMovie";
    private const string COMMAND_FOLLOW_TARGET = "FollowTarget";
    private const string COMMAND_ADD_CHILD = "AddChild";
    private const string COMMAND_SET_LIGHT_COLOR = "SetLightColor";
    private const string COMMAND_SET_CYALUME_COLOR = "SetCyalumeColor";
    private const string COMMAND_SET_CYALUME_PARAM = "SetCyalumeParam";
    private const string COMMAND_SET_POSITION = "SetPosition";
    private const string COMMAND_SET_LASER_PARAM = "SetLaserParam";
    private const string COMMAND_SET_LASER_COLOR = "SetLaserColor";
    private const string COMMAND_SET_LASER_MANAGER_PARAM = "SetLaserManagerParam";
    private const string COMMAND_SET_LASER_MANAGER_COLOR = "SetLaserManagerColor";
    private const string COMMAND_LASER_SLIDE = "LaserSlide";
    private const string COMMAND_LASER_SPREAD = "LaserSpread";
	private const string COMMAND_REMOVE_LASER_CONTROL = "RemoveLaserControl";
	private const string COMMAND_LASER_CONVERGENCE = "LaserConvergence";

	//スクリプトの各カラー成分の最大値
	private const int COLOR_PARAM_MAX = 255;

    /// <summary>
    /// Filled in script order; RemoveSpecifyData and InsertData both scan it as if ascending by
    /// _animation_time, so the script should list its commands in time order.
    /// </summary>
    private List<StageAnimationScriptDataBase> _animation_data;		//!< アニメーションスクリプトのデータ
    private float _dress_change_time;								//!< 衣装変更情報
    /// <summary>友人キャラクター出現セリフ１</summary>
    private float _friend_appeal_time_first;
    /// <summary>友人キャラクター出現セリフ２</summary>
    private float _friend_appeal_time_second;
	// マテリアル変更リスト (ロード用)
	private List<string> _material_name_list;

	/// <summary>
	/// Child asset names from AddChild commands in parse order; a name used twice appears twice.
	/// </summary>
	private List<string> _asset_name_list;

	/// <summary>
	/// Movie names from PlayMovie commands, duplicates kept as well.
	/// </summary>
	private List<string> _movie_name_list;


	//! コンストラクタ
    public StageAnimationScriptReader() {
    }


	//! 初期化
	public void Initialize(string script_text){
		//コメントを削除し、指定文字を削除
		string remove_comment = RemoveComment(script_text);
		// Removing ",[" first turns "[a,b],[c]" into "[a,b]c]" and the next line leaves "a,b]c]",
		// so ']' alone ends the target and category lists.
		remove_comment = remove_comment.Replace(",[", string.Empty);
		remove_comment = remove_comment.Replace("[", string.Empty);

		//全部行末の;を削除して読み込む
		string[] command = remove_comment.Split(';');

		//アニメーションスクリプトのデータクラスを初期化
		_animation_data = new List<StageAnimationScriptDataBase>();
		//マテリアル名リスト初期化
		_material_name_list = new List<string>();
		//アセット名リスト初期化
		_asset_name_list = new List<string>();
		// The name lists must exist before the loop below because the ChangeMaterial, AddChild and
		// PlayMovie parsers append to them while parsing; recreating them here also discards
		// everything from an earlier Initialize call.
		_movie_name_list = new List<string>();

		// The text after the last ';' is also handed on, often empty after trimming. It hits the
		// default branch, and that branch returns null when there are fewer than three ']' parts,
		// so nothing is added.
		for(int count=0; count<command.Length; count++){
			// A null result only skips the command, but a malformed command that reaches
			// float.Parse, int.Parse, bool.Parse or an index past the end throws, which ends
			// Initialize with the commands before it already added.
			StageAnimationScriptDataBase data = CommandBranch(command[count].Trim());
			//コマンドに対応した処理
			if(data != null){
				//アニメーションスクリプトのデータクラスにコマンドのデータを追加
				_animation_data.Add(data);
			}
		}
	}


	//! 削除
	public void Remove(){
		// Each list is cleared and then nulled; afterwards MaterialNameList returns null, while
		// GetDataLength, GetData, the other list properties, the time and category setters and
		// InsertData throw until Initialize runs again. A second call does nothing because of the
		// null checks.
		if(_material_name_list != null){
			_material_name_list.Clear();
			_material_name_list = null;
		}
		if(_asset_name_list != null){
			_asset_name_list.Clear();
			_asset_name_list = null;
		}
		if(_movie_name_list != null){
			_movie_name_list.Clear();
			_movie_name_list = null;
		}
		if(_animation_data != null){
			_animation_data.Clear();
			_animation_data = null;
		}
	}


	//! Data長を返す
	public int GetDataLength(){
		// Counts parsed commands only; a command whose parser returned null is not included.
		return _animation_data.Count;
	}


	//! 各リストを返してあげる
	public List<string> MaterialNameList{
		// Returns the reader's own list, so a caller's changes alter it, while the two properties
		// below build a fresh array with ToArray on each get.
		get{ return _material_name_list; }
	}
	public string[] AssetNameList{
		get{ return _asset_name_list.ToArray(); }
	}
	public string[] MovieNameList{
		get{ return _movie_name_list.ToArray(); }
	}


	//スクリプトの全てのアニメーションコマンドを指定時間だけシフトする
	public void SetOffsetTime(float offset_time){
		for(int command_count=0; command_count<_animation_data.Count; command_count++){
			// Adds the offset to every entry, e.g. 1.5 with an offset of 10 becomes 11.5; a
			// negative offset moves commands earlier, and their relative order is unchanged.
			_animation_data[command_count]._animation_time += offset_time;
		}
	}


	//スクリプトの全てのアニメーションコマンドの追加カテゴリを変更する
	public void SetAnimationCategory(int category){
		for(int command_count=0; command_count<_animation_data.Count; command_count++){
			// Every entry gets the same category; there is no per-command value.
			_animation_data[command_count]._animation_category = category;
		}
	}


	//! アニメーションスクリプトデータを返す
	public StageAnimationScriptDataBase GetData(int index){
		// Index must be in 0 to GetDataLength()-1, otherwise List indexing throws
		// ArgumentOutOfRangeException.
		return _animation_data[index];
	}


	//指定範囲のスクリプトを削除する(フリー用)
	public void RemoveSpecifyData(float first_time, float last_time){
		// Removes entries with first_time <= time <= last_time. With times 1,2,3,5 and a range of
		// 2 to 3, entry 1 is skipped, 2 and 3 are removed, and 5 ends the loop, leaving 1,5.
		// Because of the early break, the list must be in ascending time order for every entry in
		// the range to be found.
		for(int count=0; count<_animation_data.Count; count++){
			//超えてるまで飛ばす
			if(_animation_data[count]._animation_time < first_time){
				continue;
			}
			//この範囲なら削除
			if(_animation_data[count]._animation_time <= last_time){
				_animation_data.RemoveAt(count);
				// Stepping back keeps the loop on the element that shifted into the removed slot.
				count--;
				continue;
			}
			//この時点でbreak
			break;
		}
	}


	//アニメションスクリプトの好きな位置にコマンドを１つ挿入する(フリー用)
	public void InsertData(StageAnimationScriptDataBase add_data){
		// Inserts in front of the first entry with a strictly later time, so a new command lands
		// after every existing one with the same time: with times 1,2,2,3 and a new time of 2 it
		// goes to index 3, before the 3. If no entry is later, including on an empty list, the
		// command is appended and the same name bookkeeping follows.
		for(int count=0; count<_animation_data.Count; count++){
			if(_animation_data[count]._animation_time > add_data._animation_time){
				_animation_data.Insert(count, add_data);
				//状態加算
				if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_CHANGE_MATERIAL){
					_material_name_list.Add(((StageAnimationScriptDataChangeMaterial)add_data)._material_name);
				}else if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_ADD_CHILD){
					_asset_name_list.Add(((StageAnimationScriptDataAddChild)add_data)._child_name);
				}else if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_PLAY_MOVIE){
					_movie_name_list.Add(((StageAnimationScriptDataPlayMovie)add_data)._movie_name);
				}
				return;		//この時点でreturn
			}
		}
		//ここまで来てたら全然違う時間帯なので最後尾に登録
		_animation_data.Add(add_data);
		//状態加算
		if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_CHANGE_MATERIAL){
			_material_name_list.Add(((StageAnimationScriptDataChangeMaterial)add_data)._material_name);
		}else if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_ADD_CHILD){
			_asset_name_list.Add(((StageAnimationScriptDataAddChild)add_data)._child_name);
		}else if(add_data._data_type == StageAnimationScriptDataBase.DATA_TYPE_PLAY_MOVIE){
			_movie_name_list.Add(((StageAnimationScriptDataPlayMovie)add_data)._movie_name);
		}
	}

	#region read_private
	//取得したコマンドを解析して返す
	private StageAnimationScriptDataBase CommandBranch(string command_text){
		// Everything before the first '(' is the keyword. A leading newline or space would stop
		// it matching, so Initialize trims each command before passing it here.
		string command = command_text.Split('(')[0];

		switch(command){
			//シンプルアニメーション
			case COMMAND_SIMPLE_ANIMATION:
				// PlayAnimation is the keyworded form of the default layout and produces the same
				// StageAnimationScriptData once its header and ')' are removed.
				return GetDataSimpleAnimationKeyword(command_text);
			//オブジェクトの状態セット
			case COMMAND_SET_ACTIVE:
				return GetDataSetActive(command_text);
			//マテリアルの変更
			case COMMAND_CHANGE_MATERIAL:
				return GetDataChangeMaterial(command_text);
			//ムービー演奏
			case COMMAND_PLAY_MOVIE:
				return GetDataPlayMovie(command_text);
			//ターゲットフォロー
			case COMMAND_FOLLOW_TARGET:
				return GetDataFollowTarget(command_text);
			//子供を追加
			case COMMAND_ADD_CHILD:
				return GetDataAddChild(command_text);
			//ライトの色を設定
			case COMMAND_SET_LIGHT_COLOR:
				return GetDataSetLightColor(command_text);
			//サイリウムの色を設定
			case COMMAND_SET_CYALUME_COLOR:
				return GetDataSetCyalumeColor(command_text);
			//サイリウムのパラメータを設定
			case COMMAND_SET_CYALUME_PARAM:
				return GetDataSetCyalumeParam(command_text);
			//位置の設定
			case COMMAND_SET_POSITION:
				return GetDataSetPosition(command_text);
			//レーザーの描画パラメータ設定
			case COMMAND_SET_LASER_PARAM:
				return GetDataSetLaserParam(command_text);
			//レーザーの色設定
			case COMMAND_SET_LASER_COLOR:
				return GetDataSetLaserColor(command_text);
			//レーザーマネージャーの描画パラメータ設定
			case COMMAND_SET_LASER_MANAGER_PARAM:
				return GetDataSetLaserManagerParam(command_text);
			//レーザーマネージャーの色設定
			case COMMAND_SET_LASER_MANAGER_COLOR:
				return GetDataSetLaserManagerColor(command_text);
			//レーザーの移動設定
			case COMMAND_LASER_SLIDE:
				return GetDataLaserSlide(command_text);
			//レーザーの拡散設定
			case COMMAND_LASER_SPREAD:
				return GetDataLaserSpread(command_text);
			//レーザーコントローラーの削除
			case COMMAND_REMOVE_LASER_CONTROL:
				return GetDataRemoveLaserControl(command_text);
			//レーザーの収束設定
			case COMMAND_LASER_CONVERGENCE:
				return GetDataLaserConvergence(command_text);
			//デフォルトではシンプルアニメーションと認識する
			default:
				// Unknown keywords and text without '(' are parsed with the plain ']' layout; that
				// parser returns null unless the text holds at least two ']' characters, which is
				// how empty leftovers are skipped.
				return GetDataSimpleAnimation(command_text);
		}
	}

	//対象取得
	private string[] GetTargetObject(string target_string){
		// No trimming or empty-entry removal: "a,,b" gives three names with an empty middle one,
		// and an empty list text gives a single empty name.
		return target_string.Split(',');
	}

	//カテゴリ取得
	private string[] GetTargetCategory(string category_string){
		return category_string.Split(',');
	}


	//先頭と末尾を削除
	private string RemoveHeaderAndFooter(string command_text, string command_keyword){
		// Replace removes every "keyword(" occurrence and Remove then drops the last character,
		// expected to be the closing ')', so "SetActive(a]b],2,true)" becomes "a]b],2,true". This
		// depends on Initialize's Trim, because trailing whitespace would otherwise be dropped in
		// place of ')'.
		string remove_header = command_text.Replace(command_keyword + "(", string.Empty);
		return remove_header.Remove(remove_header.Length-1, 1);
	}

	//３次元座標上の位置を読み込んで返す
	private Vector3 ReadVector3(string[] data_text, int index){
		// This expects three consecutive comma fields, with '(' on the first and ')' on the last,
		// such as "(1.5" "0" "-2)". float.Parse uses the invariant culture, so '.' is the decimal
		// separator.
		return new Vector3 {
			x = float.Parse(data_text[index].Replace("(", string.Empty), CultureInfo.InvariantCulture),
			y = float.Parse(data_text[index+1], CultureInfo.InvariantCulture),
			z = float.Parse(data_text[index+2].Replace(")", string.Empty), CultureInfo.InvariantCulture),
		};
	}

	//スクリプトからRGBAカラーを読み込んで返す
	private Color ReadColor(string[] data_text, int index){
		// Reads four consecutive fields such as "(255" "128" "0" "255)" and divides each by 255,
		// giving r=1, g≈0.502, b=0, a=1; values above 255 give components above 1, as nothing
		// clamps them.
		return new Color {
			r = float.Parse(data_text[index].Replace("(", string.Empty), CultureInfo.InvariantCulture) / 255.0f,
			g = float.Parse(data_text[index+1], CultureInfo.InvariantCulture) / 255.0f,
			b = float.Parse(data_text[index+2], CultureInfo.InvariantCulture) / 255.0f,
			a = float.Parse(data_text[index+3].Replace(")", string.Empty), CultureInfo.InvariantCulture) / 255.0f,
		};
	}

	//! コメントを削除する
	private string RemoveComment(string text){
		string remove_comment = text;

		while(remove_comment.IndexOf("/*") != -1){
			int start = remove_comment.IndexOf("/*");
			int end = remove_comment.IndexOf("*/");
			if(end == -1){
				// Without a terminator the loop stops, leaving the open comment and everything
				// after it in the text to be parsed as commands.
				Debug.Log ("Parse error. Comment Termination is not found.");
				break;
			}
			remove_comment = remove_comment.Remove(start, end+2-start);
		}

		return remove_comment;
	}

	#endregion read_private

	#region get_data_method
	//シンプルアニメーションのデータを返す
	private StageAnimationScriptDataBase GetDataSimpleAnimation(string command_text){
		//対象リストに対するコマンドリストに分解
		string[] object_and_command = command_text.Split(']');

		// Serves the default branch, where command_text has no keyword. For "a,b]c],1.5,3" the ']'
		// split gives "a,b", "c" and ",1.5,3"; the data part splits to "", "1.5", "3", so field 0
		// is the empty text left by the comma after ']', field 1 the time and field 2 the state.
		string[] time_and_animation_id;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			time_and_animation_id = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//ひとかたまりのコマンドを配列に格納
		StageAnimationScriptData data = new StageAnimationScriptData();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SIMPLE_ANIMATION;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(time_and_animation_id[1], CultureInfo.InvariantCulture);
		//アニメーションステート番号
		data._animation_state = int.Parse(time_and_animation_id[2]);

		return data;
	}

	//! キーワードで呼び出されたシンプルアニメーションスクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataSimpleAnimationKeyword(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SIMPLE_ANIMATION);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');

		// Same layout and field indexes as GetDataSimpleAnimation once the "PlayAnimation(" header
		// and closing ')' are gone.
		string[] time_and_animation_id;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			time_and_animation_id = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//ひとかたまりのコマンドを配列に格納
		StageAnimationScriptData data = new StageAnimationScriptData();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SIMPLE_ANIMATION;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(time_and_animation_id[1], CultureInfo.InvariantCulture);
		//アニメーションステート番号
		data._animation_state = int.Parse(time_and_animation_id[2]);

		return data;
	}

	//アクティブ状態をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataSetActive(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_ACTIVE);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] time_and_state;

		if(object_and_command.Length >= 3){
			time_and_state = object_and_command[2].Split(',');
		}else{
			return null;
		}

		// bool.Parse accepts true or false in any letter case with surrounding spaces, so
		// "a]b],2,true" enables the targets and any other word throws FormatException.
		StageAnimationScriptDataSetActive data = new StageAnimationScriptDataSetActive();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_ACTIVE;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(time_and_state[1], CultureInfo.InvariantCulture);
		//有効/無効
		data._enable = bool.Parse(time_and_state[2]);

		return data;
	}

	//! マテリアル変更スクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataChangeMaterial(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_CHANGE_MATERIAL);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] time_and_material_name;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			time_and_material_name = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataChangeMaterial data = new StageAnimationScriptDataChangeMaterial();
		// The material name is recorded as soon as it is parsed, before the command is added to
		// the data list.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_CHANGE_MATERIAL;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(time_and_material_name[1], CultureInfo.InvariantCulture);
		//マテリアル名
		data._material_name = time_and_material_name[2];

		//マテリアルリストに追加
		_material_name_list.Add(data._material_name);

		return data;
	}

	//ターゲットフォローのスクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataFollowTarget(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_FOLLOW_TARGET);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] name_and_data;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			// Field 2 is copied into _target_type as plain text.
			name_and_data = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataFollowTarget data = new StageAnimationScriptDataFollowTarget();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_FOLLOW_TARGET;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(name_and_data[1], CultureInfo.InvariantCulture);
		//ターゲットタイプ
		data._target_type = name_and_data[2];

		return data;
	}

	//! ムービー演奏
	private StageAnimationScriptDataBase GetDataPlayMovie(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_PLAY_MOVIE);

		//,で分解
		string[] name_and_data = original.Split(',');

		//データ格納
		StageAnimationScriptDataPlayMovie data = new StageAnimationScriptDataPlayMovie();
		// PlayMovie has no target or category lists: the body splits on ',' only, so
		// "PlayMovie(2,clip,true)" gives time 2 from field 0, movie clip from field 1 and loop
		// from field 2, one index lower than the list-based commands.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_PLAY_MOVIE;
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(name_and_data[0], CultureInfo.InvariantCulture);
		//ムービー名
		data._movie_name = name_and_data[1];
		//ループフラグ
		data._loop = bool.Parse(name_and_data[2]);
		//ムービーリストに追加
		_movie_name_list.Add(data._movie_name);

		return data;
	}

	//! 子供追加スクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataAddChild(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_ADD_CHILD);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] name_and_data;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			name_and_data = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataAddChild data = new StageAnimationScriptDataAddChild();
		// Needs four data fields: "a]b],1.5,child,2" gives time 1.5, asset child and animation
		// number 2.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_ADD_CHILD;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(name_and_data[1], CultureInfo.InvariantCulture);
		//子供のアセット名
		data._child_name = name_and_data[2];
		//アニメーション番号
		data._animation_num = int.Parse(name_and_data[3]);
		//アセットリストに追加
		_asset_name_list.Add(data._child_name);

		return data;
	}

	//! ライト色設定スクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataSetLightColor(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_LIGHT_COLOR);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//文字列から格納
		List<string> value = new List<string>();
		List<Color> color = new List<Color>();
		//簡易的な操作として文字列内容から読み込んで分類する
		for(int count=0; count<data_text.Length; ){
			// A field containing '(' starts a four-field color and is consumed with the next
			// three; other fields go to value in order. For ",1.5,(255,128,0,255)" value holds ""
			// and "1.5" and one color is read from index 2, so value[1] is the time and color[0]
			// the color; with no parenthesised group, color[0] throws.
			if(data_text[count].IndexOf("(") != -1){
				//格納して４つ分スキップ
				color.Add(ReadColor(data_text, count));
				count += 4;
				continue;
			}
			//この時点では色じゃない為、文字列として格納
			value.Add(data_text[count]);
			//分類
			count++;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetLightColor data = new StageAnimationScriptDataSetLightColor();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LIGHT_COLOR;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(value[1], CultureInfo.InvariantCulture);
		//色
		data._color = color[0];

		return data;
	}

	//サイリウムの色設定スクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataSetCyalumeColor(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_CYALUME_COLOR);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//文字列から格納
		List<string> value = new List<string>();
		List<Color> color = new List<Color>();
		//簡易的な操作として文字列内容から読み込んで分類する
		for(int count=0; count<data_text.Length; ){
			// Same split into plain fields and color groups as GetDataSetLightColor; only the
			// first color group is stored.
			if(data_text[count].IndexOf("(") != -1){
				//格納して４つ分スキップ
				color.Add(ReadColor(data_text, count));
				count += 4;
				continue;
			}
			//この時点では色じゃない為、文字列として格納
			value.Add(data_text[count]);
			//分類
			count++;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetCyalumeColor data = new StageAnimationScriptDataSetCyalumeColor();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_CYALUME_COLOR;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(value[1], CultureInfo.InvariantCulture);
		//色
		data._color = color[0];

		return data;
	}

	//サイリウムのパラメータ設定スクリプトを読み込んで返す
	private StageAnimationScriptDataBase GetDataSetCyalumeParam(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_CYALUME_PARAM);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			// Needs ten data fields: 0 is the empty text before the first comma, 1 the time, 2 to
			// 8 the seven floats in field order and 9 the integer swing type; fewer fields throw
			// IndexOutOfRangeException.
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetCyalumeParam data = new StageAnimationScriptDataSetCyalumeParam();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_CYALUME_PARAM;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._wave_x = float.Parse(data_text[2], CultureInfo.InvariantCulture);
		data._wave_y = float.Parse(data_text[3], CultureInfo.InvariantCulture);
		data._wave_z = float.Parse(data_text[4], CultureInfo.InvariantCulture);
		data._wave_correction = float.Parse(data_text[5], CultureInfo.InvariantCulture);
		data._pitch = float.Parse(data_text[6], CultureInfo.InvariantCulture);
		data._delay = float.Parse(data_text[7], CultureInfo.InvariantCulture);
		data._bend = float.Parse(data_text[8], CultureInfo.InvariantCulture);
		data._swing_type = int.Parse(data_text[9]);

		return data;
	}

	//位置設定のスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataSetPosition(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_POSITION);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//文字列から格納
		List<string> value = new List<string>();
		List<Vector3> vector = new List<Vector3>();
		//簡易的な操作として文字列内容から読み込んで分類する
		for(int count=0; count<data_text.Length; ){
			// A '(' field starts a three-field vector, so ",2,(1.5,0,-2)" puts "" and "2" in value
			// and reads (1.5, 0, -2) from index 2, then count jumps three fields past it.
			if(data_text[count].IndexOf("(") != -1){
				//格納して３つ分スキップ
				vector.Add(ReadVector3(data_text, count));
				count += 3;
				continue;
			}
			//この時点ではベクトルじゃない為、文字列として格納
			value.Add(data_text[count]);
			//分類
			count++;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetPosition data = new StageAnimationScriptDataSetPosition();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_POSITION;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(value[1], CultureInfo.InvariantCulture);
		//位置
		data._position = vector[0];

		return data;
	}

	//レーザーの描画設定をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataSetLaserParam(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_LASER_PARAM);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			// Fields 2, 3 and 4 are start width, end width and length, e.g. ",1,0.1,0.5,20" gives
			// time 1 and widths 0.1 and 0.5 with length 20.
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetLaserParam data = new StageAnimationScriptDataSetLaserParam();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASER_PARAM;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._start_width = float.Parse(data_text[2], CultureInfo.InvariantCulture);
		data._end_width = float.Parse(data_text[3], CultureInfo.InvariantCulture);
		data._length = float.Parse(data_text[4], CultureInfo.InvariantCulture);

		return data;
	}

	//レーザーの色をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataSetLaserColor(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_LASER_COLOR);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//文字列から格納
		List<string> value = new List<string>();
		List<Color> color = new List<Color>();
		//簡易的な操作として文字列内容から読み込んで分類する
		for(int count=0; count<data_text.Length; ){
			if(data_text[count].IndexOf("(") != -1){
				//格納して４つ分スキップ
				color.Add(ReadColor(data_text, count));
				count += 4;
				continue;
			}
			//この時点では色じゃない為、文字列として格納
			value.Add(data_text[count]);
			//分類
			count++;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetLaserColor data = new StageAnimationScriptDataSetLaserColor();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASER_COLOR;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(value[1], CultureInfo.InvariantCulture);
		//色
		data._color = color[0];

		return data;
	}

	//レーザーマネージャーの描画設定をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataSetLaserManagerParam(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_LASER_MANAGER_PARAM);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			// Parsed exactly like GetDataSetLaserParam; only the data type and class differ.
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetLaserManagerParam data = new StageAnimationScriptDataSetLaserManagerParam();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASERMANAGER_PARAM;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._start_width = float.Parse(data_text[2], CultureInfo.InvariantCulture);
		data._end_width = float.Parse(data_text[3], CultureInfo.InvariantCulture);
		data._length = float.Parse(data_text[4], CultureInfo.InvariantCulture);

		return data;
	}

	//レーザーマネージャーの色をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataSetLaserManagerColor(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_SET_LASER_MANAGER_COLOR);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//文字列から格納
		List<string> value = new List<string>();
		List<Color> color = new List<Color>();
		//簡易的な操作として文字列内容から読み込んで分類する
		for(int count=0; count<data_text.Length; ){
			// Same color scan as GetDataSetLightColor.
			if(data_text[count].IndexOf("(") != -1){
				//格納して４つ分スキップ
				color.Add(ReadColor(data_text, count));
				count += 4;
				continue;
			}
			//この時点では色じゃない為、文字列として格納
			value.Add(data_text[count]);
			//分類
			count++;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataSetLaserManagerColor data = new StageAnimationScriptDataSetLaserManagerColor();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASERMANAGER_COLOR;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(value[1], CultureInfo.InvariantCulture);
		//色
		data._color = color[0];

		return data;
	}

	//レーザーの移動をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataLaserSlide(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_LASER_SLIDE);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataLaserSlide data = new StageAnimationScriptDataLaserSlide();
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASERSLIDE;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._slide_time = float.Parse(data_text[2], CultureInfo.InvariantCulture);
		// bool.Parse throws FormatException on anything but true or false.
		data._loop = bool.Parse(data_text[3]);

		return data;
	}

  	//レーザーの拡散をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataLaserSpread(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_LASER_SPREAD);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataLaserSpread data = new StageAnimationScriptDataLaserSpread();
		// Field 2 is the spread duration, e.g. ",3,0.5" gives time 3 and 0.5.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASERSPREAD;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._spread_time = float.Parse(data_text[2], CultureInfo.InvariantCulture);

		return data;
	}

  	//レーザーコントローラーの削除をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataRemoveLaserControl(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_REMOVE_LASER_CONTROL);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			// The data part still needs the leading comma and a time field; nothing after the time
			// is read.
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}

		//コマンドと設定データを格納
		StageAnimationScriptDataBaseObject data = new StageAnimationScriptDataBaseObject();
		// No dedicated class exists for this command, so the object-targeting base carries just
		// the lists, the time and the type.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_REMOVE_LASER_CONTROL;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);

		return data;
	}

  	//レーザーの収束をセットするスクリプトを読み込んで返す
	private StageAnimationScriptDataBaseObject GetDataLaserConvergence(string command_text){
		//コマンドのヘッダーを削除
		string original = RemoveHeaderAndFooter(command_text, COMMAND_LASER_CONVERGENCE);

		//対象リストに対するコマンドリストに分解
		string[] object_and_command = original.Split(']');
		string[] data_text;

		//配列長が3(対象リスト、カテゴリリスト、データ)未満ならエラー
		if(object_and_command.Length >= 3){
			data_text = object_and_command[2].Split(',');
		}else{
			return null;
		}
		
		//コマンドと設定データを格納
		StageAnimationScriptDataLaserConvergence data = new StageAnimationScriptDataLaserConvergence();
		// Field 2 is the convergence duration, read the same way as the spread duration.
		data._data_type = StageAnimationScriptDataBase.DATA_TYPE_SET_LASERCONVERGENCE;
		//対象名
		data._target_object = GetTargetObject(object_and_command[0]);
		//カテゴリ名
		data._target_category = GetTargetCategory(object_and_command[1]);
		//アニメーションの呼び出し時間
		data._animation_time = float.Parse(data_text[1], CultureInfo.InvariantCulture);
		//データ
		data._convergence_time = float.Parse(data_text[2], CultureInfo.InvariantCulture);

		return data;
	}
	#endregion get_data_method
}

/* EOF */
