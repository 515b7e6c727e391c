/*
 * Starts the application. It allows one instance per executable path, carries settings over once,
 * loads Migemo from the configured path and runs the main form. When Migemo cannot be loaded,
 * because it reports itself disabled or because loading throws, the path dialog is shown and
 * loading is tried once more; the program exits if it still fails. The static constructor
 * registers the settings metadata provider before Main runs.
 */
namespace MigemizeWindows
{
    using KaoriYa.Migemo;
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Resources;
    using MigemizeWindows.Properties;
    using MigemizeWindows.Properties.Extensions;
    using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// プログラム起動(静的クラス).
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// 一番最初に呼ばれるstaticコンストラクタ.
        /// </summary>
        static Program()
        {
            // TypeDescriptionProviderの追加
            Settings.Prepare();
        }

        /// <summary>
        /// main処理.
        /// </summary>
        [STAThread]
        private static void Main()
        {
	        // Registered first, so a failure anywhere later in startup is reported and ends the
	        // application.
	        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // 二重起動回避
            if (GetPreviousProcess() != null)
            {
                MessageBox.Show(MyTexts.DoubleLaunchMessage);
                return;
            }

            // 各種設定カスタマイズ
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 設定のアップグレードを行う.
            Settings.Upgrade();

            // 初期化処理
            try
            {
                Migemo.Initialize(Properties.Settings.Default.MigemoPath);
                if (!Migemo.IsEnable())
                {
                    using (var form = new MigemoPathForm())
                    {
                        form.ShowDialog();
                    }
                    // The retry reads MigemoPath again after the dialog has closed.
                    Migemo.Initialize(Properties.Settings.Default.MigemoPath);
                    if (!Migemo.IsEnable())
                    {
                        return;
                    }
                }
            }
            catch
            {
                using (var form = new MigemoPathForm())
                {
                    form.ShowDialog();
                }
                Migemo.Initialize(Properties.Settings.Default.MigemoPath);
                if (!Migemo.IsEnable())
                {
                    return;
                }
            }

            var mainform = new MainForm();
            ViewController.Initialize(mainform);
            AvailableChecker.Initialize(ProcessingFlow.IsAvailable, ProcessingFlow.StopInput);
            Application.Run(mainform);
        }

        private static Process GetPreviousProcess()
        {
            Process current = Process.GetCurrentProcess();
            Process[] sameNamed = Process.GetProcessesByName(current.ProcessName);
            foreach (Process other in sameNamed)
            {
                // Another process counts only if it has a different id and the same executable
                // file, compared without case, so a copy run from another folder is allowed.
                if (other.Id != current.Id &&
                    string.Compare(other.MainModule.FileName, current.MainModule.FileName, true) == 0)
                {
                    return other;
                }
            }
            return null;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
	        try
	        {
				var ex = (Exception)e.ExceptionObject;
				MessageBox.Show("Please contact the developers with the following information:\n\n" +
	                            ex.Message + ex.StackTrace,
	                            "Fatal Error",
	                            MessageBoxButtons.OK,
	                            MessageBoxIcon.Error);
	        }
			finally
			{
	        // Exit runs in finally, so the application ends even if showing the message fails.
	        Application.Exit();
        }
        }
    }
}
