/*
 * Lets the user pick the Migemo dictionary folder, tries to load Migemo from it, and saves the
 * path only when loading succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MigemizeWindows
{
    /// <summary>
    /// Migemoのパス設定と、レスポンス計算.
    /// </summary>
    public partial class MigemoPathForm : Form
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MigemoPathForm()
        {
            InitializeComponent();
            this.MigemoPathTextBox.TextChanged += new EventHandler(this.MigemoPathTextBox_TextChanged);
        }

        /// <summary>
        /// 起動時のイベント.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            MigemoPathTextBox.Text = Properties.Settings.Default.MigemoPath;
            Analyze();
        }

        /// <summary>
        /// 閉じる時のイベント.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (KaoriYa.Migemo.Migemo.IsEnable())
            {
                Properties.Settings.Default.MigemoPath = MigemoPathTextBox.Text;
                Properties.Settings.Default.Save();
            }
            else
            {
                if (DialogResult == DialogResult.OK)
                {
                    MessageBox.Show(this, "Incorrect Migemo Path. Setting was not saved.");
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// パスの確認.
        /// </summary>
        private void Analyze()
        {
            var nativesMissing = false;
            try
            {
                new KaoriYa.Migemo.Natives.CppMigemo().Dispose();
            }
            catch
            {
                MigemoPathLabel.Text = "Natives.dll not found";
                OKButton.Enabled = false;
                nativesMissing = true;
            }

            if (!nativesMissing)
            {
                if (KaoriYa.Migemo.Migemo.Initialize(MigemoPathTextBox.Text))
                {
                    if (KaoriYa.Migemo.Migemo.IsEnable())
                    {
                        MigemoPathLabel.Text = "migemo.dll and dicts is detect. / " + KaoriYa.Migemo.Migemo.DictionaryEncoding;
                        OKButton.Enabled = true;
                    }
                    else
                    {
                        MigemoPathLabel.Text = "migemo.dll not found";
                        OKButton.Enabled = false;
                    }
                }
                else
                {
                    MigemoPathLabel.Text = "dict not found";
                    OKButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Migemoのパスが変更されたら.
        /// </summary>
        /// <param name="sender">イベント送信元.</param>
        /// <param name="e">イベント情報.</param>
        private void MigemoPathTextBox_TextChanged(object sender, EventArgs e)
        {
            Analyze();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
			//フォルダを選択する
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			//ダイアログの説明を設定
			fbd.Description = MigemizeWindows.Properties.Resources.MesSelectFolder;
			//ルートフォルダを指定
			fbd.RootFolder = Environment.SpecialFolder.Desktop;
			//初期フォルダを指定
			fbd.SelectedPath = @"C:\Windows";
			//アイコンのセットされている新規ボタンを表示
			fbd.ShowNewFolderButton = true;

			//ダイアログを表示する
			if (fbd.ShowDialog(this) == DialogResult.OK) {
				MigemoPathTextBox.Text = fbd.SelectedPath;
			}
			fbd.Dispose();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Migemoの動作確認
            try
            {
                // The setting is assigned before the load test, so it already holds the new path
                // even if the test fails. Save runs only after Migemo reports it is enabled, and
                // only that case closes the dialog (with DialogResult.OK); otherwise the user is told so
                // and the form stays open.
                Properties.Settings.Default.MigemoPath = MigemoPathTextBox.Text;
                KaoriYa.Migemo.Migemo.Initialize(Properties.Settings.Default.MigemoPath);
                if (KaoriYa.Migemo.Migemo.IsEnable())
                {
                    Properties.Settings.Default.Save();
                    MessageBox.Show(Properties.Resources.MesMigemoCanRead);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MesErrorMigemoLoad);
                }
            }
            catch
            {
                // Any exception from the assignment or from initializing lands here. The form
                // stays open so the user can choose another folder.
                MessageBox.Show(Properties.Resources.MesErrorMigemoLoad);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
