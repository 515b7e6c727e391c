/*
 * Lets the user pick the Migemo dictionary folder, tries to load Migemo from it, and saves the
 * path only when loading succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MigemizeWindows
{
    public partial class MigemoPathForm : Form
    {
        public MigemoPathForm()
        {
            InitializeComponent();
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
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Migemoの動作確認
            try
            {
                // The setting is assigned before the load test, so it already holds the new path
                // even if the test fails. Save runs only after Migemo reports it is enabled, and
                // only that case closes the dialog.
                Properties.Settings.Default.MigemoPath = MigemoPathTextBox.Text;
                KaoriYa.Migemo.Migemo.Initialize(Properties.Settings.Default.MigemoPath);
                if (KaoriYa.Migemo.Migemo.IsEnable())
                {
                    Properties.Settings.Default.Save();
                    MessageBox.Show(Properties.Resources.MesMigemoCanRead);
                    this.Close();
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
