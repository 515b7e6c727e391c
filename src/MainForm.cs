/*
 * Hosts the hidden, borderless, always-on-top window that owns the tray icon, receives global
 * hotkey messages and shows the input label. A change of the input language registers the hotkeys
 * again. Captured keys reach a hidden TextBox as posted
 * WM_KEYDOWN messages. Each text change hands control to ProcessingFlow.Execute, and GetText
 * exposes the current text. The label update and hide methods switch to the UI thread themselves.
 * The tray menu toggles a startup task, opens the settings and about dialogs, and removes the hook
 * on exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using KaoriYa.Migemo;

namespace MigemizeWindows
{
    /// <summary>
    /// メインウィンドウ.
    /// </summary>
    public partial class MainForm : Form
    {
        const string INPUT_LABEL_PRE = "input: ";
        private const int WS_EX_TOOLWINDOW = 128;

        private Label _input;
        /// <summary>
        /// This box is never added to Controls. It only receives the key messages posted by
        /// UpdateCheckText, and any resulting text change raises TextChanged.
        /// </summary>
        TextBox checkInput = new TextBox();

        // public
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MainForm()
        {
            // The designer sets BackColor to RGB 254,254,254, and the TransparencyKey set below
            // uses the same color. The form background therefore becomes see-through and only the
            // label shows.
            InitializeComponent();

            // ウィンドウの透明化設定
            TransparencyKey = Color.FromArgb(254, 254, 254);

            // ラベル表示設定
            _input = new Label();
            Reset();
            this.Controls.Add(_input);
            ShowInTaskbar = false;

            // タスクスケジューラへの登録状態
            if (TaskScheduler.IsAlreadyExists())
            {
                runThisProgramToolStripMenuItem.Checked = true;
            }
            else
            {
                runThisProgramToolStripMenuItem.Checked = false;
            }

            // ショートカットキーの登録
            ProcessingFlow.AlwaysKeyHook();

            checkInput.TextChanged += new EventHandler(checkInput_TextChanged);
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

        void checkInput_TextChanged(object sender, EventArgs e)
        {
            // Clearing the box at the end of this handler raises TextChanged again with empty
            // text. This return keeps that second call from running Execute a second time.
            if (checkInput.Text.Length <= 0)
                return;

            ProcessingFlow.Execute();
            checkInput.Clear();
        }

        public string GetText()
        {
            return checkInput.Text;
        }

        public void ShowBalloon(string message)
        {
            if (Properties.Settings.Default.ShowBalloon)
            {
                notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                notifyIcon.BalloonTipTitle = "検索対象が見つかりませんでした";
                notifyIcon.BalloonTipText = "Migemize Windows では検索できないアプリケーションです";
                // A timeout of zero or less suppresses the balloon even when balloons are enabled.
                if (Properties.Settings.Default.BalloonTimeout > 0)
                {
                    notifyIcon.ShowBalloonTip(Properties.Settings.Default.BalloonTimeout);
                }
            }
        }

        // Fieldの値を初期化します
        public void Reset()
        {
            // Puts the label back at the top-left corner, hidden, with the configured colors and
            // font and only the prefix text.
            _input.Location = new Point(0, 0);
            _input.AutoSize = true;
            _input.Visible = false;
            _input.BackColor = Properties.Settings.Default.InputBackground;
            _input.ForeColor = Properties.Settings.Default.InputColor;
            _input.BorderStyle = BorderStyle.FixedSingle;
            // Mono では AutoSize と枠線を併せ持つラベルが文字を描かないため、互換描画にする.
            _input.UseCompatibleTextRendering = true;
            _input.Font = Properties.Settings.Default.InputFont;
            _input.Text = INPUT_LABEL_PRE;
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
                        // The lParam holds the modifiers in its low word and the virtual key in its
                        // high word, the same layout HotKey.Register computes for its lParam property.
                        HotKeyCollection.Invoke(m.LParam);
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

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_TOOLWINDOW keeps the window out of the taskbar and the Alt+Tab list.
                cp.ExStyle |= WS_EX_TOOLWINDOW;
                return cp;
            }
        }

        #region Event Methods

        private void InitTray()
        {
            // トレイアイコンが表示されるまで表示を試みる
            System.Diagnostics.Stopwatch time = new System.Diagnostics.Stopwatch();
            // Makes up to 15 attempts. Each pass times how long setting the tray icon visible
            // takes and stops if that was under 4000 ms. A slower pass hides the icon again before
            // the next try.
            for (int i = 0; i < 15; i++)
            {
                time.Reset();
                time.Start();
                if (this.notifyIcon.Visible = true)
                {
                    time.Stop();
                    if (time.ElapsedMilliseconds < 4000)
                    {
                        break;
                    }
                    else
                    {
                        this.notifyIcon.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// フォーム初期化時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Activate();

            // Hotkeys are initialized with this form's handle by OnLoad's Recalculation, which runs
            // after this handler has set up the tray, so their WM_HOTKEY messages arrive in WndProc.
            InitTray();
        }

        delegate void SetTextCallback(string text);
        delegate void HideCallback();
        delegate void SetLocationCallback(Point location);

        public void UpdateCheckText(GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            // Posting rather than sending queues the key for the TextBox and returns at once, even
            // when this is called from a keyboard capture callback.
            Win32.PostMessage(checkInput.Handle, Win32.WM_KEYDOWN, (IntPtr)e.KeyCode, IntPtr.Zero);
        }

        public void ShowInputLabel()
        {
            Utility.ShowWindow(this.Handle, false);
            _input.Text = INPUT_LABEL_PRE;
            _input.Show();
            _input.Refresh();
        }

        /// <summary>
        /// ラベルの表記を更新する
        /// </summary>
        /// <param name="input"></param>
        public void UpdateInputLabel(string input)
        {
            // A call from another thread is passed synchronously to the UI thread through Invoke,
            // because controls may only be touched on the thread that created them.
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(UpdateInputLabel);
                this.Invoke(d, new object[] { input });
            }
            else
            {
                _input.Text = INPUT_LABEL_PRE + input;
                _input.Refresh();
            }
        }

        /// <summary>
        /// フォームを指定の位置へ移動する
        /// </summary>
        /// <param name="location"></param>
        public void SetFormLocation(Point location)
        {
            if (this.InvokeRequired)
            {
                SetLocationCallback d = new SetLocationCallback(SetFormLocation);
                this.Invoke(d, new object[] { location });
            }
            else
            {
                this.Location = location;
            }
        }

        public void HideInputLabel()
        {
            if (this.InvokeRequired)
            {
                HideCallback d = new HideCallback(HideInputLabel);
                this.Invoke(d, new object[] { });
            }
            else
            {
                _input.Text = INPUT_LABEL_PRE;
                _input.Refresh();
                _input.Hide();
                this.Hide();

                ProcessingFlow.Finish();
            }
        }


        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessingFlow.AlwaysKeyUnhook();
            // The icon is hidden so it does not linger in the notification area. The key hook is
            // removed first, and input is stopped before Finish runs.
            this.notifyIcon.Visible = false;
            ProcessingFlow.StopInput();
            ProcessingFlow.Finish();
            Application.Exit();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            Activate();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutForm frm = new AboutForm())
            {
                frm.ShowDialog();
            }
        }

        private void runThisProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click fires, so Checked already reflects the
            // user's new choice. Checked adds the startup task and unchecked deletes it.
            if (((ToolStripMenuItem)sender).Checked)
            {
                TaskScheduler.AddTaskSchedule();
            }
            else
            {
                TaskScheduler.DeleteTaskSchedule();
            }
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsForm frmSettings = new SettingsForm();
            frmSettings.ShowDialog();
            frmSettings.Dispose();
        }
        #endregion

    }
}
