namespace MigemizeWindows
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Automation;

    /// <summary>
    /// ホットキーの操作対象となるウィンドウとコントロール.
    /// </summary>
    internal static class Target
    {
        /// <summary>
        /// 操作対象が見つかったかどうか.
        /// </summary>
        public static bool IsAvailable { get; private set; }

        /// <summary>
        /// 操作対象のウィンドウ(フォアグラウンドウィンドウ)のハンドル.
        /// </summary>
        public static IntPtr MainWindowHandle { get; private set; }

        /// <summary>
        /// フォーカスのあるコントロールのウィンドウハンドル.
        /// </summary>
        public static IntPtr Handle { get; private set; }

        /// <summary>
        /// フォーカスのあるコントロールのAutomationElement.
        /// </summary>
        public static AutomationElement Element { get; private set; }

        /// <summary>
        /// Elementの情報.
        /// </summary>
        public static AutomationElement.AutomationElementInformation ElementInfo { get; private set; }

        /// <summary>
        /// 操作対象のウィンドウのプロセス.
        /// </summary>
        public static Process CurrentProcess { get; private set; }

        /// <summary>
        /// 入力ラベルを表示する位置.
        /// </summary>
        public static Point Location { get; private set; }

        /// <summary>
        /// 操作対象のウィンドウの位置と大きさ.
        /// </summary>
        public static Rectangle MainBounds { get; private set; }

        /// <summary>
        /// フォアグラウンドウィンドウとフォーカスのある要素を読み直す.
        /// </summary>
        /// <param name="withElement">フォーカスのある要素も読むかどうか.</param>
        public static void Update(bool withElement)
        {
            IsAvailable = false;
            Element = null;
            Handle = IntPtr.Zero;
            try
            {
                MainWindowHandle = Win32.GetForegroundWindow();
                if (MainWindowHandle == IntPtr.Zero)
                {
                    return;
                }

                int pid;
                Win32.GetWindowThreadProcessId(MainWindowHandle, out pid);
                CurrentProcess = Process.GetProcessById(pid);
                MainBounds = AutomationElement.FromHandle(MainWindowHandle).Current.BoundingRectangle;

                if (withElement)
                {
                    var focused = AutomationElement.FocusedElement;
                    if (focused == null)
                    {
                        return;
                    }

                    // ウィンドウを持つ一番近い要素(自身か祖先)のハンドル.
                    var window = focused;
                    while (window != null && window.Current.NativeWindowHandle == 0)
                    {
                        window = window.GetParent();
                    }
                    Handle = window == null ? IntPtr.Zero : new IntPtr(window.Current.NativeWindowHandle);

                    // 項目(リストやツリーの中の要素)にフォーカスがあるときは, それを持つコントロールを対象にする.
                    var element = focused;
                    object pattern;
                    while (element != null && element.TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern))
                    {
                        element = element.GetParent();
                    }
                    Element = element ?? focused;
                    ElementInfo = Element.Current;
                    Location = ElementInfo.BoundingRectangle.Location;
                }

                IsAvailable = true;
            }
            catch (Exception)
            {
                // ウィンドウが閉じられたなど, 読めないときは対象なし.
                IsAvailable = false;
            }
        }
    }
}
