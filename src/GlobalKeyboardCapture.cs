namespace MigemizeWindows
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// 低レベルキーボードフックでシステム全体のキー入力を受け取るクラス.
    /// </summary>
    /// <remarks>
    /// ハンドラを追加するとフックが設置される (Start() を呼ばなくてもキーが届く).
    /// フックのプロシージャはフックを設置したスレッドで呼ばれる.
    /// </remarks>
    public static class GlobalKeyboardCapture
    {
        /// <summary>
        /// フックのプロシージャ (GC に回収されないように保持する).
        /// </summary>
        private static readonly Win32.LowLevelKeyboardProc _hookProc = HookProc;

        /// <summary>
        /// 設置したフックのハンドル.
        /// </summary>
        private static IntPtr _hookHandle = IntPtr.Zero;

        /// <summary>
        /// キーを押した時のハンドラ.
        /// </summary>
        private static EventHandler<KeyboardCaptureEventArgs> _keyDown;

        /// <summary>
        /// キーを離した時のハンドラ.
        /// </summary>
        private static EventHandler<KeyboardCaptureEventArgs> _keyUp;

        /// <summary>
        /// Ctrl が押されているかどうか.
        /// </summary>
        private static bool _control;

        /// <summary>
        /// Shift が押されているかどうか.
        /// </summary>
        private static bool _shift;

        /// <summary>
        /// Alt が押されているかどうか.
        /// </summary>
        private static bool _alt;

        /// <summary>
        /// キーを押した時.
        /// </summary>
        public static event EventHandler<KeyboardCaptureEventArgs> KeyDown
        {
            add
            {
                _keyDown += value;
                Start();
            }
            remove
            {
                _keyDown -= value;
            }
        }

        /// <summary>
        /// キーを離した時.
        /// </summary>
        public static event EventHandler<KeyboardCaptureEventArgs> KeyUp
        {
            add
            {
                _keyUp += value;
                Start();
            }
            remove
            {
                _keyUp -= value;
            }
        }

        /// <summary>
        /// フックを設置する (設置済みなら何もしない).
        /// </summary>
        public static void Start()
        {
            if (_hookHandle != IntPtr.Zero)
            {
                return;
            }

            _control = false;
            _shift = false;
            _alt = false;
            _hookHandle = Win32.SetWindowsHookEx(Win32.WH_KEYBOARD_LL, _hookProc, Marshal.GetHINSTANCE(typeof(GlobalKeyboardCapture).Module), 0);
        }

        /// <summary>
        /// フックを外す.
        /// </summary>
        public static void Stop()
        {
            if (_hookHandle == IntPtr.Zero)
            {
                return;
            }

            Win32.UnhookWindowsHookEx(_hookHandle);
            _hookHandle = IntPtr.Zero;
        }

        /// <summary>
        /// 全てのハンドラを外す.
        /// </summary>
        public static void ClearHandler()
        {
            _keyDown = null;
            _keyUp = null;
        }

        /// <summary>
        /// 今押されている修飾キーを付けたキーを返す.
        /// </summary>
        /// <param name="keyCode">仮想キーコード.</param>
        /// <returns>修飾キー付きのキー.</returns>
        public static Keys GetKeys(int keyCode)
        {
            var keys = (Keys)keyCode;
            if (_control)
            {
                keys |= Keys.Control;
            }

            if (_shift)
            {
                keys |= Keys.Shift;
            }

            if (_alt)
            {
                keys |= Keys.Alt;
            }

            return keys;
        }

        /// <summary>
        /// 修飾キーの状態を更新する.
        /// </summary>
        /// <param name="keyCode">仮想キーコード.</param>
        /// <param name="down">押されたかどうか.</param>
        private static void UpdateModifiers(Keys keyCode, bool down)
        {
            switch (keyCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    _control = down;
                    break;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                    _shift = down;
                    break;
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                    _alt = down;
                    break;
            }
        }

        /// <summary>
        /// フックのプロシージャ.
        /// </summary>
        /// <param name="nCode">フックコード.</param>
        /// <param name="wParam">キーボードメッセージ.</param>
        /// <param name="lParam">KBDLLHOOKSTRUCT へのポインタ.</param>
        /// <returns>キーを破棄するなら 1.</returns>
        private static IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode == Win32.HC_ACTION)
            {
                var message = wParam.ToInt32();
                var down = message == Win32.WM_KEYDOWN || message == Win32.WM_SYSKEYDOWN;
                var up = message == Win32.WM_KEYUP || message == Win32.WM_SYSKEYUP;
                if (down || up)
                {
                    var info = (Win32.KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.KBDLLHOOKSTRUCT));
                    var keyCode = (int)info.vkCode;
                    UpdateModifiers((Keys)keyCode, down);

                    var handler = down ? _keyDown : _keyUp;
                    if (handler != null)
                    {
                        var e = new KeyboardCaptureEventArgs(keyCode);
                        handler(null, e);
                        if (e.Cancel)
                        {
                            return new IntPtr(1);
                        }
                    }
                }
            }

            return Win32.CallNextHookEx(_hookHandle, nCode, wParam, lParam);
        }

        /// <summary>
        /// 受け取ったキーの情報.
        /// </summary>
        public class KeyboardCaptureEventArgs : EventArgs
        {
            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="keyCode">仮想キーコード.</param>
            public KeyboardCaptureEventArgs(int keyCode)
            {
                this.KeyCode = keyCode;
            }

            /// <summary>
            /// 仮想キーコード.
            /// </summary>
            public int KeyCode { get; private set; }

            /// <summary>
            /// true ならキーを破棄する (対象のウィンドウに届かない).
            /// </summary>
            public bool Cancel { get; set; }
        }
    }
}
