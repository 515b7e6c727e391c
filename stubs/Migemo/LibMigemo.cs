// A replacement for the .NET Migemo wrapper (KaoriYa.Migemo), handing the work to C/Migemo:
// the declarations of the C/Migemo library (libmigemo, see migemo.h).
namespace KaoriYa.Migemo
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// C/Migemo(libmigemo)の関数.
    /// </summary>
    internal static class LibMigemo
    {
        /// <summary>
        /// 演算子の番号: 選択.
        /// </summary>
        public const int MIGEMO_OPINDEX_OR = 0;

        /// <summary>
        /// 演算子の番号: グループ開始.
        /// </summary>
        public const int MIGEMO_OPINDEX_NEST_IN = 1;

        /// <summary>
        /// 演算子の番号: グループ終了.
        /// </summary>
        public const int MIGEMO_OPINDEX_NEST_OUT = 2;

        /// <summary>
        /// 演算子の番号: 文字クラス開始.
        /// </summary>
        public const int MIGEMO_OPINDEX_SELECT_IN = 3;

        /// <summary>
        /// 演算子の番号: 文字クラス終了.
        /// </summary>
        public const int MIGEMO_OPINDEX_SELECT_OUT = 4;

        /// <summary>
        /// 演算子の番号: 改行.
        /// </summary>
        public const int MIGEMO_OPINDEX_NEWLINE = 5;

        /// <summary>
        /// Migemoオブジェクトを作り、辞書を読み込む(dictがnullなら辞書なし).
        /// </summary>
        [DllImport("migemo")]
        public static extern IntPtr migemo_open(byte[] dict);

        /// <summary>
        /// Migemoオブジェクトを破棄する.
        /// </summary>
        [DllImport("migemo")]
        public static extern void migemo_close(IntPtr obj);

        /// <summary>
        /// 問い合わせから正規表現を作る.
        /// </summary>
        [DllImport("migemo")]
        public static extern IntPtr migemo_query(IntPtr obj, byte[] query);

        /// <summary>
        /// migemo_queryの結果を解放する.
        /// </summary>
        [DllImport("migemo")]
        public static extern void migemo_release(IntPtr obj, IntPtr str);

        /// <summary>
        /// 正規表現の演算子を設定する.
        /// </summary>
        [DllImport("migemo")]
        public static extern int migemo_set_operator(IntPtr obj, int index, byte[] op);

        /// <summary>
        /// 文字コードの値を出力のバイト列にする関数(outputがnullなら長さだけ返す).
        /// </summary>
        public delegate int Int2Char(uint code, IntPtr output);

        /// <summary>
        /// 正規表現に文字を書き出す関数を設定する.
        /// </summary>
        [DllImport("migemo")]
        public static extern void migemo_setproc_int2char(IntPtr obj, Int2Char proc);

        /// <summary>
        /// 辞書が読み込まれて使えるかどうか.
        /// </summary>
        [DllImport("migemo")]
        public static extern int migemo_is_enable(IntPtr obj);
    }
}
