/*
 * Extension and static string helpers: a whitespace check, thousands separators, line-feed
 * detection, a substring test and insertion of a string at fixed intervals.
 * FilteringOriginalRegularExpression keeps only characters accepted by at least one of the Is*
 * predicates, each testing a fixed set of Unicode ranges or listed symbols. The predicates compare
 * single UTF-16 chars, so characters stored as surrogate pairs match no range and are dropped by
 * the filter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Utility
{
    public static class StringUtility
    {
        /// <summary>
        /// 指定した文字列が、Null、空の文字列 (""）、または空白のみで構成されているかどうかを示します。
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string value)
        {
            // Whitespace is whatever Trim removes, so "  \t" returns true; a null value returns
            // true instead of throwing.
            return value == null || value.Trim() == string.Empty;
        }
        /// <summary>
        /// 三桁区切りをつける
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string AddCommaToString(this string str)
        {
            // str must not be null. Example "1234567": a comma goes in at index 4, giving
            // "1234,567"; i becomes 7, and the next comma goes in at index 1, giving "1,234,567".
            string result = string.Copy(str);
            int i = 3;    // 挿入位置

            // The loop bound is Length / 3, since a string of n digits needs at most n / 3 commas.
            for (int j = result.Length / 3; j > 0; j--)
            {
                // 数値が1001未満（length == 3）ならカンマ挿入なしで抜ける
                if (result.Length - i <= 0)
                    break;

                result = result.Insert(result.Length - i, ",");
                // Each inserted comma lengthens the string, so the next position from the end
                // moves 4 characters instead of 3.
                i += 4; // カンマ分の+1
            }

            return result;
        }

        /// <summary>
        /// 改行コードが含まれるなら真を返します
        /// </summary>
        /// <param name="text">含まれているか調査したい文字列</param>
        public static bool IsAnyLineFeedCode(this string text)
        {
            // Only '\n' counts, so a string holding just "\r" returns false.
            foreach (char c in text)
            {
                if (IsLineFeedCode(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 文字列の中から、文字列を探す。
        /// </summary>
        /// <param name="target">探したい文字列が含まれているかもしれない文字列。</param>
        /// <param name="word">探したい文字列。</param>
        /// <returns>含まれている場合は真。されていない場合は偽。</returns>
        public static bool HasString(this string target, string word)
        {
            // An empty word returns false, although IndexOf would report it found at 0; target
            // must not be null.
            if (string.IsNullOrEmpty(word)) return false;
            if (0 <= target.IndexOf(word)) return true;
            return false;
        }

        /// <summary>
        /// 文字列の指定した間隔に文字列を挿入します
        /// </summary>
        /// <param name="str">挿入元の文字列</param>
        /// <param name="interval">指定間隔</param>
        /// <param name="insert">挿入文字列</param>
        /// <returns>間隔区切りに文字を挿入した文字列</returns>
        public static string InsertStringsByInterval(this string str, int interval, string insert)
        {
            // An interval of zero or less is treated as 1, which inserts after every character.
            if (interval <= 0)
            {
                interval = 1;
            }

            string returnStr = string.Copy(str);
            var strLength = returnStr.Length;
            var counter = 0;
            var insertLength = insert.Length;

            // The loop stops when interval or fewer characters remain, so "abcdef" with 3 gives
            // "abc-def" with no trailing separator.
            while (strLength > interval)
            {
                // Each earlier insertion shifts later positions by insertLength. Example
                // "abcdefg", 3, "-": the first insert at 3 gives "abc-defg", and the second at
                // 3*2+1 = 7 gives "abc-def-g".
                returnStr = returnStr.Insert(interval * (counter + 1) + counter * insertLength, insert);
                counter++;
                strLength -= interval;
            }
            return returnStr;
        }

        /// <summary>
        /// 解析したい文字列から独自ルールの正規表現に合致する文字列かどうかをチェックする
        /// </summary>
        /// <param name="textStr"></param>
        /// <returns></returns>
        public static string FilteringOriginalRegularExpression(string textStr)
        {
            // Characters are kept in their original order. Space (0x20) and '\n' fall in no
            // accepted range, so "a b\n" becomes "ab".
            List<char> charList = new List<char>();
            foreach (char c in textStr)
            {
                //ひらがな
                if (IsHiragana(c) ||
                    //カタカナ
                    IsKatakana(c) ||
                    //漢字
                    IsKanji(c) ||
                    //半角英数
                    IsBasicLatin(c) ||
                    //補助記号
                    IsLatin1Supplement(c) ||
                    //アスキー数
                    IsAsciiDigit(c) ||
                    //全角数字
                    IsFullwidthDigit(c) ||
                    //キリル文字
                    IsCyrillic(c) ||
                    //一般句読点
                    IsGeneralPunctuation(c) ||
                    //数字表
                    IsNumberForms(c) ||
                    //矢印
                    IsArrows(c) ||
                    //算数記号
                    IsMathematicalOperators(c) ||
                    //丸付き文字
                    IsEnclosedAlphanumerics(c) ||
                    //ボックス文字
                    IsBoxDrawing(c) ||
                    //CJK記号と句読点
                    IsCJKSymbolsAndPunctuation(c) ||
                    //値画情報付き文字
                    IsEnclosedCJKLettersAndMonths(c) ||
                    //半角、全角形
                    IsHalfwidthAndFullwidthForms(c) ||
                    //その他の記号
                    IsMiscellaneousSymbols(c)
                    )
                {
                    charList.Add(c);
                }
            }
            return new string(charList.ToArray());
        }

        public static bool IsHiragana(char c)
        {
            return (0x3041 <= c && c <= 0x3093) || (0x309B <= c && c <= 0x309E); // ひらがな
        }

        public static bool IsKatakana(char c)
        {
            return (0x30A1 <= c && c <= 0x30F6) || (0x30FC <= c && c <= 0x30FE); // カタカナ
        }

        public static bool IsKanji(char c)
        {
            return (0x4E00 <= c && c <= 0x9FCF) || (0xF900 <= c && c <= 0xFAFF) || (0x3400 <= c && c <= 0x4DBF); // 漢字
        }

        public static bool IsBasicLatin(char c)
        {
            // The range starts at 0x21, so the space character is excluded.
            return (0x0021 <= c && c <= 0x007E); // 半角英数
        }

        public static bool IsLatin1Supplement(char c)
        {
            return c == '°' || c == '×' || c == '÷'; // 補助記号
        }

        public static bool IsAsciiDigit(char c)
        {
            return (0x0030 <= c && c <= 0x0039); // アスキー数
        }

        public static bool IsFullwidthDigit(char c)
        {
            return (0xFF10 <= c && c <= 0xFF19); // 全角数字
        }

        public static bool IsCyrillic(char c)
        {
            return (0x0410 <= c && c <= 0x044F); // キリル文字
        }

        public static bool IsGeneralPunctuation(char c)
        {
            return c == '‐' || c == '―' || c == '‖' || c == '‘' || c == '’' || c == '“' || c == '”' || c == '†' || c == '‡' || c == '‥' || c == '…' || c == '※'; // 一般句読点
        }

        public static bool IsNumberForms(char c)
        {
            return (0x2160 <= c && c <= 0x2169) || (0x2170 <= c && c <= 0x2179); // 数字表
        }

        public static bool IsArrows(char c)
        {
            return (0x2190 <= c && c <= 0x2193) || c == '⇒' || c == '⇔'; // 矢印
        }

        public static bool IsMathematicalOperators(char c)
        {
            return c == '∀' || c == '∂' || c == '∃' || c == '∇' || c == '∈' || c == '∋' || c == '∑' || c == '√' || (0x221D <= c && c <= 0x2220) || c == '∥'
                || (0x2227 <= c && c <= 0x222C) || c == '∮' || c == '∴' || c == '∵' || c == '∽' || c == '≒' || c == '≠' || c == '≡' || c == '≦' || c == '≧' || c == '≪' || c == '≫' || c == '⊂' || c == '⊃' || c == '⊆' || c == '⊇' || c == '⊥' || c == '⊿'; // 算数記号
        }

        public static bool IsEnclosedAlphanumerics(char c)
        {
            return (0x2460 <= c && c <= 0x2473); // 丸付き文字
        }

        public static bool IsBoxDrawing(char c)
        {
            return (0x2500 <= c && c <= 0x2503) || c == '┌' || c == '┏' || c == '┐' || c == '┓' || c == '└' || c == '┗' || c == '┘'
                || (0x251B <= c && c <= 0x251D); // ボックス文字
        }

        public static bool IsCJKSymbolsAndPunctuation(char c)
        {
            return (0x3001 <= c && c <= 0x3003) || (0x3005 <= c && c <= 0x3015) // CJK記号と句読点
    ;
        }

        public static bool IsEnclosedCJKLettersAndMonths(char c)
        {
            return c == 0x3231 || c == 0x3232 || c == 0x3239 || (0x32A4 <= c && c <= 0x32A8); // 値画情報付き文字
        }

        public static bool IsHalfwidthAndFullwidthForms(char c)
        {
            return (0xFF01 <= c && c <= 0xFF5E) || (0xFF61 <= c && c <= 0xFF9F) || (0xFFE0 <= c && c <= 0xFFE5); // 半角、全角形
        }

        public static bool IsMiscellaneousSymbols(char c)
        {
            return c == '☆' || c == '★' || c == '♀' || c == '♂' || c == '♪' || c == '♭' || c == '♯'; // その他の記号
        }

        public static bool IsLineFeedCode(char c)
        {
            return c == '\n';
        }
    }
}
