/*
 * Normalises Japanese text one character at a time. ConvertAll turns full-width digits and Latin
 * letters into half-width, then half-width katakana into full-width, then hiragana into katakana.
 * The half-width step uses CombineSonant to fold a base kana and a following voiced or semi-voiced
 * mark into one character. DeleteSonantENKatakanaEx removes exactly those folded marks and records
 * them by position, and ConvertSonantENKatakana puts them back. Text edited at the positions of
 * the converted string can therefore be mapped back onto the original.
 */
using System.Collections.Generic;
using System.Text;

namespace Utility
{
	/// <summary>
	/// 文字列の全角半角・カタカナ変換
	/// ConvertAllは1文字を1文字に変換し、半角カタカナと濁点・半濁点の組だけを1文字にまとめる。
	/// DeleteSonantENKatakanaExはその濁点・半濁点だけを取り除くので、両者の文字位置は一致する。
	/// </summary>
	public static class ConvertString
	{
		//半角カタカナ（U+FF61～U+FF9F）に対応する全角文字
		private const string EN_KATAKANA = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
		/// <summary>
		/// The two tables are parallel: the half-width character at an index maps to the full-width
		/// character at the same index.
		/// </summary>
		private const string EM_KATAKANA = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
		//半角の濁点・半濁点
		private const char EN_SONANT = 'ﾞ';
		private const char EN_SEMI_SONANT = 'ﾟ';
		//濁点・半濁点の付く文字
		private const string SONANT_BASE = "カキクケコサシスセソタチツテトハヒフヘホ";
		private const string SEMI_SONANT_BASE = "ハヒフヘホ";

		/// <summary>
		/// 全ての変換（全角英数→半角英数、半角カタカナ→全角カタカナ、ひらがな→カタカナ）
		/// </summary>
		public static string ConvertAll(string str)
		{
			if(string.IsNullOrEmpty(str)) {return str;}
			return ConvertHiraganaToKatakana(ConvertENKatakanaToEM(ConvertEMToEN(str)));
		}

		/// <summary>
		/// 全角英数字を半角英数字に変換
		/// </summary>
		public static string ConvertEMToEN(string str)
		{
			if(string.IsNullOrEmpty(str)) {return str;}
			StringBuilder sb = new StringBuilder(str.Length);
			foreach(char c in str){
				if((c >= '０' && c <= '９') || (c >= 'Ａ' && c <= 'Ｚ') || (c >= 'ａ' && c <= 'ｚ')){
					// Full-width ASCII forms lie 0xFEE0 above their half-width ones. For example
					// 'Ａ' (U+FF21) minus 0xFEE0 is 'A' (U+0041).
					sb.Append((char)(c - 0xFEE0));
				}else{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// ひらがなをカタカナに変換
		/// </summary>
		public static string ConvertHiraganaToKatakana(string str)
		{
			if(string.IsNullOrEmpty(str)) {return str;}
			StringBuilder sb = new StringBuilder(str.Length);
			foreach(char c in str){
				if((c >= 'ぁ' && c <= 'ゖ') || c == 'ゝ' || c == 'ゞ'){
					// Katakana lies 0x60 above hiragana. For example 'あ' (U+3042) becomes 'ア'
					// (U+30A2).
					sb.Append((char)(c + 0x60));
				}else{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 半角カタカナを全角カタカナに変換（濁点・半濁点は前の文字とまとめる）
		/// </summary>
		public static string ConvertENKatakanaToEM(string str)
		{
			if(string.IsNullOrEmpty(str)) {return str;}
			StringBuilder sb = new StringBuilder(str.Length);
			for(int i = 0; i < str.Length; i++){
				int index = EN_KATAKANA.IndexOf(str[i]);
				if(index < 0){
					sb.Append(str[i]);
					continue;
				}
				char em = EM_KATAKANA[index];
				if(i + 1 < str.Length){
					char sonant = CombineSonant(em, str[i + 1]);
					if(sonant != '\0'){
						em = sonant;
						// Skips the mark that was just folded in, so 'ｶ' followed by 'ﾞ' yields a
						// single 'ガ'.
						i++;
					}
				}
				sb.Append(em);
			}
			return sb.ToString();
		}

		/// <summary>
		/// 半角カタカナに付いた濁点・半濁点を取り除く
		/// 取り除いた記号は、残った文字の位置をキーにして返す
		/// </summary>
		public static string DeleteSonantENKatakanaEx(string str, out Dictionary<int, string> sonantDictionary)
		{
			sonantDictionary = new Dictionary<int, string>();
			if(string.IsNullOrEmpty(str)) {return str;}
			StringBuilder sb = new StringBuilder(str.Length);
			for(int i = 0; i < str.Length; i++){
				sb.Append(str[i]);
				int index = EN_KATAKANA.IndexOf(str[i]);
				if(index >= 0 && i + 1 < str.Length && CombineSonant(EM_KATAKANA[index], str[i + 1]) != '\0'){
					// The key is the index of the kept base character in the output. For example
					// "ｶﾞｲ" gives "ｶｲ", with key 0 mapped to "ﾞ".
					sonantDictionary.Add(sb.Length - 1, str[i + 1].ToString());
					i++;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// DeleteSonantENKatakanaExで取り除いた濁点・半濁点を元に戻す
		/// 伏せ字にされた文字に付いていたものは伏せ字にする
		/// </summary>
		public static string ConvertSonantENKatakana(string str, string replace, Dictionary<int, string> sonantDictionary)
		{
			if(string.IsNullOrEmpty(str) || sonantDictionary == null || sonantDictionary.Count == 0) {return str;}
			StringBuilder sb = new StringBuilder(str.Length + sonantDictionary.Count);
			for(int i = 0; i < str.Length; i++){
				sb.Append(str[i]);
				string sonant;
				if(sonantDictionary.TryGetValue(i, out sonant)){
					// If the base character was overwritten by the replace string, its mark is
					// masked with the replace string as well.
					if(str[i].ToString() == replace){
						sb.Append(replace);
					}else{
						sb.Append(sonant);
					}
				}
			}
			return sb.ToString();
		}

		//全角カタカナと半角の濁点・半濁点をまとめた文字（まとめられない場合は'\0'）
		private static char CombineSonant(char em, char sonant)
		{
			if(sonant == EN_SONANT){
				if(em == 'ウ') {return 'ヴ';}
				// Voiced forms sit one code point after these bases, for example カ U+30AB becomes
				// ガ U+30AC.
				if(SONANT_BASE.IndexOf(em) >= 0) {return (char)(em + 1);}
			}else if(sonant == EN_SEMI_SONANT){
				// Semi-voiced forms sit two code points after the base, so ハ becomes パ.
				if(SEMI_SONANT_BASE.IndexOf(em) >= 0) {return (char)(em + 2);}
			}
			return '\0';
		}
	}
}
