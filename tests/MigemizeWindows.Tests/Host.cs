using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MigemizeWindows.Tests.ExitLast", "MigemizeWindows.Tests")]

namespace MigemizeWindows.Tests
{
    /// <summary>
    /// The program as Program.Main starts it, on a UI thread of its own. The test plays Windows' part: it puts
    /// a window in the foreground, delivers hotkeys and keys, and turns posted keys into characters, through
    /// the user32 stand-in's StandIn functions.
    /// </summary>
    internal static class Host
    {
        public const string MigemoFolder = "/usr/share/cmigemo/utf-8";

        [DllImport("user32.dll")]
        private static extern int StandInKeyEvent(int vk, int up);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int StandInTakeMessage(out IntPtr hwnd, out uint msg, out IntPtr wParam, out IntPtr lParam, [Out] char[] text, int capacity);

        [DllImport("user32.dll")]
        public static extern IntPtr StandInHotKeyWindow(uint modifiers, uint vk);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern void StandInSetClassName(IntPtr hwnd, string name);

        private static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo OnKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
        private static Thread _ui;

        /// <summary>Whether the first start asked for the Migemo folder.</summary>
        public static bool AskedForMigemoFolder { get; private set; }

        /// <summary>Texts that message boxes showed, the newest last.</summary>
        public static List<string> MessageBoxes { get; } = new List<string>();

        public static MainForm Main { get; private set; }

        /// <summary>
        /// Starts Program.Main once. On a first start (no settings) the Migemo path dialog opens: the user types
        /// the folder, presses OK and confirms the message box.
        /// </summary>
        public static MainForm Start()
        {
            if (_ui != null && _ui.IsAlive)
            {
                return Main;
            }
            Environment.SetEnvironmentVariable("SCHTASKS_DIR", Path.Combine(Environment.GetEnvironmentVariable("HOME"), "schtasks"));
            var main = typeof(MainForm).Assembly.GetType("MigemizeWindows.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            _ui = new Thread(() => main.Invoke(null, null)) { IsBackground = true };
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            WaitUntil(() => Open<MigemoPathForm>() != null || Open<MainForm>() != null, 30000);
            var dialog = Open<MigemoPathForm>();
            if (dialog != null)
            {
                AskedForMigemoFolder = true;
                dialog.BeginInvoke(new Action(() =>
                {
                    dialog.Controls["MigemoPathTextBox"].Text = MigemoFolder;
                    ((Button)dialog.Controls["OKButton"]).PerformClick();
                }));
                CloseMessageBox();
            }
            WaitUntil(() => (Main = Open<MainForm>()) != null && Main.IsHandleCreated && HotKeyWindow(Keys.Alt | Keys.L) != IntPtr.Zero, 30000);
            return Main;
        }

        /// <summary>Waits until Program.Main has returned.</summary>
        public static bool Ended(int timeout)
        {
            return _ui.Join(timeout);
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.Cast<Form>().ToArray().OfType<T>().FirstOrDefault();
        }

        /// <summary>Waits for a message box of the program and closes it, keeping its text.</summary>
        public static void CloseMessageBox()
        {
            Form box = null;
            WaitUntil(() => (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
            box.Invoke(new Action(() =>
            {
                MessageBoxes.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + " " + GetField<string>(box, "msgbox_text"));
                box.Close();
            }));
        }

        public static void Ui(Action action)
        {
            Main.Invoke(action);
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        public static void WaitUntil(Func<bool> condition, int timeout = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(30);
            }
        }

        /// <summary>Lets the UI thread and the program's background tasks run for a while.</summary>
        public static void Settle(int milliseconds = 300)
        {
            Thread.Sleep(milliseconds);
            Ui(() => Application.DoEvents());
        }

        /// <summary>Makes a window with the controls on the UI thread and puts it in the foreground with the
        /// first control focused, as the user would.</summary>
        public static Form Window(params Control[] controls)
        {
            return Ui(() =>
            {
                var form = new Form { Text = "target", Width = 500, Height = 400 };
                form.Controls.AddRange(controls);
                form.Show();
                Win32.SetForegroundWindow(form.Handle);
                if (controls.Length > 0)
                {
                    controls[0].Focus();
                }
                return form;
            });
        }

        public static void Close(Form form)
        {
            Ui(() => form.Dispose());
        }

        public static IntPtr HotKeyWindow(Keys keys)
        {
            return StandInHotKeyWindow(Modifiers(keys), (uint)(keys & Keys.KeyCode));
        }

        /// <summary>Presses a global hotkey: WM_HOTKEY goes to the window that registered it.</summary>
        public static bool HotKey(Keys keys)
        {
            var hwnd = HotKeyWindow(keys);
            if (hwnd == IntPtr.Zero)
            {
                return false;
            }
            var lParam = new IntPtr((int)Modifiers(keys) | ((int)(keys & Keys.KeyCode) << 16));
            Ui(() => WndProc.Invoke(Control.FromHandle(hwnd), new object[] { System.Windows.Forms.Message.Create(hwnd, Win32.WM_HOTKEY, IntPtr.Zero, lParam) }));
            return true;
        }

        public static void Send(Control control, int msg)
        {
            Ui(() => WndProc.Invoke(control, new object[] { System.Windows.Forms.Message.Create(control.Handle, msg, IntPtr.Zero, IntPtr.Zero) }));
        }

        /// <summary>Types text, key by key.</summary>
        public static void Type(string text)
        {
            foreach (var c in text)
            {
                Key(c == ' ' ? Keys.Space : (Keys)char.ToUpperInvariant(c));
            }
        }

        /// <summary>
        /// Presses and releases a key with its modifiers. The low-level keyboard hook sees it first; a key it
        /// does not swallow goes to the focused control. Then the posted messages are dispatched.
        /// </summary>
        public static void Key(Keys keys)
        {
            var code = keys & Keys.KeyCode;
            var modifiers = new[] { Keys.Control, Keys.Alt, Keys.Shift }.Where(m => (keys & m) != 0)
                .Select(m => m == Keys.Control ? Keys.ControlKey : m == Keys.Alt ? Keys.Menu : Keys.ShiftKey).ToArray();
            Ui(() =>
            {
                modifiers.ToList().ForEach(m => StandInKeyEvent((int)m, 0));
                var swallowed = StandInKeyEvent((int)code, 0) != 0;
                StandInKeyEvent((int)code, 1);
                modifiers.Reverse().ToList().ForEach(m => StandInKeyEvent((int)m, 1));
                var focused = Focused(Form.ActiveForm) ?? Application.OpenForms.Cast<Form>().Select(Focused).FirstOrDefault(c => c != null);
                if (!swallowed && focused != null)
                {
                    if (modifiers.Length > 0)
                    {
                        OnKeyDown.Invoke(focused, new object[] { new KeyEventArgs(keys) });
                    }
                    else
                    {
                        Dispatch(focused, Win32.WM_KEYDOWN, code);
                    }
                }
            });
            Deliver();
            Settle(150);
        }

        /// <summary>Dispatches what the program posted or sent: a key becomes a character in its text box, a
        /// WM_SETTEXT sets the text. Other messages have no effect here.</summary>
        public static void Deliver()
        {
            Ui(() =>
            {
                var text = new char[1024];
                while (StandInTakeMessage(out var hwnd, out var msg, out var wParam, out var lParam, text, text.Length) != 0)
                {
                    var control = Control.FromHandle(hwnd);
                    if (control == null || control.IsDisposed)
                    {
                        continue;
                    }
                    if (msg == Win32.WM_KEYDOWN)
                    {
                        Dispatch(control, (int)msg, (Keys)(int)wParam);
                    }
                    else if (msg == Win32.WM_SETTEXT)
                    {
                        control.Text = new string(text, 0, Array.IndexOf(text, '\0'));
                    }
                }
            });
        }

        public static T GetField<T>(object target, string name)
        {
            var type = target.GetType();
            FieldInfo field = null;
            for (; field == null && type != null; type = type.BaseType)
            {
                field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            }
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>WM_KEYDOWN, the character TranslateMessage makes of it, WM_KEYUP.</summary>
        private static void Dispatch(Control control, int msg, Keys key)
        {
            var ch = key == Keys.Space ? ' ' : key == Keys.Back ? '\b' : char.ToLowerInvariant((char)Win32.MapVirtualKey((uint)key, Win32.MAPVK_VK_TO_CHAR));
            WndProc.Invoke(control, new object[] { System.Windows.Forms.Message.Create(control.Handle, Win32.WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero) });
            if (ch != '\0' && !control.IsDisposed)
            {
                WndProc.Invoke(control, new object[] { System.Windows.Forms.Message.Create(control.Handle, 0x0102, (IntPtr)ch, IntPtr.Zero) });
            }
        }

        private static Control Focused(Control control)
        {
            if (control == null || control.IsDisposed)
            {
                return null;
            }
            if (control.Focused)
            {
                return control;
            }
            return control.Controls.Cast<Control>().Select(Focused).FirstOrDefault(c => c != null);
        }

        private static uint Modifiers(Keys keys)
        {
            return ((keys & Keys.Alt) != 0 ? 1u : 0) | ((keys & Keys.Control) != 0 ? 2u : 0) | ((keys & Keys.Shift) != 0 ? 4u : 0);
        }
    }

    /// <summary>Runs the test classes by name, but StartTests (the first start, before any test saves settings)
    /// first and ExitTests (which ends the program) last.</summary>
    public class ExitLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.EndsWith(".ExitTests")).ThenBy(c => !c.DisplayName.EndsWith(".StartTests")).ThenBy(c => c.DisplayName);
        }
    }
}
