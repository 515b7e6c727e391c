namespace MigemizeWindows
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// 雑多な処理.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// ウィンドウを表示する.
        /// </summary>
        /// <param name="handle">ウィンドウハンドル.</param>
        /// <param name="activate">アクティブにするかどうか (false ならフォーカスを奪わない).</param>
        public static void ShowWindow(IntPtr handle, bool activate)
        {
            Win32.ShowWindow(handle, activate ? Win32.SW_SHOW : Win32.SW_SHOWNOACTIVATE);
        }

        /// <summary>
        /// Windows 7 (NT 6.1) 以降かどうか.
        /// </summary>
        /// <returns>Windows 7 以降なら true.</returns>
        public static bool IsOS7Later()
        {
            var os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 1);
        }

        /// <summary>
        /// マウスカーソルを移動する.
        /// </summary>
        /// <param name="x">X 座標.</param>
        /// <param name="y">Y 座標.</param>
        /// <param name="offsetX">X 方向のずらし量.</param>
        /// <param name="offsetY">Y 方向のずらし量.</param>
        public static void MouseMove(int x, int y, int offsetX, int offsetY)
        {
            Cursor.Position = new Point(x + offsetX, y + offsetY);
        }

        /// <summary>
        /// マウスカーソルを移動する.
        /// </summary>
        /// <param name="point">位置.</param>
        /// <param name="offsetX">X 方向のずらし量.</param>
        /// <param name="offsetY">Y 方向のずらし量.</param>
        public static void MouseMove(Point point, int offsetX, int offsetY)
        {
            MouseMove(point.X, point.Y, offsetX, offsetY);
        }

        /// <summary>
        /// ガベージコレクション.
        /// </summary>
        public static class GarbageCollector
        {
            /// <summary>
            /// 少し後に (UI スレッドの外で) ガベージコレクションを行う.
            /// </summary>
            public static void DelayCollect()
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(1000);
                    GC.Collect();
                });
            }
        }
    }
}
