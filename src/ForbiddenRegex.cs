/*
 * Loads forbidden-word rows from CSV text, turns each row into a regex pattern through
 * RegexManager.CalcRegexCond, and then tests input strings against those patterns or masks the
 * matches. SetCsvData must run first. It fills two lists that line up by index: ForbiddenWords
 * holds each row's type and raw pattern, and ConvertForbiddenWords holds the same type with the
 * pattern passed through ConvertString.ConvertAll. Each check or replace method normalizes the
 * input with ConvertAll and runs the converted patterns in row order, ignoring case. Each match is
 * overwritten by a run of the replacement character of the same length, in the normalized string
 * and in a copy made by ConvertString.DeleteSonantENKatakanaEx. ConvertSonantENKatakana then turns
 * that copy into the returned string.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
using Utility;
using System.Collections.Generic;

//CSVの禁止ワードで正規表現による禁止ワードを置換や判定しやすくするクラス
public class ForbiddenRegex{
    //暗記タイプと禁止ワード判定条件で使用するフィールド
    List<string[]> forbiddenWords = new List<string[]>();
    //変換後暗記タイプと判定条件で使用するフィールド
    List<string[]> convertForbiddenWords = new List<string[]>();

    /// <summary>
    /// Both lists start empty, so until SetCsvData runs, IsContainWord returns false and the
    /// replace methods find no matches.
    /// </summary>
    public ForbiddenRegex(){}

    /// <summary>
    /// Each element is a two-item array: [0] is the type taken from the row's first non-empty
    /// field, and [1] is the unconverted pattern; element i describes the same row as
    /// ConvertForbiddenWords[i].
    /// </summary>
    public List<string[]> ForbiddenWords{
        get{
            return this.forbiddenWords;
        }
        private set{
            this.forbiddenWords = value;
        }
    }

    //文字列の全角半角変換後の禁止ワードを返す
    public List<string[]> ConvertForbiddenWords{
        get{
            return this.convertForbiddenWords;
        }
        private set{
            this.convertForbiddenWords = value;
        }
    }

    //CSVデータの初期化
    public void SetCsvData(string text)
    {
        // Clearing first makes a reload replace the previous rows instead of adding to them.
        ForbiddenWords.Clear();
        ConvertForbiddenWords.Clear();

        List<string[]> data = DisassemblyCSV(text);
        string[] type = new string[2];
        string[] arrayType = new string[2];

        for (int i=0;i<data.Count;i++)
        {
            type[0] = data[i][0];
            // The row array from DisassemblyCSV is changed in place, so CalcRegexCond gets the row
            // with an empty string where the type was.
            data[i][0] = string.Empty;
            type[1] = RegexManager.CalcRegexCond(data[i]);
            // The copy keeps the unconverted pattern in ForbiddenWords; without it, both lists
            // would hold the same array and the next line would overwrite the raw pattern.
            type.CopyTo(arrayType, 0);
            ForbiddenWords.Add(arrayType);
            type[1] = ConvertString.ConvertAll(type[1]);
            ConvertForbiddenWords.Add(type);
            // New arrays each row, so no two list entries share an array.
            type = new string[2];
            arrayType = new string[2];
        }

        foreach (string[] str in ForbiddenWords)
        {
            Debug.Log(str[0]+":"+str[1]);
        }
    }

    //引数で与えられた添え字番目のリストから禁止ワードなどで参照する暗記タイプを取得
    string GetForbiddenTypes(int index){
        // An index at or past Count gives an empty string instead of throwing; the methods below
        // only pass loop indices below Count.
        if(ForbiddenWords.Count <= index)
            return string.Empty;

        return ForbiddenWords[index][0];

    }

    //引数で与えられた添え字番目のリストから変換後禁止ワードなどで参照する暗記タイプを取得
    string GetConvertForbiddenTypes(int index){
        if(ConvertForbiddenWords.Count <= index)
            return string.Empty;

        return ConvertForbiddenWords[index][0];

    }

    //引数で与えられた添え字番目のリストから禁止ワードなどで参照するワードを取得
    string GetForbiddenWords(int index){
        if(ForbiddenWords.Count <= index)
            return string.Empty;

        return ForbiddenWords[index][1];

    }

    //引数で与えられた添え字番目のリストから変換後禁止ワードなどで参照するワードを取得
    string GetConvertForbiddenWords(int index){
        if(ConvertForbiddenWords.Count <= index)
            return string.Empty;

        return ConvertForbiddenWords[index][1];

    }

    //ワードが他に置き換えが必要なワードを含んでいるか調べる
    public bool IsContainWord(string str)
    {
        // The input is normalized the same way as the stored patterns, so both sides are compared
        // in one form.
        string strcon = ConvertString.ConvertAll(str);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            // Returns on the first pattern that matches anywhere; an empty list or no match gives
            // false.
            if(Regex.Match(strcon,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase).Success)
            {
                return true;
            }
        }
        return false;
    }

    //与えられた文字列を置き換えて返す
    public string CalcReplaceWord(string str)
    {
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        const char asterisk = '*';
        string replace = asterisk.ToString();
        Dictionary<int,string> sonantDictionary;
        // sonantDictionary is filled here and passed to ConvertSonantENKatakana at the end to
        // build the result.
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            // Matches are found in the normalized text, and each pattern sees the masks left by
            // earlier patterns.
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replace);
                }
                // The mask has the same length as the match, so later match indexes in this
                // collection stay valid; for example, "abc" at index 2 in "xxabcyy" gives
                // "xx***yy".
                str2 = str2.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                // The index from the normalized string is reused here, so this method relies on
                // sonantreplcestr lining up with str2 character by character.
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);
            }
        }
        // The masked copy goes back through ConvertString with the same replacement string and
        // dictionary.
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replace, sonantDictionary);
    }

    //与えられた文字列と置き換え文字を元に置き換えて返す
    public string CalcReplaceWord(string str,char replace)
    {
        // Works the same way as the asterisk overload, but the mask is built from the given
        // character.
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        string replaceString = replace.ToString();
        Dictionary<int,string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replaceString);
                }
                str2 = str2.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);
            }
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replaceString, sonantDictionary);
    }

    //与えられた文字列を置き換え一致した暗記タイプで返す
    public string CalcTypeAndReplaceWord(string str,out List<string> types)
    {
        types =new List<string>();
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        const char asterisk = '*';
        string replace = asterisk.ToString();
        Dictionary<int,string> sonantDictionary;
        // This is the copy that receives the masks at the match positions and becomes the result.
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replace);
                }
                // Replace keeps the length of str2 and masks every occurrence of this text, so
                // later patterns cannot match across or inside an already masked word.
                str2 = str2.Replace(ma.Value,sb.ToString());
                // Only this match's own position is masked in the copy, while the line above masks
                // every equal text in str2.
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);
            }
            //暗記タイプがFormatに見合うワードが存在するかチェック
            if(mc.Count > 0)
                types.Add(GetForbiddenTypes(i));
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replace, sonantDictionary);
    }

    //与えられた文字列と置き換え文字を元に置き換え一致した暗記タイプで返す
    public string CalcTypeAndReplaceWord(string str,char replace,out List<string> types)
    {
        types =new List<string>();
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        string replaceString = replace.ToString();
        Dictionary<int,string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replaceString);
                }
                // This overload masks only the matched position in str2, using Remove and Insert
                // rather than Replace.
                str2 = str2.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);
            }

            //暗記タイプがFormatに見合うワードが存在するかチェック
            if(mc.Count > 0)
                types.Add(GetForbiddenTypes(i));
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replaceString, sonantDictionary);
    }

    //与えられた文字列を置き換え暗記タイプと一致した禁止ワードで返す
    public string CalcWordAndReplaceWord(string str,out List<string> Words)
    {
        Words =new List<string>();
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        const char asterisk = '*';
        string replace = asterisk.ToString();
        Dictionary<int,string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replace);
                }
                str2 = str2.Replace(ma.Value,sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);

                //置き換え前原文を取得
                int index = GetConvertForbiddenWords(i).IndexOf(ma.Value,StringComparison.OrdinalIgnoreCase);
                // Takes the same span from the unconverted pattern, which relies on both patterns
                // having that text at the same position; in the example, Substring(5,3) gives
                // "bar".
                string word = GetForbiddenWords(i).Substring(index, ma.Value.Length);

                //すでに同じ禁止ワードの種類が存在するなら追加しない
                if(!Words.Contains(word))
                    Words.Add(word);
            }
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replace, sonantDictionary);
    }

    /// <summary>
    /// Same as the asterisk overload, but masks with the given character; Words collects the
    /// pattern text behind each match, without exact duplicates.
    /// </summary>
    public string CalcWordAndReplaceWord(string str,char replace,out List<string> Words)
    {
        Words =new List<string>();
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        string replaceString = replace.ToString();
        Dictionary<int,string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replaceString);
                }
                str2 = str2.Replace(ma.Value,sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);

                //置き換え前原文を取得
                int index = GetConvertForbiddenWords(i).IndexOf(ma.Value,StringComparison.OrdinalIgnoreCase);
                string word = GetForbiddenWords(i).Substring(index, ma.Value.Length);

                //すでに同じ禁止ワードの種類が存在するなら追加しない
                if(!Words.Contains(word))
                    Words.Add(word);
            }
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replaceString, sonantDictionary);
    }

    //与えられた文字列を置き換え暗記タイプと一致した禁止ワードで返す
    public string CalcDetailAndReplaceWord(string str,out List<string> types,out List<List<string>> Words)
    {
        types =new List<string>();
        Words =new List<List<string>>();
        List<string> word;
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        const char asterisk = '*';
        string replace = asterisk.ToString();
        Dictionary<int,string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for(int i=0;i<ConvertForbiddenWords.Count;i++)
        {
            // Each pattern gets its own list, so duplicates are removed only within one pattern.
            word = new List<string>();

            //文字列に対して禁止ワードがあるか調べる
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2,GetConvertForbiddenWords(i),RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replace);
                }
                str2 = str2.Replace(ma.Value,sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);

                //置き換え前原文を取得
                int index = GetConvertForbiddenWords(i).IndexOf(ma.Value,StringComparison.OrdinalIgnoreCase);
                string str3 = GetForbiddenWords(i).Substring(index, ma.Value.Length);

                //すでに同じ禁止ワードの種類が存在するなら追加しない
                if(!word.Contains(str3))
                    word.Add(str3);
            }

            //暗記タイプが条件に見合う禁止ワードのみ
            if(mc.Count > 0){
                // Words and types are added together and only for patterns that matched, so
                // Words[k] holds the texts found for types[k].
                Words.Add(word);
                types.Add(GetForbiddenTypes(i));
            }
            
            
        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replace, sonantDictionary);
    }

    //与えられた文字列を置き換え暗記タイプと一致した禁止ワードで返す
    public string CalcDetailAndReplaceWord(string str, char replace, out List<string> types, out List<List<string>> Words)
    {
        types = new List<string>();
        Words = new List<List<string>>();
        List<string> word;
        StringBuilder sb = new StringBuilder();
        string str2 = ConvertString.ConvertAll(str);
        string replaceString = replace.ToString();
        Dictionary<int, string> sonantDictionary;
        string sonantreplcestr = ConvertString.DeleteSonantENKatakanaEx(str, out sonantDictionary);
        for (int i = 0; i < ConvertForbiddenWords.Count; i++)
        {
            // A fresh list per pattern keeps the words of different rows apart.
            word = new List<string>();

            //文字列に対して禁止ワードがあるか調べる
            MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(str2, GetConvertForbiddenWords(i), RegexOptions.IgnoreCase);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                for (int j = 0; j < ma.Value.Length; j++)
                {
                    sb.Append(replaceString);
                }
                str2 = str2.Replace(ma.Value, sb.ToString());
                sonantreplcestr = sonantreplcestr.Remove(ma.Index, ma.Value.Length).Insert(ma.Index, sb.ToString());
                sb.Remove(0, sb.Length);

                //置き換え前原文を取得
                int index = GetConvertForbiddenWords(i).IndexOf(ma.Value, StringComparison.OrdinalIgnoreCase);
                string str3 = GetForbiddenWords(i).Substring(index, ma.Value.Length);

                //すでに同じ禁止ワードの種類が存在するなら追加しない
                if (!word.Contains(str3))
                    word.Add(str3);
            }

            //暗記タイプが条件に見合う禁止ワードのみ
            if (mc.Count > 0)
            {
                // Adding to both lists at once keeps types and Words the same length, with entry k
                // of each describing the same row.
                Words.Add(word);
                types.Add(GetForbiddenTypes(i));
            }


        }
        return ConvertString.ConvertSonantENKatakana(sonantreplcestr, replaceString, sonantDictionary);
    }

    //CSVファイルを分割
    List<string[]> DisassemblyCSV(string text){
        List<string[]> csv=new List<string[]>();
        // Only "\r\n" breaks lines; text using only "\n" stays as one line.
        string[] line = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        for(int i=0;i<line.Length;i++)
        {
            if(CheckNoData(line[i]))
                continue;
            // RemoveEmptyEntries drops empty fields, so "a,,b" becomes ["a","b"] and later columns
            // shift left.
            csv.Add(line[i].Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries));
        }

        return csv;
    }

    //データが何も入っていないか確認
    bool CheckNoData(string str)
    {
        // Null or empty lines count as having no data.
        if(string.IsNullOrEmpty(str))
            return true;
        // A line made only of commas has no field text and is skipped; a space or any other
        // non-comma character counts as data.
        if(!System.Text.RegularExpressions.Regex.IsMatch(str,"[^,]"))
            return true;

        return false;
    }
    
  
    

}
