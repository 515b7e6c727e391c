using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KaoriYa.Migemo;
using Xunit;

namespace MigemizeWindows.Tests
{
    /// <summary>The dialogs and the tray menu's items, opened as the program opens them (modal, on its UI thread).</summary>
    public class FormTests : IDisposable
    {
        private readonly MainForm _main = Host.Start();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "migemo-" + Guid.NewGuid());

        public FormTests()
        {
            Directory.CreateDirectory(_folder);
        }

        /// <summary>Puts back what the tests change: Migemo from its folder, a dialog a failed test left open, the saved
        /// settings, the hotkeys.</summary>
        public void Dispose()
        {
            Migemo.Initialize(Host.MigemoFolder);
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray().Where(f => f is SettingsForm || f is AboutForm || f is MigemoPathForm))
            {
                form.Invoke(new Action(() => form.Close()));
            }
            Directory.Delete(_folder, true);
            Properties.HotKeys.Default.Reset();
            Properties.Keybinds.Default.Reset();
            Properties.Settings.Default.Reload();
            Properties.Settings.Default.MigemoPath = Host.MigemoFolder;
            Properties.Settings.Default.InputBackground = Color.FromArgb(238, 232, 213);
            Properties.Settings.Default.Save();
            Host.Ui(() => ProcessingFlow.Reset());
        }

        /// <summary>Runs what opens a modal form (a menu click, ShowDialog) later on the UI thread and waits for the form.</summary>
        private T Modal<T>(Action open) where T : Form
        {
            _main.BeginInvoke(open);
            T form = null;
            Host.WaitUntil(() => (form = Host.Open<T>()) != null && form.Visible);
            return form;
        }

        private ToolStripMenuItem Item(string name)
        {
            return Host.GetField<ToolStripMenuItem>(_main, name);
        }

        private MigemoPathForm PathDialog(Action<DialogResult> closed)
        {
            return Modal<MigemoPathForm>(() =>
            {
                using (var form = new MigemoPathForm())
                {
                    closed(form.ShowDialog());
                }
            });
        }

        [Fact]
        public void MigemoPathDialogShowsTheDictionaryAndSavesTheFolderOnOk()
        {
            foreach (var file in Directory.GetFiles(Host.MigemoFolder))
            {
                File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
            }
            var result = DialogResult.None;
            var dialog = PathDialog(r => result = r);

            Host.Ui(() => dialog.Controls["MigemoPathTextBox"].Text = _folder);
            Assert.Equal("migemo.dll and dicts is detect. / utf-8", Host.Ui(() => dialog.Controls["MigemoPathLabel"].Text));
            Assert.True(Host.Ui(() => dialog.Controls["OKButton"].Enabled));
            dialog.BeginInvoke(new Action(() => ((Button)dialog.Controls["OKButton"]).PerformClick()));
            Host.CloseMessageBox();

            Assert.Contains(Properties.Resources.MesMigemoCanRead, Host.MessageBoxes.Last());
            Host.WaitUntil(() => result != DialogResult.None);
            Assert.Equal(DialogResult.OK, result);
            Properties.Settings.Default.Reload();
            Assert.Equal(_folder, Properties.Settings.Default.MigemoPath);
            Assert.True(Migemo.IsEnable());
        }

        [Fact]
        public void MigemoPathDialogRefusesAFolderWithoutTheDictionaryAndCancelSavesNothing()
        {
            var result = DialogResult.None;
            var dialog = PathDialog(r => result = r);

            Host.Ui(() => dialog.Controls["MigemoPathTextBox"].Text = _folder);
            Assert.Equal("dict not found", Host.Ui(() => dialog.Controls["MigemoPathLabel"].Text));
            Assert.False(Host.Ui(() => dialog.Controls["OKButton"].Enabled));

            // Closing with OK anyway: the dialog says so and stays open.
            dialog.BeginInvoke(new Action(() => dialog.DialogResult = DialogResult.OK));
            Host.CloseMessageBox();
            Assert.Contains("Incorrect Migemo Path", Host.MessageBoxes.Last());
            Host.Settle();
            Assert.Same(dialog, Host.Open<MigemoPathForm>());

            dialog.BeginInvoke(new Action(() => ((Button)dialog.Controls["CancelButton"]).PerformClick()));
            Host.WaitUntil(() => result != DialogResult.None);
            Assert.Equal(DialogResult.Cancel, result);
            Properties.Settings.Default.Reload();
            Assert.Equal(Host.MigemoFolder, Properties.Settings.Default.MigemoPath);
        }

        [Fact]
        public void SettingsShowsLocalizedPanesAndOkSavesAndAppliesAtOnce()
        {
            var form = Modal<SettingsForm>(() => Item("settingsToolStripMenuItem").PerformClick());
            var panes = (ComboBox)form.Controls["settingsComboBox"];
            Assert.True(KeyCommands.Contains(Keys.Control | Keys.G));
            var grid = (PropertyGrid)form.Controls["propertyGrid"];
            Assert.Equal(new[] { "キー操作", "ホットキー", "全般" }, Host.Ui(() => panes.Items.Cast<string>().OrderBy(s => s).ToArray()));

            // Each pane is edited in the grid as the user edits it: through the selected object's descriptors.
            Action<string, string, object> edit = (pane, name, value) => Host.Ui(() =>
            {
                panes.SelectedItem = pane;
                TypeDescriptor.GetProperties(grid.SelectedObject)[name].SetValue(grid.SelectedObject, value);
            });
            edit("ホットキー", "Run", Keys.Control | Keys.Shift | Keys.L);
            var run = Host.Ui(() => TypeDescriptor.GetProperties(grid.SelectedObject)["Run"]);
            Assert.Same(Properties.HotKeys.Default, Host.Ui(() => grid.SelectedObject));
            Assert.Equal(new[] { "検索", "ホットキー", "前面のウィンドウでMigemo検索を始めるキーです。" }, new[] { run.DisplayName, run.Category, run.Description });
            edit("キー操作", "Cancel", Keys.Control | Keys.Q);
            edit("全般", "InputBackground", Color.Red);
            Host.Ui(() => ((Button)form.Controls["okButton"]).PerformClick());
            Host.WaitUntil(() => Host.Open<SettingsForm>() == null);

            var handle = Host.Ui(() => _main.Handle);
            Assert.Equal(handle, Host.HotKeyWindow(Keys.Control | Keys.Shift | Keys.L));
            Assert.Equal(IntPtr.Zero, Host.HotKeyWindow(Keys.Alt | Keys.L));
            Assert.True(KeyCommands.Contains(Keys.Control | Keys.Q) && !KeyCommands.Contains(Keys.Control | Keys.G));
            Assert.Equal(Color.Red.ToArgb(), Host.Ui(() => Host.GetField<Label>(_main, "_input").BackColor.ToArgb()));
            Properties.HotKeys.Default.Reload();
            Assert.Equal(Keys.Control | Keys.Shift | Keys.L, Properties.HotKeys.Default.Run);
        }

        [Fact]
        public void SettingsCancelUndoesAnUnsavedChangeAndResetGivesTheDefaults()
        {
            var form = Modal<SettingsForm>(() => Item("settingsToolStripMenuItem").PerformClick());
            var grid = (PropertyGrid)form.Controls["propertyGrid"];
            Host.Ui(() => ((ComboBox)form.Controls["settingsComboBox"]).SelectedItem = "ホットキー");
            Host.Ui(() => TypeDescriptor.GetProperties(grid.SelectedObject)["Run"].SetValue(grid.SelectedObject, Keys.Control | Keys.Shift | Keys.L));
            Host.Ui(() => ((Button)form.Controls["cancelButton"]).PerformClick());
            Host.WaitUntil(() => Host.Open<SettingsForm>() == null);
            Assert.Equal(Keys.Alt | Keys.L, Properties.HotKeys.Default.Run);

            Properties.HotKeys.Default.Run = Keys.Control | Keys.Shift | Keys.L;
            Properties.HotKeys.Default.Save();
            Host.Ui(() => ProcessingFlow.Reset());
            form = Modal<SettingsForm>(() => Item("settingsToolStripMenuItem").PerformClick());
            // Reset saves the defaults at once and applies them, so they stay after Cancel.
            Host.Ui(() => ((Button)form.Controls["resetButton"]).PerformClick());
            Host.Ui(() => ((Button)form.Controls["cancelButton"]).PerformClick());
            Host.WaitUntil(() => Host.Open<SettingsForm>() == null);
            Assert.Equal(Keys.Alt | Keys.L, Properties.HotKeys.Default.Run);
            Assert.Equal(Host.Ui(() => _main.Handle), Host.HotKeyWindow(Keys.Alt | Keys.L));
        }

        [Fact]
        public void RunAtStartupAddsAndDeletesTheLogonTask()
        {
            var item = Item("runThisProgramToolStripMenuItem");
            var task = Path.Combine(Environment.GetEnvironmentVariable("SCHTASKS_DIR"), "MigemizeWindows");
            Func<bool> shownChecked = () => Host.Ui(() =>
            {
                using (var main = new MainForm())
                {
                    return Host.GetField<ToolStripMenuItem>(main, "runThisProgramToolStripMenuItem").Checked;
                }
            });
            Assert.False(item.Checked);

            Host.Ui(() => item.PerformClick());
            Assert.True(item.Checked);
            // In this process the program's exe is the test runner's.
            Assert.Contains("Task To Run: \"" + Application.ExecutablePath + "\"", File.ReadAllText(task));
            Assert.Contains("ONLOGON", File.ReadAllText(task));
            Assert.True(shownChecked());

            Host.Ui(() => item.PerformClick());
            Assert.False(item.Checked);
            Assert.False(File.Exists(task));
            Assert.False(shownChecked());
        }

        [Fact]
        public void AboutShowsTheNameAndVersionAndItsButtonClosesIt()
        {
            var form = Modal<AboutForm>(() => Item("aboutToolStripMenuItem").PerformClick());
            var texts = Host.Ui(() => string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
            Assert.Contains("MigemizeWindows", texts);
            Assert.Contains(typeof(MainForm).Assembly.GetName().Version.ToString(), texts);

            Host.Ui(() => ((Button)form.Controls["okButton"]).PerformClick());
            Host.WaitUntil(() => Host.Open<AboutForm>() == null);
        }
    }
}
