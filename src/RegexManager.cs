/*
 * Builds regular expression strings and checks characters for validating user text. The pattern
 * strings are returned for callers to run; the surrogate helpers work on UTF-16 code units
 * directly.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Utility
{
	/// <summary>
	/// 入力チェック用の正規表現
	/// </summary>
	public static class RegexManager
	{
		/// <summary>
		/// 入力パターン
		/// </summary>
		public enum SearchPattern
		{
			//通常の文字入力（名前・コメント）
			STANDARD,
			//半角英数字のコード（フレンドID）
			EN_ALPHANUMERIC_CODE,
		}

		//パターンごとの使用できない文字
		private static readonly string[] NOT_COND = {
			//制御文字とタグ・エスケープに使われる文字
			@"[\x00-\x1F\x7F<>\\]",
			//英数字以外
			@"[^0-9a-zA-Z]",
		};

		//サロゲートペアの置き換え文字
		private const string SURROGATE_REPLACE = "＊";

		/// <summary>
		/// ワードのいずれかに一致する正規表現（空のワードは除く）
		/// </summary>
		public static string CalcRegexCond(string[] words)
		{
			List<string> list = new List<string>();
			foreach(string word in words){
				if(!string.IsNullOrEmpty(word)){
					// Escaping makes each word match literally; e.g. {"a.b", "", "c"} gives
					// (a\.b|c).
					list.Add(Regex.Escape(word.Trim()));
				}
			}
			//ワードが無い場合は何にも一致しない
			if(list.Count == 0) {return "(?!)";}
			return "(" + string.Join("|", list.ToArray()) + ")";
		}

		/// <summary>
		/// パターンで使用できない文字に一致する正規表現
		/// </summary>
		public static string CalcRegexNotCond(SearchPattern pattern)
		{
			// The enum value indexes NOT_COND directly, so both must keep the same order.
			return NOT_COND[(int)pattern];
		}

		/// <summary>
		/// サロゲートペア（絵文字など）が含まれているか
		/// </summary>
		public static bool IsContainSurrogate(string str)
		{
			if(string.IsNullOrEmpty(str)) {return false;}
			foreach(char c in str){
				if(char.IsSurrogate(c)) {return true;}
			}
			return false;
		}

		/// <summary>
		/// 空白（全角含む）だけの文字列か
		/// </summary>
		public static bool IsSpaceOnly(string str)
		{
			if(string.IsNullOrEmpty(str)) {return false;}
			foreach(char c in str){
				// char.IsWhiteSpace also covers the full-width space U+3000, not only ASCII
				// spaces.
				if(!char.IsWhiteSpace(c)) {return false;}
			}
			return true;
		}

		/// <summary>
		/// サロゲートペアを1つずつ「＊」に置き換える
		/// </summary>
		public static string CalcReplaceSurrogate(string str)
		{
			if(string.IsNullOrEmpty(str)) {return str;}
			StringBuilder sb = new StringBuilder(str.Length);
			for(int i = 0; i < str.Length; i++){
				// A lone surrogate half is replaced too, each by its own ＊; e.g. an emoji pair
				// followed by a stray low surrogate gives ＊＊.
				if(char.IsSurrogate(str[i])){
					sb.Append(SURROGATE_REPLACE);
					//上位と下位の組は1文字として扱う
					if(char.IsHighSurrogate(str[i]) && i + 1 < str.Length && char.IsLowSurrogate(str[i + 1])){
						i++;
					}
				}else{
					sb.Append(str[i]);
				}
			}
			return sb.ToString();
		}
	}
}
