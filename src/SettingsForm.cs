/*
 * Edits the setting panes (Settings, HotKeys, Keybinds) in a PropertyGrid. The combo box lists the
 * panes by their localized names; the grid shows the chosen pane with the names, categories and
 * descriptions its Metadata class gives through the provider that Settings.Prepare adds. OK saves
 * every pane and applies the change at once through ProcessingFlow.Reset; Cancel or closing the
 * window reloads the saved values; the reset button puts every pane back to its defaults.
 */
using System;
using System.Windows.Forms;

namespace MigemizeWindows
{
    /// <summary>
    /// 設定画面.
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();

            // プロパティペインをローカライズされた名前で並べる
            foreach (var name in Settings.PropertiesDisplayName)
            {
                this.settingsComboBox.Items.Add(name);
            }
            if (this.settingsComboBox.Items.Count > 0)
            {
                this.settingsComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 選んだプロパティペインを表示する.
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">イベント情報.</param>
        private void settingsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.propertyGrid.SelectedObject = Settings.GetSetting((string)this.settingsComboBox.SelectedItem);
        }

        /// <summary>
        /// 保存して、すぐに反映する.
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">イベント情報.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            Settings.RunPropertyAction(Settings.PropertyAction.Save);
            ProcessingFlow.Reset();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// デフォルトの値に戻す (Reset はそのまま保存されるので、すぐに反映する).
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">イベント情報.</param>
        private void resetButton_Click(object sender, EventArgs e)
        {
            Settings.RunPropertyAction(Settings.PropertyAction.Reset);
            ProcessingFlow.Reset();
            this.propertyGrid.Refresh();
        }

        /// <summary>
        /// 保存せずに閉じる時は、最後に保存した値に戻す.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                Settings.RunPropertyAction(Settings.PropertyAction.Reload);
            }
            base.OnFormClosing(e);
        }
    }
}
