using System;
using System.Timers;

namespace MigemizeWindows
{
    /// <summary>対象ウィンドウ情報をチェックするクラス</summary>
    internal static class AvailableChecker
    {
        public delegate bool IsAvailable();
        public delegate void Finish();

        private static Timer _timer;
        private static IsAvailable _isAvailable;
        private static Finish _finish;

        static AvailableChecker()
        {
            _timer = new Timer();
            // タイマ割り込み間隔
            _timer.Interval = 100;               // 0.1 sec
            _timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        public static void Initialize(IsAvailable isAvailable, Finish finish)
        {
            _isAvailable = isAvailable;
            _finish = finish;
        }

        /// <summary>タイマのイベントハンドラ</summary>
        private static void timer_Elapsed(object sender, EventArgs e)
        {
            if (!_isAvailable.Invoke())
            {
                _finish.Invoke();

                return;
            }

        }

        public static void Start()
        {
            _timer.Start();
        }

        public static void Stop()
        {
            _timer.Stop();
        }
    }
}
