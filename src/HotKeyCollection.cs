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
        private static Dictionary<IntPtr, HotKey> _obj;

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
            _obj = new Dictionary<IntPtr, HotKey>();
            AppDomain.CurrentDomain.ProcessExit += (e, i) => { Dispose(); };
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
                var hotkey = new HotKey(handle, (Keys)Properties.HotKeys.Default[item.Name]);
                hotkey.Register();
                var invokeParameter = new HotKey.InvokeParameter(item.Name);
                hotkey.SetInvokeParameter(invokeParameter);
                try
                {
                    _obj.Add(hotkey.lParam, hotkey);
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
            _obj = new Dictionary<IntPtr, HotKey>();
            Initialize(_handle);
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="LParam">LParam.</param>
        public static void Invoke(IntPtr LParam)
        {
            try
            {
                _obj[LParam].Invoke();
                _lastInvoked = LParam;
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
                return _obj[_lastInvoked].Operation;
            }
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        private static void Dispose()
        {
            foreach (var item in _obj)
            {
                item.Value.Dispose();
            }
        }
    }
}
