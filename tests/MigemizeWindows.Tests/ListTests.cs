using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace MigemizeWindows.Tests
{
    /// <summary>The list form the TextSearch (Alt+T) and Anything (Alt+K) hotkeys open. Each test closes its
    /// target window and any list left open.</summary>
    public abstract class ListFormTestBase : IDisposable
    {
        protected Form Target;

        /// <summary>Presses the hotkey and waits until the list form has finished reading the window.</summary>
        protected static ListForm OpenList(Keys hotKey)
        {
            Assert.True(Host.HotKey(hotKey));
            var list = Host.Open<ListForm>();
            Assert.NotNull(list);
            Host.WaitUntil(() => Host.GetField<object>(list, "_tokenSource") == null);
            return list;
        }

        protected static List<string> Shown(ListForm list)
        {
            var listBox = Host.GetField<ListBox>(list, "filterListBox");
            return Host.Ui(() => listBox.Items.Cast<object>().Select(item => item.ToString().TrimEnd()).ToList());
        }

        protected static int Selected(ListForm list)
        {
            var listBox = Host.GetField<ListBox>(list, "filterListBox");
            return Host.Ui(() => listBox.SelectedIndex);
        }

        protected static string Filter(ListForm list)
        {
            return Host.Ui(() => Host.GetField<TextBox>(list, "filterTextBox").Text);
        }

        public void Dispose()
        {
            Host.Ui(() => Application.OpenForms.OfType<ListForm>().ToList().ForEach(form => form.Close()));
            if (this.Target != null)
            {
                Host.Close(this.Target);
            }
        }
    }

    public class TextSearchTests : ListFormTestBase
    {
        private TabControl _tabs;
        private ComboBox _combo;

        public TextSearchTests()
        {
            Host.Start();
        }

        /// <summary>Tab1: group Options (label 名前, combo box 色); Tab2: group Extras (label 保存先) and the
        /// label メモ outside the group.</summary>
        private void ShowTabbedWindow()
        {
            this._combo = new ComboBox { AccessibleName = "色", Bounds = new Rectangle(10, 50, 100, 20) };
            this._combo.Items.AddRange(new object[] { "赤", "青", "黄" });
            var options = new GroupBox { Text = "Options", Bounds = new Rectangle(10, 10, 300, 100) };
            options.Controls.Add(new Label { Text = "名前", Bounds = new Rectangle(10, 20, 100, 20) });
            options.Controls.Add(this._combo);
            var extras = new GroupBox { Text = "Extras", Bounds = new Rectangle(10, 10, 300, 100) };
            extras.Controls.Add(new Label { Text = "保存先", Bounds = new Rectangle(10, 20, 100, 20) });
            var tab1 = new TabPage("Tab1");
            tab1.Controls.Add(options);
            var tab2 = new TabPage("Tab2");
            tab2.Controls.Add(extras);
            tab2.Controls.Add(new Label { Text = "メモ", Bounds = new Rectangle(10, 150, 100, 20) });
            this._tabs = new TabControl { Dock = DockStyle.Fill };
            this._tabs.TabPages.AddRange(new[] { tab1, tab2 });
            this.Target = Host.Window(this._tabs);
        }

        /// <summary>The frame Enter flashes round the element is drawn on the desktop DC, which the user32
        /// stand-in does not give: it is not tested.</summary>
        [Fact]
        public void ListsTextsUnderTheirTabAndGroupThenFiltersAndEnterSwitchesToTheTab()
        {
            this.ShowTabbedWindow();

            var list = OpenList(Keys.Alt | Keys.T);

            var shown = Shown(list);
            Assert.Contains("Tab1 | Options | 名前", shown);
            Assert.Contains("Tab1 | Options | 色   >", shown);
            Assert.Contains("Tab2 | Extras | 保存先", shown);
            Assert.Contains("Tab2 | メモ", shown);
            Assert.Equal(0, Host.Ui(() => this._tabs.SelectedIndex));

            Host.Type("hozon");
            Assert.Equal("Tab2 | Extras | 保存先", Shown(list).First());
            Assert.All(Shown(list), item => Assert.Contains("保存", item));
            Host.Key(Keys.Down);
            Host.Key(Keys.Enter);

            Assert.Equal(1, Host.Ui(() => this._tabs.SelectedIndex));
            Assert.Null(Host.Open<ListForm>());
        }

        /// <summary>When no tab item reports being selected, the first tab is taken as the current one.</summary>
        [Fact]
        public void TabsThatReportNoSelectionAreListedFromTheFirstTab()
        {
            this.ShowTabbedWindow();
            Host.Ui(() => this._tabs.SelectedIndex = -1);

            var list = OpenList(Keys.Alt | Keys.T);

            Assert.Contains("Tab2 | Extras | 保存先", Shown(list));
        }

        [Fact]
        public void EveryWordMustMatchTheMatchOfTheLastIsMarkedAndCtrlHDeletesACharacter()
        {
            this.ShowTabbedWindow();
            var list = OpenList(Keys.Alt | Keys.T);

            Host.Type("tab hozon");

            Assert.Equal(new[] { "Tab2 | Extras | 保存先" }, Shown(list));
            var captures = Host.Ui(() => Host.GetField<List<Capture>>(list, "_captures").ToList());
            Assert.Equal("保存", captures.Single().Value);

            Host.Key(Keys.Control | Keys.H);
            Assert.Equal("tab hozo", Filter(list));
            Host.Key(Keys.Escape);
            Assert.Null(Host.Open<ListForm>());
        }

        [Fact]
        public void FormKeybindsAndArrowKeysMoveTheSelectionAndWrapAtTheEnds()
        {
            this.ShowTabbedWindow();
            var formDown = Properties.Keybinds.Default.FormDown;
            Properties.Keybinds.Default.FormDown = Keys.F8;
            try
            {
                var list = OpenList(Keys.Alt | Keys.T);
                var last = Shown(list).Count - 1;

                Host.Key(Keys.F8);
                Assert.Equal(0, Selected(list));
                Host.Key(Keys.Up);
                Assert.Equal(last, Selected(list));
                Host.Key(Keys.Down);
                Assert.Equal(0, Selected(list));
                Host.Key(Keys.PageDown);
                Assert.Equal(last, Selected(list));
                Host.Key(Keys.PageUp);
                Assert.Equal(0, Selected(list));
            }
            finally
            {
                Properties.Keybinds.Default.FormDown = formDown;
            }
        }

        [Fact]
        public void TabOnAComboBoxOpensItAndListsItsEntries()
        {
            this.ShowTabbedWindow();
            var list = OpenList(Keys.Alt | Keys.T);

            Host.Type("iro");
            Host.Key(Keys.Tab);

            Assert.True(Host.Ui(() => this._combo.DroppedDown));
            Assert.Equal(new[] { "赤", "青", "黄" }, Shown(list));
            Host.Ui(() => this._combo.DroppedDown = false);
        }

        /// <summary>Without a window manager Mono activates no window by itself: the test sends the list the
        /// WM_ACTIVATE that Windows sends when it opens, then the one when the user clicks elsewhere.</summary>
        [Fact]
        public void TheListClosesWhenItLosesActivation()
        {
            this.ShowTabbedWindow();
            var list = OpenList(Keys.Alt | Keys.T);

            Host.Ui(() => Host.Call(list, "WndProc", Message.Create(list.Handle, 0x0006, (IntPtr)1, IntPtr.Zero)));
            Host.Ui(() => Host.Call(list, "WndProc", Message.Create(list.Handle, 0x0006, IntPtr.Zero, IntPtr.Zero)));

            Assert.True(list.IsDisposed);
        }

        [Fact]
        public void ASecondListOfTheSameProgramAndFunctionOpensWithTheWidthOfTheFirst()
        {
            this.Target = Host.Window(new Label { Text = string.Concat(Enumerable.Repeat("とても長いラベル", 12)), AutoSize = true });
            var list = OpenList(Keys.Alt | Keys.T);
            var width = Host.Ui(() => list.Width);
            Host.Key(Keys.Escape);
            Host.Close(this.Target);

            this.Target = Host.Window(new Label { Text = "短い" });
            list = OpenList(Keys.Alt | Keys.T);
            Assert.Equal(width, Host.Ui(() => list.Width));
            Host.Key(Keys.Escape);
            Host.Close(this.Target);

            this.Target = AnythingTests.ShowMenuWindow(new List<string>());
            list = OpenList(Keys.Alt | Keys.K);
            Assert.NotEqual(width, Host.Ui(() => list.Width));
        }

        /// <summary>Without tabs the texts are labelled with their group too ("Options | 名前").</summary>
        [Fact]
        public void AWindowWithoutTabsLabelsTextsWithTheirGroup()
        {
            var options = new GroupBox { Text = "Options", Bounds = new Rectangle(10, 40, 300, 100) };
            options.Controls.Add(new Label { Text = "名前", Bounds = new Rectangle(10, 20, 100, 20) });
            this.Target = Host.Window(options, new Label { Text = "タイトル", Bounds = new Rectangle(10, 10, 100, 20) });

            var list = OpenList(Keys.Alt | Keys.T);

            Assert.Equal(new[] { "タイトル", "Options | 名前" }, Shown(list));
        }
    }

    public class AnythingTests : ListFormTestBase
    {
        public AnythingTests()
        {
            Host.Start();
        }

        /// <summary>Menu File → Save (Ctrl+S), File → Recent → a.txt, a tool bar button Open and a text box
        /// (focused). The click handlers add their names to clicks.</summary>
        internal static Form ShowMenuWindow(List<string> clicks)
        {
            var save = new ToolStripMenuItem("&Save", null, (s, e) => clicks.Add("Save")) { ShortcutKeys = Keys.Control | Keys.S };
            var recent = new ToolStripMenuItem("&Recent");
            recent.DropDownItems.Add(new ToolStripMenuItem("a.txt", null, (s, e) => clicks.Add("a.txt")));
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.AddRange(new ToolStripItem[] { save, recent });
            var menu = new MenuStrip();
            menu.Items.Add(file);
            var tools = new ToolStrip();
            tools.Items.Add(new ToolStripButton("Open", null, (s, e) => clicks.Add("Open")));
            return Host.Window(new TextBox { Bounds = new Rectangle(10, 80, 100, 20) }, tools, menu);
        }

        [Fact]
        public void ListsMenuCommandsWithShortcutsAndToolbarButtonsAndEnterRunsTheCommand()
        {
            var clicks = new List<string>();
            this.Target = ShowMenuWindow(clicks);

            var list = OpenList(Keys.Alt | Keys.K);

            Assert.Equal(new[] { "Toolbar | Open", "File | Save    Ctrl+S", "File | Recent | a.txt" }, Shown(list));
            Host.Type("save");
            Assert.Equal(new[] { "File | Save    Ctrl+S" }, Shown(list));
            Host.Key(Keys.Enter);

            Assert.Equal(new[] { "Save" }, clicks);
            Assert.Null(Host.Open<ListForm>());
        }
    }
}
