namespace MigemizeWindows
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Win32 API (user32.dll / imm32.dll) の宣言と定数.
    /// </summary>
    /// <remarks>
    /// 文字列を渡す関数は CharSet.Unicode と W 版のエントリポイントで宣言する
    /// (CharSet.Auto は Windows 以外では ANSI になるため).
    /// </remarks>
    internal static class Win32
    {
        /// <summary>
        /// キーが押された.
        /// </summary>
        public const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// キーが離された.
        /// </summary>
        public const int WM_KEYUP = 0x0101;

        /// <summary>
        /// Alt と共にキーが押された.
        /// </summary>
        public const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// Alt と共にキーが離された.
        /// </summary>
        public const int WM_SYSKEYUP = 0x0105;

        /// <summary>
        /// ホットキーが押された.
        /// </summary>
        public const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// 入力言語の変更要求.
        /// </summary>
        public const int WM_INPUTLANGCHANGEREQUEST = 0x0050;

        /// <summary>
        /// メニューなどのコマンド.
        /// </summary>
        public const int WM_COMMAND = 0x0111;

        /// <summary>
        /// テキストの設定.
        /// </summary>
        public const int WM_SETTEXT = 0x000C;

        /// <summary>
        /// 再描画の許可・禁止.
        /// </summary>
        public const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// IME の制御.
        /// </summary>
        public const int WM_IME_CONTROL = 0x0283;

        /// <summary>
        /// IME の開閉状態の取得 (WM_IME_CONTROL の wParam).
        /// </summary>
        public const int IMC_GETOPENSTATUS = 0x0005;

        /// <summary>
        /// IME の開閉状態の設定 (WM_IME_CONTROL の wParam).
        /// </summary>
        public const int IMC_SETOPENSTATUS = 0x0006;

        /// <summary>
        /// BOOL の真.
        /// </summary>
        public const int TRUE = 1;

        /// <summary>
        /// MapVirtualKey: 仮想キーコードから文字へ.
        /// </summary>
        public const uint MAPVK_VK_TO_CHAR = 2;

        /// <summary>
        /// 低レベルキーボードフック.
        /// </summary>
        public const int WH_KEYBOARD_LL = 13;

        /// <summary>
        /// フックプロシージャが処理すべき呼び出し.
        /// </summary>
        public const int HC_ACTION = 0;

        /// <summary>
        /// ShowWindow: 表示してアクティブにする.
        /// </summary>
        public const int SW_SHOW = 5;

        /// <summary>
        /// ShowWindow: アクティブにせずに表示する.
        /// </summary>
        public const int SW_SHOWNOACTIVATE = 4;

        /// <summary>
        /// 低レベルキーボードフックのプロシージャ.
        /// </summary>
        /// <param name="nCode">フックコード.</param>
        /// <param name="wParam">キーボードメッセージ.</param>
        /// <param name="lParam">KBDLLHOOKSTRUCT へのポインタ.</param>
        /// <returns>0 以外ならキーを破棄する.</returns>
        public delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 低レベルキーボード入力イベントの情報.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct KBDLLHOOKSTRUCT
        {
            public uint vkCode;
            public uint scanCode;
            public uint flags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        /// <summary>
        /// 矩形 (RECT).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Rectangle から作る.
            /// </summary>
            /// <param name="rectangle">矩形.</param>
            public Rect(Rectangle rectangle)
            {
                this.Left = rectangle.Left;
                this.Top = rectangle.Top;
                this.Right = rectangle.Right;
                this.Bottom = rectangle.Bottom;
            }

            /// <summary>
            /// Rectangle に変換する.
            /// </summary>
            /// <returns>矩形.</returns>
            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
            }
        }

        /// <summary>
        /// メッセージをウィンドウのキューに置く.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageW", SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// メッセージを送る.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 文字列の lParam と共にメッセージを送る (WM_SETTEXT など).
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, string lParam);

        /// <summary>
        /// フォアグラウンドウィンドウを取得する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// ウィンドウをフォアグラウンドにする.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// ウィンドウが表示されているかどうか.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// 仮想キーコードを変換する.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MapVirtualKeyW")]
        public static extern uint MapVirtualKey(uint uCode, uint uMapType);

        /// <summary>
        /// 仮想キーコードを変換する.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MapVirtualKeyW")]
        public static extern int MapVirtualKey(int uCode, int uMapType);

        /// <summary>
        /// ウィンドウのクラス名を取得する.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// キーボードの状態 (256 バイト) を取得する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        /// <summary>
        /// キーボードの状態 (256 バイト) を設定する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetKeyboardState(byte[] lpKeyState);

        /// <summary>
        /// ウィンドウを作成したスレッドとプロセスの ID を取得する.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        /// <summary>
        /// 子ウィンドウをクラス名とタイトルで探す.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// ウィンドウの領域を無効にする.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);

        /// <summary>
        /// デバイスコンテキストを取得する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        /// <summary>
        /// デバイスコンテキストを解放する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// 領域を再描画する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, ref Rect lprcUpdate, IntPtr hrgnUpdate, uint flags);

        /// <summary>
        /// ウィンドウを更新する.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// ウィンドウの矩形 (スクリーン座標) を取得する.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect lpRect);

        /// <summary>
        /// ウィンドウの表示状態を変える.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// フックを設置する.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowsHookExW", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        /// <summary>
        /// フックを外す.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        /// <summary>
        /// 次のフックに渡す.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// IME の既定ウィンドウを取得する.
        /// </summary>
        [DllImport("imm32.dll")]
        public static extern IntPtr ImmGetDefaultIMEWnd(IntPtr hWnd);
    }
}
