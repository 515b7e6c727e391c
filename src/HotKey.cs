/*
 * Wraps one system-wide hotkey bound to a window handle. A constructor either splits a Windows
 * Forms Keys value or takes the modifiers and key directly. Register derives an id and an lParam
 * from them and calls RegisterHotKey, while Unregister and Dispose release the hotkey. When the
 * hotkey fires, Invoke hands the attached InvokeParameter to ProcessingFlow.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;

namespace MigemizeWindows
{
    class HotKey : IDisposable
    {
        // ホットキーのメッセージ
        public const int WM_HOTKEY = 786;

        /// <summary>
        /// This flag is set only after RegisterHotKey succeeds and cleared only after
        /// UnregisterHotKey succeeds, so a failed call leaves the previous state.
        /// </summary>
        private bool _isRegister;
        private IntPtr _lParam;
        private InvokeParameter _invokeParameter;
        private int _hotKeyId;


        // API
        [DllImport("user32.dll", EntryPoint = "RegisterHotKey", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegisterHotKey(IntPtr hWnd, int id, MOD fsModifiers, uint vk);
        [DllImport("user32.dll", EntryPoint = "UnregisterHotKey", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int UnregisterHotKey(IntPtr hWnd, int id);

        // コンストラクタ
        public HotKey(IntPtr handle, Keys shortcutKey)
        {
            this.Handle = handle;
            this.Modifiers = 0;

            // Keys keeps its modifier flags in the high word, so each test reads only that flag.
            // For Ctrl+Shift+M, the control and shift MOD flags are set and Key becomes M.
            if ((shortcutKey & Keys.Alt) != 0)
                this.Modifiers |= MOD.MOD_ALT;
            if ((shortcutKey & Keys.Control) != 0)
                this.Modifiers |= MOD.MOD_CONTROL;
            if ((shortcutKey & Keys.Shift) != 0)
                this.Modifiers |= MOD.MOD_SHIFT;

            this.Key = shortcutKey & Keys.KeyCode;
        }

        public HotKey(IntPtr handle, MOD Modifiers, Keys Key)
        {
            this.Handle = handle;
            this.Modifiers = Modifiers;
            this.Key = Key;
        }

        // プロパティ
        public IntPtr Handle { get; set; }
        public MOD Modifiers { get; set; }
        public Keys Key { get; set; }
        public bool IsRegister { get { return _isRegister; } }
        public IntPtr lParam { get { return _lParam; } }

        public void SetInvokeParameter(InvokeParameter invokeParameter)
        {
            _invokeParameter = invokeParameter;
        }

        public void Invoke()
        {
            // Without a parameter attached through SetInvokeParameter, the hotkey does nothing.
            // The Operation property also reads that parameter.
            if (_invokeParameter == null) return;

            ProcessingFlow.FromHotKeyToDraw(_invokeParameter);
        }

        public string Operation { get { return _invokeParameter.Operation; } }

        // メソッド
        public int Register()
        {
            // Registering again first releases the old id, because the id is recomputed from the
            // current Modifiers and Key.
            if (IsRegister) Unregister();

            // The MOD_NOREPEAT bit (0x4000) is masked out of both values. With a Modifiers value of
            // 6 and Key M (0x4D), the id is 6 * 0x100 + 0x4D = 0x64D. The lParam is 6 + 0x4D *
            // 0x10000 = 0x004D0006, which matches the WM_HOTKEY layout: modifiers in the low word
            // and key in the high word.
            _hotKeyId = (((int)Modifiers & ~(int)MOD.MOD_NOREPEAT) * 0x100) + (int)Key;
            _lParam = new IntPtr(((int)Modifiers & ~(int)MOD.MOD_NOREPEAT) + ((int)Key * 0x10000));

            int result = RegisterHotKey(this.Handle, _hotKeyId, this.Modifiers, (uint)this.Key);
            // RegisterHotKey returns zero on failure, for example when another program already
            // holds the combination. IsRegister then stays false and the zero is returned to the
            // caller.
            if (result == 0) return result;

            _isRegister = true;

            return result;
        }

        public int Unregister()
        {
            // Uses the id stored by the last Register call, not one recomputed from the current
            // properties.
            int result = UnregisterHotKey(this.Handle, _hotKeyId);
            if (result == 0) return result;

            _isRegister = false;

            return result;
        }

        #region IDisposable メンバ

        /// <summary>
        /// このインスタンスによって占有されているすべてのアンマネージ リソースを解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// アンマネージ リソースの割当てを解除 (または、解放に関連する他のアクションを実行) し、必要に応じてマネージ リソースをクリーン アップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースとアンマネージ リソースの両方を解放する場合は true。アンマネージ リソースのみを解放する場合は false。</param>
        protected virtual void Dispose(bool disposing)
        {
            // 重複する呼び出しを検出するには
            if (!disposedValue)
            {
                // Only a registered hotkey is released, and any exception is swallowed, so
                // disposal never throws.
                if (disposing)
                {
                    try
                    {
                        if (IsRegister) Unregister();
                    }
                    catch { }
                }
            }
            disposedValue = true;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        #endregion

        #endregion

        public class InvokeParameter
        {
            public string Operation;

            public InvokeParameter(string operation)
            {
                this.Operation = operation;
            }
        }
    }
}
