namespace MigemizeWindows
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// メインウィンドウ.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 終了時に.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// 起動時に.
        /// </summary>
        /// <param name="e">イベント情報.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Recalculation();
        }

        /// <summary>
        /// WndProc.
        /// </summary>
        /// <param name="m">メッセージ.</param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case Win32.WM_HOTKEY:
                    {
                        var lParam = m.LParam;
                        HotKeyCollection.Invoke(lParam);
                        break;
                    }
                case Win32.WM_INPUTLANGCHANGEREQUEST:
                    {
                        Recalculation(true);
                        break;
                    }
            }
        }

        /// <summary>
        /// 計算.
        /// </summary>
        /// <param name="isInitializeHotkeyCollection">ホットキーコレクションを初期化するかどうか.</param>
        private void Recalculation(bool isInitializeHotkeyCollection = false)
        {
            if (isInitializeHotkeyCollection)
            {
                HotKeyCollection.Reset();
            }
            else
            {
                HotKeyCollection.Initialize(this.Handle);
            }
            ViewController.ApplyAppearanceSetting();
            ViewController.SetLocations();
        }
    }
}
