/*
 * Parses CSV text into a list of rows, each a string array of cell values. CsvToList splits the
 * text into physical lines with one regex. While a row holds an odd number of double quotes, it
 * joins the next line on, so quoted cells can contain newlines. A second regex then pulls out the
 * cells, which are unquoted. countString supplies the quote count that drives the joining.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Valdezo.Debug;

public class CsvUtility
{
    public CsvUtility()
    {
    }

    ///@brief CSVのテキストデータから二次元配列データに変換
    public static List<string[]> CsvToList(string data)
    {
        List<string[]> res = new List<string[]>();
        // Only CR and LF are trimmed from both ends, so trailing blank lines add no rows; an empty
        // input still yields one row holding a single empty cell.
        data = data.Trim(new char[] { '\r', '\n'});

        // 行単位
        //正規表現オプション：.をいままで通り行末以外で、行末も\n以外を\nで検索対象
        var regexLine = new Regex("^.*(?:\\n|$)", RegexOptions.Multiline);
        // A cell is either a double-quoted run in which "" stands for one quote, or any run of
        // non-commas, and it must be followed by a comma; e.g. the line a, "b,""c""" gives the
        // cells a and b,"c".
        var regexVal = new Regex("\\s*(\"(?:[^\"]|\"\")*\"|[^,]*)\\s*,");

        for (Match lm = regexLine.Match(data); lm.Success; lm = lm.NextMatch())
        {
            //行データを取得
            string sLine = lm.Value;

            // Escaped quotes come in pairs and leave the count's parity unchanged, so an odd count
            // means a quoted cell is still open and the next physical line belongs to this row.
            while (countString(sLine, "\"") % 2 == 1)
            {
                lm = lm.NextMatch();
                if (!lm.Success)
                {
                    Log.Error("不正なCSVです");
                    // When the text ends inside an open quote, the partial row built so far is
                    // still split into cells and added.
                    break;
                }

                sLine += lm.Value;
            }

            // 行末の改行コードを削除
            sLine = sLine.TrimEnd(new char[] { '\r', '\n' });
            // 行末に「,」を追加して処理を統一
            sLine += ",";

            //セル単位の配列を取得
            List<string> buf = new List<string>();
            for (Match m = regexVal.Match(sLine); m.Success; m = m.NextMatch())
            {
                //値を取得
                string val = m.Groups[1].Value;

                //空白を切り落とす
                val = val.Trim();

                //ダブルクオーテーションで囲まれていた場合
                if (val.StartsWith("\"") && val.EndsWith("\""))
                {
                    val = val.Substring(1, val.Length - 2);
                    val = val.Replace("\"\"", "\"");
                }
                //格納
                buf.Add(val);

            }
            //Listに変換して
            buf.TrimExcess();
            //配列に追加
            res.Add(buf.ToArray());
        }

        res.TrimExcess();
        return res;
    }

    /// <summary>
    /// 引数で指定された文字含まれる数をカウントする
    /// </summary>
    /// <param name="inputString"></param>
    /// <param name="findString"></param>
    /// <returns></returns>
    static int countString(string inputString, string findString)
    {
        int count = 0;
        // Searching resumes one character past each hit, so every occurrence is counted, including
        // both quotes of an escaped pair.
        for (int i = inputString.IndexOf(findString); i > -1; i = inputString.IndexOf(findString, i + 1))
        {
            count += 1;
        }
        return count;
    }
}
