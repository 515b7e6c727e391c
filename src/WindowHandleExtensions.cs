/*
 * Extension methods on raw window handles that find a child window by class name and title through
 * FindWindowEx, and switch a window's redraw off and back on.
 */
using System;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Drawing;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace MigemizeWindows
{
    internal static class WindowHandleExtensions
    {
        public static IntPtr Window(this IntPtr handle, string className, string title = null)
        {
            return Window(handle, className, IntPtr.Zero, title);
        }

        /// <summary>
        /// A zero parent returns IntPtr.Zero without calling FindWindowEx, for which a zero parent
        /// would mean the desktop; hWndChildAfter continues the search after an earlier match.
        /// </summary>
        public static IntPtr Window(this IntPtr handle, string className, IntPtr hWndChildAfter,
            string title = null)
        {
            if (handle == IntPtr.Zero)
                return IntPtr.Zero;

            return Win32.FindWindowEx(handle, hWndChildAfter, className, title);
        }

        public static void ScreenUpdate(this IntPtr handle, bool on)
        {
            if (on)
            {
                // Re-enabling redraw also invalidates and erases the whole client area, so changes
                // made while drawing was off get painted.
                Win32.SendMessage(handle, Win32.WM_SETREDRAW, new IntPtr(Win32.TRUE), IntPtr.Zero);
                Win32.InvalidateRect(handle, IntPtr.Zero, true);
            }
            else
            {
                Win32.SendMessage(handle, Win32.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
