namespace MigemizeWindows
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Migemoのパス設定と、レスポンス計算.
    /// </summary>
    internal partial class MigemoPathForm : Form
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MigemoPathForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動時のイベント.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            migemoPathText.Text = Properties.Settings.Default.MigemoPath;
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
                Properties.Settings.Default.MigemoPath = migemoPathText.Text;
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
            var dll = false;
            try
            {
                new KaoriYa.Migemo.Natives.CppMigemo().Dispose();
            }
            catch
            {
                migemoPathLabel.Text = "Natives.dll not found";
                okButton.Enabled = false;
                dll = true;
            }

            if (!dll)
            {
                if (KaoriYa.Migemo.Migemo.Initialize(migemoPathText.Text))
                {
                    if (KaoriYa.Migemo.Migemo.IsEnable())
                    {
                        migemoPathLabel.Text = "migemo.dll and dicts is detect. / " + KaoriYa.Migemo.Migemo.DictionaryEncoding;
                        okButton.Enabled = true;
                    }
                    else
                    {
                        migemoPathLabel.Text = "migemo.dll not found";
                        okButton.Enabled = false;
                    }
                }
                else
                {
                    migemoPathLabel.Text = "dict not found";
                    okButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Migemoのパスが変更されたら.
        /// </summary>
        /// <param name="sender">イベント送信元.</param>
        /// <param name="e">イベント情報.</param>
        private void migemoPathText_TextChanged(object sender, EventArgs e)
        {
            Analyze();
        }

        /// <summary>
        /// フォルダ参照ボタンがクリックされた時のイベント処理.
        /// </summary>
        /// <param name="sender">イベント送信元.</param>
        /// <param name="e">イベント情報.</param>
        private void migemoBrowseButton_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.Description = "Select Migemo Path";

            var result = folderBrowserDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                migemoPathText.Text = folderBrowserDialog.SelectedPath;
            }
        }
    }
}
