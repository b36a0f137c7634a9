/*
 * Validates user-entered strings against a fixed sequence of rules: non-empty input, no surrogate
 * pairs, not only spaces, no match for a chosen RegexManager character pattern, and no word from a
 * forbidden-word list. Init decodes a UTF-16 byte array into CSV text and loads it into the shared
 * static ForbiddenRegex, so Init must run before any check. Every public method first tests the
 * shared init flag and returns false or string.Empty if it is unset. The bool methods report pass
 * or fail with a message. The Replace methods return the input, with the offending parts changed
 * to "*" when a rule fails.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Utility;

/// <summary>
/// 文字列のチェックを行うクラスです
/// このクラスはRegexManagerを使った、パターンチェック機能を持っています
/// </summary>
public class InputInspectManager
{
	/// <summary>
	/// 禁止ワードチェック用のクラス
	/// </summary>
	static private ForbiddenRegex m_forbiddenRegex;

	/// <summary>
	/// Shared by every check as the gate; it is set only by Init and is never cleared.
	/// </summary>
	static private bool isInit;

	static public bool IsInit
	{
		get {return isInit;}
		private set {isInit = value;}
	}

	/// <summary>
	/// Calling Init again replaces the matcher with one built from the new bytes.
	/// </summary>
	static public void Init(byte[] bytes)
	{
		// The flag is set before the matcher is built and loaded.
		IsInit = true;
		m_forbiddenRegex = new ForbiddenRegex();
		m_forbiddenRegex.SetCsvData(EncordBytesToStringUTF16(bytes));
	}


	/// <summary>
	/// byte配列をstringに変換(UTF16でエンコードしています)
	/// </summary>
	/// <param name="bytes"></param>
	/// <returns></returns>
	static private string EncordBytesToStringUTF16(byte[] bytes)
	{
			// "UTF-16" here is little-endian with two bytes per code unit, so the bytes 0x41 0x00
			// decode to "A"; an odd trailing byte does not form a full character.
			return Encoding.GetEncoding("UTF-16").GetString(bytes);
	}

	/// <summary>
	/// 基本的なチェックを行います
	/// 文字列が入力されているか
	/// サロゲートペアが含まれてないか
	/// スペース以外の文字が入力されているか
	/// </summary>
	/// <returns></returns>
	static public bool GeneralCheck(string str, out string message)
	{
		//初期化されていない場合はfalseが返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return false;
		}

		message = string.Empty;
		// Null and "" are both rejected here, before the RegexManager calls, which therefore never
		// receive null.
		if(string.IsNullOrEmpty(str))
		{
			message = "文字が入力されていません";
			return false;
		}

		if(RegexManager.IsContainSurrogate(str))
		{
			message = "使用できない文字が含まれています";
			return false;
		}

		if(RegexManager.IsSpaceOnly(str))
		{
			message = "スペースのみの入力は無効です";
			return false;
		}

		return true;
	}

	/// <summary>
	/// RegexManager.RegexPatternのパターンチェックを行います
	/// 使用される場合は、次の順番で使用して頂くのが良いかと思います。
	/// GeneralCheck->PatternCheck->forbiddenCheck
	/// パターンにマッチする文字列が入っていればfalseが返ります
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	static public bool PatternCheck(string str, out string message, RegexManager.SearchPattern pattern)
	{
		//初期化されていない場合はfalseが返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return false;
		}

		message = string.Empty;
		//RegexManagerライブラリを元に文字を作ります
		string regex = RegexManager.CalcRegexNotCond(pattern);

		//調べやすいように全文字を全角に変換して、パターンチェック
		regex = ConvertString.ConvertAll(regex);
		// A single match anywhere in str is enough to fail, and case is ignored for the match.
		if(Regex.IsMatch(str, regex, RegexOptions.IgnoreCase))
		{
			message = "使用できない文字が含まれています";
			return false;
		}
		return true;
	}

	/// <summary>
	/// 禁止文字一覧をもとに、禁止ワードリストが含まれているかチェックを行います。
	/// forbiddenWords(csv形式の文字列が入っているbyte配列)は、初期化時に値をセットしてください
	/// GeneralCheck->PatternCheck->forbiddenCheckで使用して頂けると良いかと思います。
	/// falseが返ってくると禁止文字チェットにひっかったことになります
	/// </summary>
	/// <param name="message"></param>
	/// <returns></returns>
	static public bool forbiddenCheck(string str, out string message)
	{
		//初期化されていない場合はfalseが返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return false;
		}

		message = string.Empty;
		List<string> matchWordList;
		List<List<string>> matchOtherList;
		// Pass or fail depends only on whether matchWordList is non-empty; the replaced string is
		// not returned from this method.
		string newStr = m_forbiddenRegex.CalcDetailAndReplaceWord(str, out matchWordList, out matchOtherList);
		if(matchWordList.Count > 0)
		{
			message = "禁止ワードが含まれています";
			return false;
		}

		return true;
	}



	/// <summary>
	/// GeneralCheckとほとんど同じです
	/// サロゲートペアがあれば「＊」に変換
	/// 使用できない文字が含まれない場合は、そのままの文字列が入ります
	/// 使用出来ない文字が含まれた場合は、サロゲートペアだけ「＊」に変換したものが返り値になります。
	/// </summary>
	/// <param name="str"></param>
	/// <param name="message"></param>
	/// <returns></returns>
	static public string GeneralCheckReplace(string str, out string message)
	{
		//初期化されていない場合は空が返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return string.Empty;
		}

		string returnStr = string.Empty;
		message = string.Empty;
		if(string.IsNullOrEmpty(str))
		{
			// Returns str itself, so null input comes back as null, while the uninitialized case
			// above returns string.Empty.
			returnStr = str;
			message = "文字が入力されていません";
			return returnStr;
		}

		if(RegexManager.IsContainSurrogate(str))
		{
			// The surrogate replacement is returned straight away, so the space-only rule is not
			// applied to this input.
			returnStr = RegexManager.CalcReplaceSurrogate(str);
			message = "使用できない文字が含まれています";
			return returnStr;
		}

		if(RegexManager.IsSpaceOnly(str))
		{
			returnStr = str;
			message = "スペースのみの入力は無効です";
			return returnStr;
		}

		// A passing input is returned unchanged, so a caller can compare the result with the input
		// to see that nothing was replaced.
		return str;
	}


	/// <summary>
	/// RegexManager.RegexPatternのパターンチェックを行い、pattrenと一致していれば「＊」に置換されます
	/// 使用される場合は、次の順番で使用して頂くのが良いかと思います。
	/// GeneralCheck->PatternCheckReplace->forbiddenCheckReplace
	/// pattrenにマッチする文字が含まれていなければ、元の文字列が入ります
	/// マッチするものが含まれた場合は、そのマッチした部分を「＊」に変えものが返り値になります。
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	static public string PatternCheckReplace(string str, out string message, RegexManager.SearchPattern pattern)
	{
		//初期化されていない場合は空が返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return string.Empty;
		}

		string returnStr = string.Empty;
		message = string.Empty;
		//RegexManagerライブラリを元に文字を作ります
		string regex = RegexManager.CalcRegexNotCond(pattern);

		//調べやすいように全文字を全角に変換して、パターンチェック
		regex = ConvertString.ConvertAll(regex);
		if(Regex.IsMatch(str, regex, RegexOptions.IgnoreCase))
		{
			// Each match, whatever its length, is replaced by a single "*".
			returnStr = Regex.Replace(str, regex, "*".ToString());
			message = "使用できない文字が含まれています";
			return returnStr;
		}

		return str;
	}

	/// <summary>
	/// 禁止文字一覧にある禁止ワードが含まれている場合は、「＊」に置換されます
	/// 使用される場合は、次の順番で使用して頂くのが良いかと思います。
	/// GeneralCheck->PatternCheckReplace->forbiddenCheckReplace
	/// forbiddenCheckにひっかかるような禁止ワードが含まれていなければ元の文字列が入ります
	/// ひっかかってしまうと、禁止ワードだけ「＊」に変わっているものが返ってきます
	/// </summary>
	/// <param name="message"></param>
	/// <returns></returns>
	static public string forbiddenCheckReplace(string str, out string message)
	{
		//初期化されていない場合は空が返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return string.Empty;
		}

		string returnStr = string.Empty;
		message = string.Empty;
		List<string> matchWordList;
		List<List<string>> matchOtherList;
		string newStr = m_forbiddenRegex.CalcDetailAndReplaceWord(str, out matchWordList, out matchOtherList);
		if(matchWordList.Count > 0)
		{
			returnStr = newStr;
			message = "禁止ワードが含まれています";
			return returnStr;
		}

		// With no forbidden word the original str is returned rather than newStr.
		return str;
	}


	/// <summary>
	/// Runs the GeneralCheck, PatternCheck and forbiddenCheck rules inline in that order and stops
	/// at the first failure, so message names only the earliest rule broken.
	/// </summary>
	static public bool AllCheck(string str, out string message, RegexManager.SearchPattern pattern)
	{
		//初期化されていない場合はfalseが返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return false;
		}

		message = string.Empty;
		//文字列が入力されているか
		if(string.IsNullOrEmpty(str))
		{
			message = "文字が入力されていません";
			return false;
		}

		//サロゲートペアが含まれていないか
		if(RegexManager.IsContainSurrogate(str))
		{
			message = "使用できない文字が含まれています";
			return false;
		}

		//スペースのみの文字じゃない（スペースだけは駄目している）
		if(RegexManager.IsSpaceOnly(str))
		{
			message = "スペースのみの入力は無効です";
			return false;
		}

		//パターンチェック用にパターンマッチ文字を作成
		string regex = RegexManager.CalcRegexNotCond(pattern);

		//パターンマッチ文字を全角に変更
		regex = ConvertString.ConvertAll(regex);

		//入力文字列と禁止文字と比較して、禁止文字にマッチしていないかチェック
		if(Regex.IsMatch(str, regex, RegexOptions.IgnoreCase))
		{
			message = "使用できない文字が含まれています";
			return false;
		}

		//禁止ワードチェック
		List<string> matchWordList;
		List<List<string>> matchOtherList;
		// This step runs only after the pattern check has passed, so the forbidden-word list is
		// searched only in strings that contain no pattern match.
		string newStr = m_forbiddenRegex.CalcDetailAndReplaceWord(str, out matchWordList, out matchOtherList);

		//マッチした文字を持っていたら、エラー
		if(matchWordList.Count > 0)
		{
			message = "禁止ワードが含まれています";
			return false;
		}

		return true;
	}

	/// <summary>
	/// 上から順番にチェックを行い、エラーがあった場合は「＊」に置き換えます。
	/// AllCheckで絶対に「＊」が出た時の同じ結果になる
	/// </summary>
	/// <param name="str"></param>
	/// <param name="message"></param>
	/// <param name="pattern"></param>
	/// <returns></returns>
	static public string AllCheckReplace(string str, out string message, RegexManager.SearchPattern pattern)
	{
		//初期化されていない場合は空が返ります
		if(IsInit == false)
		{
			message = string.Empty;
			return string.Empty;
		}
		// Only the first failing stage's replacement is applied: an input with both a surrogate
		// pair and a forbidden word comes back with only the surrogate replaced.
		string returnStr = string.Empty;
		message = string.Empty;
		//文字列が入力されているか
		if(string.IsNullOrEmpty(str))
		{
			returnStr = str;
			message = "文字が入力されていません";
			return returnStr;
		}

		//サロゲートペアが含まれていないか
		if(RegexManager.IsContainSurrogate(str))
		{
			returnStr = RegexManager.CalcReplaceSurrogate(str);
			message = "使用できない文字が含まれています";
			return returnStr;
		}

		//スペースのみの文字じゃない（スペースだけは駄目している）
		if(RegexManager.IsSpaceOnly(str))
		{
			returnStr = str;
			message = "スペースのみの入力は無効です";
			return returnStr;
		}

		//パターンチェック用にパターンマッチ文字を作成
		string regex = RegexManager.CalcRegexNotCond(pattern);

		//パターンマッチ文字を全角に変更
		regex = ConvertString.ConvertAll(regex);

		//入力文字列と禁止文字と比較して、禁止文字にマッチしていないかチェック
		if(Regex.IsMatch(str, regex, RegexOptions.IgnoreCase))
		{
			returnStr = Regex.Replace(str, regex, "*".ToString());
			message = "使用できない文字が含まれています";
			return returnStr;
		}

		//禁止ワードチェック
		List<string> matchWordList;
		List<List<string>> matchOtherList;
		// The search runs on the original str, which is unchanged at this point because every
		// earlier stage returned before changing it.
		string newStr = m_forbiddenRegex.CalcDetailAndReplaceWord(str, out matchWordList, out matchOtherList);

		//マッチした文字を持っていたら、エラー
		if(matchWordList.Count > 0)
		{
			returnStr = newStr;
			message = "禁止ワードが含まれています";
			return returnStr;
		}

		// Reaching here means every rule passed; the input is returned as given, with message left
		// empty.
		return str;
	}
}
