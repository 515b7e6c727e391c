namespace MigemizeWindows
{
    using System.Drawing;

    /// <summary>
    /// 処理の流れからメインウィンドウへの表示の指示を受け渡す.
    /// </summary>
    internal static class ViewController
    {
        /// <summary>
        /// 表示を受け持つメインウィンドウ.
        /// </summary>
        private static MainForm _mainForm;

        /// <summary>
        /// 最後に指定されたフォームの位置.
        /// </summary>
        private static Point _formLocation;

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="mainForm">メインウィンドウ.</param>
        public static void Initialize(MainForm mainForm)
        {
            _mainForm = mainForm;
        }

        /// <summary>
        /// バルーンを表示する.
        /// </summary>
        /// <param name="message">メッセージ.</param>
        public static void ShowBalloon(string message)
        {
            _mainForm.ShowBalloon(message);
        }

        /// <summary>
        /// 入力ラベルを表示する.
        /// </summary>
        public static void ShowInputLabel()
        {
            _mainForm.ShowInputLabel();
        }

        /// <summary>
        /// 入力ラベルを隠す.
        /// </summary>
        public static void HideInputLabel()
        {
            _mainForm.HideInputLabel();
        }

        /// <summary>
        /// 入力ラベルの表記を更新する.
        /// </summary>
        /// <param name="input">入力された文字.</param>
        public static void UpdateInputLabel(string input)
        {
            _mainForm.UpdateInputLabel(input);
        }

        /// <summary>
        /// 受け取ったキーを入力確認用のテキストへ送る.
        /// </summary>
        /// <param name="e">受け取ったキー.</param>
        public static void UpdateCheckText(GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            _mainForm.UpdateCheckText(e);
        }

        /// <summary>
        /// 入力確認用のテキストを取得する.
        /// </summary>
        /// <returns>入力された文字.</returns>
        public static string GetText()
        {
            return _mainForm.GetText();
        }

        /// <summary>
        /// メインウィンドウを操作対象の位置へ移動する.
        /// </summary>
        /// <param name="location">位置.</param>
        public static void SetFormLocation(Point location)
        {
            _formLocation = location;
            _mainForm.SetFormLocation(location);
        }

        /// <summary>
        /// 設定の変更後にラベルの表示を初期化する.
        /// </summary>
        public static void Reset()
        {
            _mainForm.Reset();
        }

        /// <summary>
        /// 表示の設定（色とフォント）をラベルに反映する.
        /// </summary>
        public static void ApplyAppearanceSetting()
        {
            _mainForm.Reset();
        }

        /// <summary>
        /// メインウィンドウを最後に指定された位置へ置く.
        /// </summary>
        public static void SetLocations()
        {
            _mainForm.SetFormLocation(_formLocation);
        }
    }
}
