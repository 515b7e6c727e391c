// A replacement for the .NET Migemo wrapper (KaoriYa.Migemo), handing the work to C/Migemo:
// loads a dictionary folder into libmigemo and turns its patterns into .NET regular expressions.
namespace KaoriYa.Migemo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Migemo(C/Migemoに処理を渡す).
    /// </summary>
    public static class Migemo
    {
        /// <summary>
        /// 辞書ファイルの名前.
        /// </summary>
        private const string DictionaryFileName = "migemo-dict";

        /// <summary>
        /// .NETの正規表現で文字として書くためにエスケープする文字.
        /// </summary>
        private const string MetaCharacters = "\\.*+?|^$()[]{}-#";

        /// <summary>
        /// 文字を書き出す関数(ネイティブから呼ばれる間、保持しておく).
        /// </summary>
        private static readonly LibMigemo.Int2Char Int2CharProc = Int2Char;

        /// <summary>
        /// 読み込んだMigemoオブジェクト.
        /// </summary>
        private static IntPtr handle;

        /// <summary>
        /// 辞書の文字コード(C/Migemoとの文字列のやり取りに使う).
        /// </summary>
        private static Encoding encoding;

        /// <summary>
        /// 辞書の文字コード名(utf-8, euc-jp, cp932).
        /// </summary>
        public static string DictionaryEncoding { get; private set; }

        /// <summary>
        /// フォルダの辞書を読み込む(前の辞書は閉じる).
        /// </summary>
        /// <param name="folder">辞書のあるフォルダ.</param>
        /// <returns>辞書があればtrue.</returns>
        public static bool Initialize(string folder)
        {
            if (handle != IntPtr.Zero)
            {
                LibMigemo.migemo_close(handle);
                handle = IntPtr.Zero;
            }
            DictionaryEncoding = null;

            if (string.IsNullOrEmpty(folder))
            {
                return false;
            }
            var dict = Path.Combine(folder, DictionaryFileName);
            if (!File.Exists(dict))
            {
                return false;
            }

            DictionaryEncoding = DetectEncoding(File.ReadAllBytes(dict));
            encoding = DictionaryEncoding == "cp932" ? Encoding.GetEncoding(932)
                : DictionaryEncoding == "euc-jp" ? Encoding.GetEncoding("euc-jp")
                : new UTF8Encoding(false);

            handle = LibMigemo.migemo_open(ToNative(dict, new UTF8Encoding(false)));
            if (handle == IntPtr.Zero)
            {
                return false;
            }
            LibMigemo.migemo_setproc_int2char(handle, Int2CharProc);
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_OR, ToNative("|", encoding));
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_NEST_IN, ToNative("(?:", encoding));
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_NEST_OUT, ToNative(")", encoding));
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_SELECT_IN, ToNative("[", encoding));
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_SELECT_OUT, ToNative("]", encoding));
            LibMigemo.migemo_set_operator(handle, LibMigemo.MIGEMO_OPINDEX_NEWLINE, ToNative("", encoding));
            return true;
        }

        /// <summary>
        /// Migemoが使えるかどうか(C/Migemoの判定).
        /// </summary>
        /// <returns>使えればtrue.</returns>
        public static bool IsEnable()
        {
            return handle != IntPtr.Zero && LibMigemo.migemo_is_enable(handle) != 0;
        }

        /// <summary>
        /// ローマ字などからMigemoの正規表現を作る.
        /// </summary>
        /// <param name="query">問い合わせ.</param>
        /// <returns>正規表現の文字列.</returns>
        public static string Query(string query)
        {
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("Migemo is not initialized");
            }

            var result = LibMigemo.migemo_query(handle, ToNative(query, encoding));
            if (result == IntPtr.Zero)
            {
                return string.Empty;
            }
            try
            {
                var length = 0;
                while (Marshal.ReadByte(result, length) != 0)
                {
                    length++;
                }
                var bytes = new byte[length];
                Marshal.Copy(result, bytes, 0, length);
                return encoding.GetString(bytes);
            }
            finally
            {
                LibMigemo.migemo_release(handle, result);
            }
        }

        /// <summary>
        /// ローマ字などからMigemoの正規表現を作る.
        /// </summary>
        /// <param name="query">問い合わせ.</param>
        /// <returns>正規表現(大文字小文字を区別しない).</returns>
        public static Regex GetRegex(string query)
        {
            return new Regex(Query(query), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 辞書の中身から文字コードを判定する.
        /// </summary>
        /// <param name="bytes">辞書の中身.</param>
        /// <returns>utf-8, euc-jp, cp932のどれか.</returns>
        private static string DetectEncoding(byte[] bytes)
        {
            try
            {
                new UTF8Encoding(false, true).GetString(bytes);
                return "utf-8";
            }
            catch (DecoderFallbackException)
            {
            }

            // EUC-JPは0x80-0xA0を0x8E/0x8F(SS2/SS3)にしか使わないが、Shift_JISは先頭バイトに使う
            foreach (var b in bytes)
            {
                if (b >= 0x80 && b <= 0xA0 && b != 0x8E && b != 0x8F)
                {
                    return "cp932";
                }
            }
            return "euc-jp";
        }

        /// <summary>
        /// 正規表現の文字を辞書の文字コードで書き出す(C/Migemoの既定はVim向けのエスケープなので、.NETの記号をエスケープする).
        /// </summary>
        /// <param name="code">文字コードの値(utf-8はUnicodeのコードポイント、他は上位からのバイト).</param>
        /// <param name="output">出力先(nullなら長さだけ返す).</param>
        /// <returns>書き出すバイト数.</returns>
        private static int Int2Char(uint code, IntPtr output)
        {
            var bytes = new List<byte>();
            if (code < 0x80 && MetaCharacters.IndexOf((char)code) >= 0)
            {
                bytes.Add((byte)'\\');
            }
            if (DictionaryEncoding == "utf-8")
            {
                bytes.AddRange(encoding.GetBytes(char.ConvertFromUtf32((int)code)));
            }
            else
            {
                for (var shift = 24; shift > 0; shift -= 8)
                {
                    if ((code >> shift) != 0)
                    {
                        bytes.Add((byte)(code >> shift));
                    }
                }
                bytes.Add((byte)code);
            }
            if (output != IntPtr.Zero)
            {
                Marshal.Copy(bytes.ToArray(), 0, output, bytes.Count);
            }
            return bytes.Count;
        }

        /// <summary>
        /// C/Migemoに渡すNUL終端のバイト列にする.
        /// </summary>
        /// <param name="text">文字列.</param>
        /// <param name="textEncoding">文字コード.</param>
        /// <returns>バイト列.</returns>
        private static byte[] ToNative(string text, Encoding textEncoding)
        {
            return textEncoding.GetBytes(text + "\0");
        }
    }
}
