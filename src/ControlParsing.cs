/*
 * Turns control text into named blocks. RemoveComment strips block comments and then line
 * comments. SplitBlock cuts the text at each brace pair: the text before '{' becomes the name and
 * the text inside becomes the content, both with line breaks and tabs removed and then trimmed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コントロールテキストの解析.
/// 書式: ブロック名{ コマンド; コマンド; ... } を並べたもの。コメントは /* */ と // (行末まで).
/// </summary>
public class ControlParsing
{
	//! コメントを削除する
	public string RemoveComment(string text)
	{
		string remove_comment = text;

		while(remove_comment.IndexOf("/*") != -1){
			int start = remove_comment.IndexOf("/*");
			int end = remove_comment.IndexOf("*/", start);
			if(end == -1){
				Debug.Log("Parse error. Comment Termination is not found.");
				break;
			}
			remove_comment = remove_comment.Remove(start, end+2-start);
		}

		while(remove_comment.IndexOf("//") != -1){
			int start = remove_comment.IndexOf("//");
			int end = remove_comment.IndexOf('\n', start);
			if(end == -1){
				end = remove_comment.Length;
			}
			// The newline itself is kept, so line breaks remain until RemoveIndent strips them.
			remove_comment = remove_comment.Remove(start, end-start);
		}

		return remove_comment;
	}

	//! 改行とタブを削除する
	public string RemoveIndent(string text)
	{
		return text.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty);
	}

	//! ブロックごとに分割する
	public List<ControlBlock> SplitBlock(string text)
	{
		List<ControlBlock> block_list = new List<ControlBlock>();
		int position = 0;

		while(true){
			int open = text.IndexOf('{', position);
			if(open == -1){
				break;
			}
			// The first '}' after the '{' closes the block, so braces are not nested.
			int close = text.IndexOf('}', open);
			if(close == -1){
				Debug.Log("Parse error. Block Termination is not found.");
				break;
			}

			ControlBlock block = new ControlBlock();
			// The name runs from the end of the previous block up to '{', so any text between
			// blocks becomes part of the next name.
			block._block_name = RemoveIndent(text.Substring(position, open - position)).Trim();
			block._control_text = RemoveIndent(text.Substring(open + 1, close - open - 1)).Trim();
			block_list.Add(block);

			position = close + 1;
		}

		return block_list;
	}
}
