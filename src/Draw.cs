using System;
using System.Linq;
using System.Drawing;
using System.Threading;

using System.Windows.Forms;

namespace MigemizeWindows
{
    /// <summary>指定要素を点滅表示するクラス</summary>
    internal static class Draw 
    {
        // RDW_INVALIDATE | RDW_INTERNALPAINT | RDW_ERASE | RDW_ALLCHILDREN | RDW_UPDATENOW
        private const uint RedrawFlags = 0x0187;

        /// <summary>指定要素を点滅表示する</summary>
        /// <param name="destRect">描画矩形</param>
        /// <param name="windowHandle">対象ウィンドウハンドル</param>
        public static void Flash(Rectangle destRect, IntPtr windowHandle)
        {
            destRect.Inflate(4, 4);
            IntPtr hWnd = IntPtr.Zero;
            int offset = 2;

            Rectangle offsetRect = new Rectangle(destRect.Location, destRect.Size);
            offsetRect.Inflate(offset, offset);
            Win32.Rect rct = new Win32.Rect(offsetRect);
            Bitmap img = new Bitmap(offsetRect.Width, offsetRect.Height);
            Graphics fromGraphics = Graphics.FromImage(img);
            fromGraphics.CopyFromScreen(offsetRect.Left, offsetRect.Top, 0, 0, img.Size);

            IntPtr desktop = Win32.GetDC(hWnd);
            Graphics destGraph = Graphics.FromHdc(desktop);
            Graphics offsetGraph = Graphics.FromHdc(desktop);	//オフセット描画用

            int count = Math.Min(Math.Max(Convert.ToInt32(Properties.Settings.Default.BlinkCount), 1), 16);
            int interval = Math.Min(Math.Max(Convert.ToInt32(Properties.Settings.Default.BlinkInterval), 100), 1000);
            Pen pen = new Pen(Properties.Settings.Default.FrameColor, offset);
            destGraph.DrawRectangle(pen, destRect);
            //点滅描画
            for (int i = 0; i < count; i++)
            {
                destGraph.DrawRectangle(pen, destRect);
                Thread.Sleep(interval / 2);
                Win32.RedrawWindow(IntPtr.Zero, ref rct, IntPtr.Zero, RedrawFlags);
                Win32.UpdateWindow(IntPtr.Zero);
                Thread.Sleep(interval / 2);
            }

            destGraph.Dispose();
            offsetGraph.Dispose();
            fromGraphics.Dispose();
            Win32.ReleaseDC(hWnd, desktop);
        }

        /// <summary>指定要素に向かって縮小表示してから点滅表示する</summary>
        /// <param name="destRect">描画矩形</param>
        /// <param name="windowHandle">対象ウィンドウハンドル</param>
        public static void Scale(Rectangle destRect, IntPtr windowHandle)
        {
            IntPtr hWnd = IntPtr.Zero;
            Win32.Rect rct = new Win32.Rect();
            Win32.GetWindowRect(windowHandle, ref rct);
            Rectangle winRect = rct.ToRectangle();
            int offset = 2;
            int intervalXU, intervalYU;
            int intervalXD, intervalYD;
            int branchNum = 9;
            int count = Math.Min(Math.Max(Convert.ToInt32(Properties.Settings.Default.BlinkCount), 1), 16);
            int interval = Math.Min(Math.Max(Convert.ToInt32(Properties.Settings.Default.BlinkInterval), 100), 1000);
            Pen pen = new Pen(Properties.Settings.Default.FrameColor, offset);
            intervalXU = (winRect.Width - destRect.Width) / (branchNum * 2);
            intervalYU = (winRect.Height - destRect.Height) / (branchNum * 2);

            Bitmap img = new Bitmap(winRect.Width, winRect.Height);
            Graphics grfImg = Graphics.FromImage(img);
            grfImg.CopyFromScreen(winRect.Left, winRect.Top, 0, 0, img.Size);

            IntPtr desktop = Win32.GetDC(hWnd);
            Graphics destGraph = Graphics.FromHdc(desktop);
            Graphics grf = Graphics.FromHdc(desktop);

            // 更新領域
            Rectangle updateRect;
            updateRect = new Rectangle(winRect.Location, winRect.Size);
            updateRect.Inflate(-offset, -offset);
            var destCenter = new Point(destRect.X + destRect.Width / 2, destRect.Y + destRect.Height / 2);
            var updateCenter = new Point(updateRect.X + updateRect.Width / 2, updateRect.Y + updateRect.Height / 2);
            intervalXD = (destCenter.X - updateCenter.X) / branchNum;
            intervalYD = (destCenter.Y - updateCenter.Y) / branchNum;

            // 縮小表示
            for (int i = 0; i < branchNum; i++)
            {
                updateRect.X += intervalXD;
                updateRect.Y += intervalYD;
                updateRect.Inflate(-intervalXU, -intervalYU);
                destGraph.DrawRectangle(pen, updateRect);
                System.Threading.Thread.Sleep(16);

                if (i % 3 == 2)
                {
                    Win32.RedrawWindow(IntPtr.Zero, ref rct, IntPtr.Zero, RedrawFlags);
                    Win32.UpdateWindow(IntPtr.Zero);
                }
            }

            destGraph.Dispose();
            grf.Dispose();
            grfImg.Dispose();
            Win32.ReleaseDC(hWnd, desktop);

            System.Threading.Thread.Sleep(100);

            // 点滅表示
            Flash(destRect, windowHandle);
            Win32.RedrawWindow(IntPtr.Zero, ref rct, IntPtr.Zero, RedrawFlags);
            Win32.UpdateWindow(IntPtr.Zero);
        }

        /// <summary>指定要素に向かって回転する枠を描画してから点滅表示する</summary>
        /// <param name="destRect">描画矩形</param>
        /// <param name="windowHandle">対象ウィンドウハンドル</param>
        public static void Rotate(Rectangle destRect, IntPtr windowHandle)
        {
            IntPtr hWnd = IntPtr.Zero;
            Win32.Rect rct = new Win32.Rect();
            Win32.GetWindowRect(windowHandle, ref rct);
            Rectangle winRect = rct.ToRectangle();
            int offset = 2;
            int intervalX = 10;
            int intervalY = 10;
            int intervalXU = 10;
            int intervalYU = 10;
            int branchNum = 18;
            int srcMinSize = Math.Min(winRect.Width, winRect.Height);
            int destMaxSize = Math.Max(destRect.Width, destRect.Height);
            int updateSize = (int)(Math.Floor(Math.Sqrt(2 * Math.Pow(srcMinSize, 2)) / 2));
            intervalXU = Math.Max((updateSize - destMaxSize) / (branchNum * 2), 0);
            intervalYU = intervalXU;
            float scale = ((float)updateSize - destMaxSize) / (float)updateSize;			// 縮小率

            Bitmap img = new Bitmap(winRect.Width, winRect.Height);
            Graphics grfImg = Graphics.FromImage(img);
            grfImg.CopyFromScreen(winRect.Left, winRect.Top, 0, 0, img.Size);

            IntPtr desktop = Win32.GetDC(hWnd);
            Graphics destGraph = Graphics.FromHdc(desktop);
            Graphics grf = Graphics.FromHdc(desktop);
            destGraph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Color[] color = new Color[] { Color.Red, Color.LightBlue, Color.LightGreen };

            // 更新領域
            Rectangle updateRect = new Rectangle(winRect.X + (winRect.Width - updateSize) / 2, winRect.Y + (winRect.Height - updateSize) / 2, updateSize, updateSize);
            var destCenter = new Point(destRect.X + destRect.Width / 2, destRect.Y + destRect.Height / 2);
            var updateCenter = new Point(updateRect.X + updateRect.Width / 2, updateRect.Y + updateRect.Height / 2);
            intervalX = (destCenter.X - updateCenter.X) / branchNum;
            intervalY = (destCenter.Y - updateCenter.Y) / branchNum;

            // 回転表示
            for (int i = 0; i < branchNum; i++)
            {
                var updateRectCx = (updateRect.X + updateRect.Width / 2);
                var updateRectCy = (updateRect.Y + updateRect.Height / 2);
                destGraph.TranslateTransform(updateRectCx, updateRectCy);
                destGraph.RotateTransform((360 / branchNum) * i);
                destGraph.TranslateTransform(-updateRectCx, -updateRectCy);
                updateRect.Inflate(-intervalXU, -intervalYU);

                destGraph.DrawRectangle(new Pen(color[i % 3], offset / 2), updateRect);
                System.Threading.Thread.Sleep(16);
                destGraph.ResetTransform();
                updateRect.X += intervalX;
                updateRect.Y += intervalY;

                if (i % 3 == 2)
                {
                    grf.DrawImage(img, winRect);
                }
            }

            destGraph.ResetTransform();

            for (int i = 0; i < 4; i++)
            {
                destGraph.DrawRectangle(new Pen(color[0], offset / 2), destRect);
                System.Threading.Thread.Sleep(100);
                grf.DrawImage(img, winRect);
                System.Threading.Thread.Sleep(50);
            }

            grf.DrawImage(img, winRect);

            destGraph.Dispose();
            grf.Dispose();
            grfImg.Dispose();
            Win32.ReleaseDC(hWnd, desktop);
        }
    }
}
