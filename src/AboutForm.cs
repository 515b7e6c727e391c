/*
 * Shows the program's name and version, both read from the assembly, with a button that closes
 * the dialog. The tray menu's About item opens it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MigemizeWindows
{
    /// <summary>
    /// バージョン情報.
    /// </summary>
    public partial class AboutForm : Form
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            // 名前とバージョンはアセンブリから取得する
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            this.Text = assemblyName.Name + " について";
            this.nameLabel.Text = assemblyName.Name;
            this.versionLabel.Text = "バージョン " + assemblyName.Version.ToString();
        }

        /// <summary>
        /// OKボタンで閉じる.
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">イベント情報.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
