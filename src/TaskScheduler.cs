namespace MigemizeWindows
{
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// タスクスケジューラ (schtasks) にログオン時の起動を登録・削除する.
    /// </summary>
    internal static class TaskScheduler
    {
        /// <summary>
        /// タスク名 (このプログラムのアセンブリ名).
        /// </summary>
        private static string TaskName
        {
            get
            {
                return typeof(TaskScheduler).Assembly.GetName().Name;
            }
        }

        /// <summary>
        /// タスクが登録されているかどうか.
        /// </summary>
        /// <returns>登録されていれば true.</returns>
        public static bool IsAlreadyExists()
        {
            return RunSchtasks("/Query /TN \"" + TaskName + "\"");
        }

        /// <summary>
        /// ログオン時にこのプログラムを起動するタスクを登録する.
        /// </summary>
        /// <returns>成功したら true.</returns>
        public static bool AddTaskSchedule()
        {
            return RunSchtasks("/Create /TN \"" + TaskName + "\" /TR \"\\\"" + Application.ExecutablePath + "\\\"\" /SC ONLOGON /F");
        }

        /// <summary>
        /// タスクを削除する.
        /// </summary>
        /// <returns>成功したら true.</returns>
        public static bool DeleteTaskSchedule()
        {
            return RunSchtasks("/Delete /TN \"" + TaskName + "\" /F");
        }

        /// <summary>
        /// schtasks をウィンドウなしで実行する.
        /// </summary>
        /// <param name="arguments">引数.</param>
        /// <returns>終了コードが 0 なら true.</returns>
        private static bool RunSchtasks(string arguments)
        {
            var info = new ProcessStartInfo("schtasks", arguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
