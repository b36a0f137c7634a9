/*
 * Holds the named blocks of a stage control text: Read strips comments and splits the text into
 * ControlBlock objects through a new ControlParsing instance, and GetControlBlock then looks
 * blocks up by name, logging and returning null when Read has not run, Remove has cleared the
 * list, or no block matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージコントロールテキストを読み込むクラス。
/// </summary>
public class StageControlTextLoader {
    private List<ControlBlock> _block_list;

	//!	コンストラクタ
    public StageControlTextLoader() {
    }

	//! ステージコントロールテキストを読み込んで解析する
	public void Read(string control_text){
		ControlParsing parsin_controler = new ControlParsing();

		//コメント削除、ブロックリストを返してもらって格納
		_block_list = parsin_controler.SplitBlock(parsin_controler.RemoveComment(control_text));
	}

	//!	破棄
	public void Remove(){
		if(_block_list != null){
			_block_list.Clear();
			_block_list = null;
		}
	}

	//! 現在のブロックから指定したブロック名のコマンドブロックを返す
	public ControlBlock GetControlBlock(string block_name){
		//NULL参照してたらNULL返す
		if(_block_list == null){
			Debug.Log("Block List is not exist.");
			return null;
		}

		//ブロック名をチェック
		for(int count=0; count<_block_list.Count; count++){
			// Exact, case-sensitive comparison; with duplicate names the first block in list order
			// wins.
			if(_block_list[count]._block_name == block_name){
				return _block_list[count];
			}
		}

		//ここまで来たらブロック名が見つからない為、とりあえずNULL返す
		Debug.Log("Block Not Found : " + block_name);
		return null;
	}
}

/* EOF */
