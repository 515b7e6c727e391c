/*
 * Turns the Migemo query for the typed text into a flat list of alternatives separated by '|' and
 * writes it into the target edit control of a window with a specific class name, leaving that
 * window's program to do the search. Analyse walks the regex and expands non-capturing groups and
 * character classes by putting the text before them in front of each alternative. OrAnalyse
 * expands a single character class. Next, Previous and Clear do nothing because there are no hits
 * to step through.
 */
namespace MigemizeWindows
{
    using KaoriYa.Migemo;
    using System;
    using System.Text;
    using System.Windows.Automation;

    /// <summary>
    /// Everythingで使用するMigemo.
    /// </summary>
    public class MigemoForEverything : IOperationInternal
    {
        /// <summary>
        /// 準備.
        /// </summary>
        /// <returns>準備できたかどうか.</returns>
        public bool Prepare()
        {
            var sb = new StringBuilder(256);
            // The class name is read into a 256-character buffer and compared exactly with the
            // literal; any other window makes Prepare fail.
            Win32.GetClassName(Target.MainWindowHandle, sb, sb.Capacity);
            if (sb.ToString() != "EVERYTHING")
                return false;

            if (Target.ElementInfo.ControlType != ControlType.Edit)
                return false;

            return true;
        }

        /// <summary>
        /// 前に戻る.
        /// </summary>
        public void Previous()
        {
        }

        /// <summary>
        /// 前に進む.
        /// </summary>
        public void Next()
        {
        }

        /// <summary>
        /// 解析.
        /// </summary>
        /// <param name="query">解析対象の文字列.</param>
        /// <param name="nest">ネスト.</param>
        /// <param name="head">ヘッド.</param>
        /// <param name="index">query内のindex.</param>
        /// <returns>結果（return.の正規表現）.</returns>
        private string Analyse(string query, int nest, string head, ref int index)
        {
            var result = "";
            var buff = "";

            // index is the start position, and on a ')' that closes this level it is written back
            // so the caller resumes after it. With head "" and query "ab|c[de])": "ab" is
            // buffered, '|' emits "ab|", "c" is buffered, '[' hands "de" to OrAnalyse with head
            // "c", giving "cd|ce", and ')' ends with "ab|cd|ce".
            for (var i = index; i < query.Length; i++)
            {
                switch (query[i])
                {
                    case ']':
                        {
                            continue;
                        }
                    case '|':
                        {
                            // After a class, its alternatives already carry the prefix, so only
                            // the buffer is added; otherwise the head is put in front of the
                            // buffered text.
                            if ((i > 0) && (query[i - 1] == ']'))
                                result += buff;
                            else
                                result += head + buff;
                            result += query[i];
                            buff = "";
                            continue;
                        }
                    case '(':
                        {
                            // A '(' followed by '?' skips three characters to the text after the
                            // group's opening and recurses with the current prefix; a '(' without
                            // '?' is dropped.
                            if ((i < query.Length - 2) && (query[i + 1] == '?'))
                            {
                                ++nest;
                                i += 3;
                                result += Analyse(query, nest, head + buff, ref i);
                                buff = "";
                                continue;
                            }
                            continue;
                        }
                    case ')':
                        {
                            if (nest > 0)
                                --nest;
                            index = i;
                            // A ')' right after another ')' adds nothing, since the inner group
                            // has already emitted its alternatives.
                            if ((i > 0) && (query[i - 1] == ']'))
                                result += buff;
                            else if ((i > 0) && (query[i - 1] == ')'))
                            { }
                            else
                                result += head + buff;
                            return result;
                        }
                    case '[':
                        {
                            ++i;
                            result += OrAnalyse(query, head + buff, ref i);
                            buff = "";
                            continue;
                        }
                }
                buff += query[i];
            }

            return result;
        }

        /// <summary>
        /// 特殊な解析.
        /// </summary>
        /// <param name="query">解析対象の文字列.</param>
        /// <param name="head">ヘッド.</param>
        /// <param name="index">query内のindex.</param>
        /// <returns>結果（return.の正規表現）.</returns>
        private string OrAnalyse(string query, string head, ref int index)
        {
            var result = "";
            for (var i = index; i < query.Length; i++)
            {
                if (query[i] == ']')
                {
                    index = i;
                    return result;
                }

                // Each class character gets the head in front of it, with '|' between them; head
                // "c" and class "de]" give "cd|ce".
                if ((i < query.Length - 1) && (query[i + 1] == ']'))
                    result += head + query[i];
                else
                    result += head + query[i] + "|";
            }
            return result;
        }

        /// <summary>
        /// 実行.
        /// </summary>
		/// <param name="input">入力された文字.</param>
        /// <returns>入力された文字にヒットしたかどうか(空白だったらTrue).</returns>
        public bool Execute(string input)
        {
            // Any failure in querying or sending is swallowed and true is always returned, so
            // ProcessingFlow never trims the input after this operation.
            try
            {
                var query = Migemo.Query(input);
                // The first three characters of the query are dropped before Analyse, which starts
                // at index 0 with no prefix.
                query = query.Substring(3, query.Length - 3);
                var index = 0;
                query = Analyse(query, 0, "", ref index);
                // WM_SETTEXT replaces the whole text of the target control with the expanded
                // query.
                Win32.SendMessage(Target.Handle, Win32.WM_SETTEXT, IntPtr.Zero, query);
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        public void Clear()
        {
        }
    }
}
