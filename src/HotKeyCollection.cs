/*
 * Keeps the global hotkeys built from the HotKeys settings, keyed by the lParam each one carries,
 * so that Invoke can route a hotkey message to its entry. Initialize must run first because Reset
 * reuses the window handle it stores. Reset disposes every stored hotkey and rebuilds the map from
 * the current settings. Invoke records the last key that ran without throwing, and
 * DefaultOperation reads the Operation of that entry.
 */
namespace MigemizeWindows
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// 登録してあるホットキーのリスト.
    /// </summary>
    internal static class HotKeyCollection
    {
        /// <summary>
        /// 各ホットキー.
        /// </summary>
        private static Dictionary<IntPtr, HotKey> _hotKeys;

        /// <summary>
        /// ウィンドウハンドル（初期化用）.
        /// </summary>
        private static IntPtr _handle;

        /// <summary>
        /// 直近で呼ばれたLParam.
        /// </summary>
        private static IntPtr _lastInvoked;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        static HotKeyCollection()
        {
            _hotKeys = new Dictionary<IntPtr, HotKey>();
            // Disposing on process exit releases the hotkeys still in the map even when Reset is
            // never called.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { Dispose(); };
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="handle">ウィンドウハンドル.</param>
        public static void Initialize(IntPtr handle)
        {
            _handle = handle;
            foreach (System.Configuration.SettingsProperty item in Properties.HotKeys.Default.Properties)
            {
                // Each settings property becomes one hotkey whose key is the stored Keys value and
                // whose invoke parameter is the property name.
                var hotkey = new HotKey(handle, (Keys)Properties.HotKeys.Default[item.Name]);
                hotkey.Register();
                var invokeParameter = new HotKey.InvokeParameter(item.Name);
                hotkey.SetInvokeParameter(invokeParameter);
                try
                {
                    // Add throws when two hotkeys give the same lParam; the empty catch leaves
                    // that hotkey out of the map and lets the loop go on.
                    _hotKeys.Add(hotkey.lParam, hotkey);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 再描画.
        /// </summary>
        public static void Reset()
        {
            Dispose();
            _hotKeys = new Dictionary<IntPtr, HotKey>();
            Initialize(_handle);
        }

        /// <summary>
        /// lParamのホットキーを実行する.
        /// </summary>
        /// <param name="lParam">LParam.</param>
        public static void Invoke(IntPtr lParam)
        {
            try
            {
                // An lParam with no entry throws KeyNotFoundException, which is swallowed and
                // leaves _lastInvoked unchanged.
                _hotKeys[lParam].Invoke();
                _lastInvoked = lParam;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 設定からデフォルトで呼ばれるOperationを取得する.
        /// </summary>
        public static string DefaultOperation
        {
            get
            {
                // The indexer throws if _lastInvoked has no entry, for example before any hotkey
                // has run.
                return _hotKeys[_lastInvoked].Operation;
            }
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        private static void Dispose()
        {
            foreach (var item in _hotKeys)
            {
                item.Value.Dispose();
            }
        }
    }
}
