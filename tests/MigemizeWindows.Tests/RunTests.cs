using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MigemizeWindows.Tests
{
    /// <summary>The Run hotkey (Alt+L) in the focused control of the foreground window.</summary>
    public class RunTests
    {
        private readonly MainForm main = Host.Start();

        /// <summary>The input label's text. Its visibility is not checked: the user32 stand-in's ShowWindow does
        /// nothing, so after the first input ends MainForm (and the label) stays hidden under Mono.</summary>
        private string Label()
        {
            return Host.Ui(() => Host.GetField<Label>(this.main, "_input").Text);
        }

        private static ListBox List()
        {
            var list = new ListBox { Height = 200 };
            list.Items.AddRange(new object[] { "ファイル", "保存", "保存先", "編集" });
            return list;
        }

        private static void Selected(ListBox list, int index)
        {
            Host.WaitUntil(() => Host.Ui(() => list.SelectedIndex) == index, 3000);
        }

        [Fact]
        public void ListShowsTheInputAndSelectsTheFirstEntryMatchingEveryWord()
        {
            var list = List();
            var form = Host.Window(list);

            Assert.True(Host.HotKey(Keys.Alt | Keys.L));
            Host.Type("ho");
            Selected(list, 1);
            Assert.Equal("input: ho", this.Label());
            Host.Type(" saki");
            Selected(list, 2);
            Assert.Equal("input: ho saki", this.Label());

            // Esc ends the input: the label is cleared and keys reach the list again (Down moves it itself).
            Host.Key(Keys.Escape);
            Assert.Equal("input: ", this.Label());
            Host.Key(Keys.Down);
            Selected(list, 3);
            Host.Close(form);
        }

        [Fact]
        public void NextAndPreviousStopAtTheEndsOfTheResults()
        {
            var list = List();
            var form = Host.Window(list);

            Host.HotKey(Keys.Alt | Keys.L);
            Host.Type("ho");
            Selected(list, 1);
            Host.Key(Keys.Down);
            Selected(list, 2);
            Host.Key(Keys.Down);
            Host.Key(Keys.Up);
            Selected(list, 1);
            Host.Key(Keys.Control | Keys.N);
            Selected(list, 2);
            Host.Key(Keys.Control | Keys.P);
            Selected(list, 1);
            Host.Key(Keys.Up);
            Host.Key(Keys.Control | Keys.N);
            Selected(list, 2);

            Host.Key(Keys.Escape);
            Host.Close(form);
        }

        [Fact]
        public void OneCharacterLeftClearsTheResultsAndBackClearCancelKeysEditTheInput()
        {
            var list = List();
            var form = Host.Window(list);

            Host.HotKey(Keys.Alt | Keys.L);
            Host.Type("h");
            Assert.Equal("input: h", this.Label());
            Host.Settle();
            Assert.Equal(-1, Host.Ui(() => list.SelectedIndex));
            Host.Type("o");
            Selected(list, 1);
            Host.Key(Keys.Down);
            Selected(list, 2);

            // Back to one character: no search, the results are cleared (Up moves nowhere).
            Host.Key(Keys.Back);
            Assert.Equal("input: h", this.Label());
            Host.Key(Keys.Up);
            Host.Settle();
            Assert.Equal(2, Host.Ui(() => list.SelectedIndex));

            Host.Key(Keys.Control | Keys.H);
            Assert.Equal("input: ", this.Label());
            Host.Type("he");
            Selected(list, 3);
            Host.Key(Keys.Control | Keys.Alt | Keys.H);
            Assert.Equal("input: ", this.Label());

            // Ctrl+G ends the input: Up reaches the list.
            Host.Key(Keys.Control | Keys.G);
            Host.Key(Keys.Up);
            Selected(list, 2);
            Host.Close(form);
        }

        [Fact]
        public void ChangedKeybindSettingTakesEffect()
        {
            var list = List();
            var form = Host.Window(list);
            Properties.Keybinds.Default.SearchForward = Keys.Control | Keys.J;
            KeyCommands.Initialize();
            try
            {
                Host.HotKey(Keys.Alt | Keys.L);
                Host.Type("ho");
                Selected(list, 1);
                Host.Key(Keys.Control | Keys.J);
                Selected(list, 2);
                Host.Key(Keys.Escape);
            }
            finally
            {
                Properties.Keybinds.Default.SearchForward = Keys.Control | Keys.N;
                KeyCommands.Initialize();
                Host.Close(form);
            }
        }

        [Fact]
        public void InputStopsWhenTheTargetLosesTheForeground()
        {
            var form = Host.Window(List());
            Host.HotKey(Keys.Alt | Keys.L);
            Host.Type("ho");
            Assert.Equal("input: ho", this.Label());

            var box = new TextBox();
            var other = Host.Window(box);
            Host.WaitUntil(() => this.Label() == "input: ", 3000);
            Host.Type("ab");
            Assert.Equal("ab", Host.Ui(() => box.Text));
            Host.Close(other);
            Host.Close(form);
        }

        [Fact]
        public void DataGridTakesTheTablePath()
        {
            var grid = new DataGridView { Height = 200, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            grid.Columns.Add("name", "name");
            var form = Host.Window(grid);
            Host.Ui(() =>
            {
                new[] { "ファイル", "保存", "保存先", "編集" }.ToList().ForEach(s => grid.Rows.Add(s));
                grid.ClearSelection();
            });

            Host.HotKey(Keys.Alt | Keys.L);
            Host.Type("he");
            Host.WaitUntil(() => Host.Ui(() => grid.SelectedRows.Count == 1 && grid.SelectedRows[0].Index == 3), 3000);

            Host.Key(Keys.Escape);
            Host.Close(form);
        }

        /// <summary>
        /// Explorer's file view needs the shell's COM objects (ShellWindows, IFolderView), which have no
        /// stand-in here: only MigemizeExplorer's filter over the file names runs.
        /// </summary>
        [Fact]
        public void ExplorerFilterOnlyKeepsFileNamesMatchingEveryWord_ShellPartNotHere()
        {
            var files = new[] { "ファイル.txt", "保存.txt", "保存先.txt", "編集.txt" }.Select((v, i) => new KeyValuePair<string, int>(v, i));

            var found = (IEnumerable<KeyValuePair<string, int>>)Host.Call(new MigemizeExplorer(), "Filter", files, new[] { "hozon", "saki" });

            Assert.Equal(new[] { 2 }, found.Select(f => f.Value).ToArray());
        }

        [Fact]
        public void EverythingSearchBoxGetsThePatternOfTheInput()
        {
            var box = new TextBox();
            var form = Host.Window(box);
            Host.StandInSetClassName(Host.Ui(() => form.Handle), "EVERYTHING");

            Host.HotKey(Keys.Alt | Keys.L);
            Host.Type("hozon");
            Host.Settle();

            // Migemo's (?:保存|ホゾ[ンノネヌニナ]|ほぞ[んのねぬにな]|ｈｏｚｏｎ|hozon) with every [..] spelt out as alternatives.
            Assert.Equal("保存|ホゾン|ホゾノ|ホゾネ|ホゾヌ|ホゾニ|ホゾナ|ほぞん|ほぞの|ほぞね|ほぞぬ|ほぞに|ほぞな|ｈｏｚｏｎ|hozon", Host.Ui(() => box.Text));
            Host.Key(Keys.Escape);
            Host.StandInSetClassName(Host.Ui(() => form.Handle), "");
            Host.Close(form);
        }

        [Fact]
        public void NothingToSearchShowsTheBalloonOnlyWhenOnWithATimeout()
        {
            var notifyIcon = Host.GetField<NotifyIcon>(this.main, "notifyIcon");
            Func<Form> balloon = () => Host.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "BalloonWindow"));
            var form = Host.Window(new Button { Text = "OK" });
            try
            {
                Properties.Settings.Default.ShowBalloon = false;
                Host.HotKey(Keys.Alt | Keys.L);
                Properties.Settings.Default.ShowBalloon = true;
                Properties.Settings.Default.BalloonTimeout = 0;
                Host.HotKey(Keys.Alt | Keys.L);
                Assert.Null(balloon());

                Properties.Settings.Default.BalloonTimeout = 3000;
                Host.HotKey(Keys.Alt | Keys.L);
                Assert.NotNull(balloon());
                Assert.Equal("検索対象が見つかりませんでした", Host.Ui(() => notifyIcon.BalloonTipTitle));
            }
            finally
            {
                Properties.Settings.Default.ShowBalloon = true;
                Properties.Settings.Default.BalloonTimeout = 3000;
                // The balloon goes down with the tray icon (Mono else keeps it and hangs closing it at unload).
                Host.Ui(() => notifyIcon.Visible = false);
                Host.Ui(() => notifyIcon.Visible = true);
                Host.Close(form);
            }
        }
    }

    /// <summary>Registering the hotkeys.</summary>
    public class HotKeyTests
    {
        [Fact]
        public void EachCombinationGetsItsOwnIdAndATakenOneIsRefused()
        {
            var main = Host.Start();
            var form = Host.Window();
            var handle = Host.Ui(() => form.Handle);
            using (var ctrlM = new HotKey(handle, Keys.Control | Keys.M))
            using (var shiftM = new HotKey(handle, Keys.Shift | Keys.M))
            using (var again = new HotKey(Host.Ui(() => main.Handle), Keys.Control | Keys.M))
            {
                Assert.NotEqual(0, ctrlM.Register());
                Assert.NotEqual(0, shiftM.Register());
                Assert.Equal(0, again.Register());
                Assert.False(again.IsRegister);
                // WM_HOTKEY's lParam: the modifiers in the low word, the key in the high word.
                Assert.Equal(new IntPtr(0x004D0002), ctrlM.lParam);
                Assert.Equal(handle, Host.HotKeyWindow(Keys.Control | Keys.M));
            }
            Assert.Equal(IntPtr.Zero, Host.HotKeyWindow(Keys.Control | Keys.M));
            Host.Close(form);
        }

        [Fact]
        public void InputLanguageChangeRegistersTheHotkeysAgainFromTheSettings()
        {
            var main = Host.Start();
            var list = new ListBox();
            list.Items.AddRange(new object[] { "ファイル", "保存" });
            var form = Host.Window(list);
            Properties.HotKeys.Default.Run = Keys.Alt | Keys.J;
            try
            {
                Host.Send(main, Win32.WM_INPUTLANGCHANGEREQUEST);

                Assert.True(Host.HotKey(Keys.Alt | Keys.J));
                Host.Type("ho");
                Host.WaitUntil(() => Host.Ui(() => list.SelectedIndex) == 1, 3000);
                Host.Key(Keys.Escape);
            }
            finally
            {
                Properties.HotKeys.Default.Run = Keys.Alt | Keys.L;
                Host.Send(main, Win32.WM_INPUTLANGCHANGEREQUEST);
                Host.Close(form);
            }
            Assert.Equal(Host.Ui(() => main.Handle), Host.HotKeyWindow(Keys.Alt | Keys.L));
        }
    }
}
