/*
 * Drives one search session from hotkey to result. FromHotKeyToDraw creates the operation named in
 * the hotkey's parameter, and if it prepares, StartInput shows the input label and hooks global
 * key events. KeyDown routes command keys to KeyCommands and passes other keys to the view.
 * Execute appends the view's text to the input and runs the operation on a chained task. StopInput
 * unhooks and hides the label, and Finish raises the finish event so the operation can clean up.
 * _alreadyStart blocks a second session, and _inputLock guards _input.
 */
namespace MigemizeWindows
{
    using System;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// ホットキーを押してから描画するまでの一連の処理.
    /// </summary>
    internal static class ProcessingFlow
    {
        /// <summary>
        /// 入力され文字に対する処理.
        /// </summary>
        private static IOperation _operation;

        /// <summary>
        /// 現在入力している文字.
        /// </summary>
        private static string _input;

        /// <summary>
        /// _inputを書き換える時のロック.
        /// </summary>
        private static readonly object _inputLock = new object();

        /// <summary>
        /// 最後に始めた描画. 次の描画はこの後に続けて行う.
        /// </summary>
        private static Task _executing = Task.FromResult(true);

        /// <summary>
        /// 処理が開始しているかどうか.
        /// </summary>
        private static bool _alreadyStart;

        /// <summary>
        /// SendKeysの検出用.
        /// </summary>
        private const int DETECT_SENDKEYS = 16;

        /// <summary>
        /// 入力可能な文字.
        /// </summary>
        private const string CAN_INPUT_STRING = "'`+_,.- ";

        /// <summary>
        /// 終了時イベント.
        /// </summary>
        public static event EventHandler FinishEventHandler;

        /// <summary>
        /// 再描画.
        /// </summary>
        public static void Reset()
        {
            // Rebuilds the view, re-registers the hotkeys from settings and reloads the keybinds,
            // in that order.
            ViewController.Reset();
            HotKeyCollection.Reset();
            KeyCommands.Initialize();
        }

        /// <summary>
        /// ホットキーが押された時,この処理が開始される.
        /// </summary>
        /// <param name="invokeParameter">開始する時のパラメータ.</param>
        public static void FromHotKeyToDraw(HotKey.InvokeParameter invokeParameter)
        {
            if (_alreadyStart)
            {
                return;
            }

            // Dropping all handlers leaves only the ones the new operation adds in Prepare.
            FinishEventHandler = null;
            try
            {
                // The name must be a type in this namespace with a parameterless constructor,
                // which InvokeMember with CreateInstance calls; a name that does not resolve makes
                // Type.GetType return null, and the exception that follows falls back to Run.
                _operation = (Type.GetType(typeof(ProcessingFlow).Namespace + "." + invokeParameter.Operation)
                                .InvokeMember(null, BindingFlags.CreateInstance, null, null, null)) as IOperation;
            }
            catch
            {
                _operation = new Run();
                // Writing "Run" back into the parameter means later reads of its Operation see the
                // fallback.
                invokeParameter.Operation = "Run";
            }

            if (_operation.Prepare())
            {
                StartInput();
            }
            else
            {
                // Only the Run fallback reports a failure, by showing an empty balloon; other
                // operations fail silently.
                if (_operation is Run)
                {
                    ViewController.ShowBalloon("");
                }
            }
        }

        /// <summary>
        /// 入力開始.
        /// </summary>
        public static void StartInput()
        {
            if (_alreadyStart)
            {
                return;
            }

            // The flag is set before the hooks are installed, so a repeated call returns at the
            // guard.
            _alreadyStart = true;
            ViewController.ShowInputLabel();
            AvailableChecker.Start();

            GlobalKeyboardCapture.Start();
            GlobalKeyboardCapture.KeyDown += GlobalKeyboardCapture_KeyDown;
            GlobalKeyboardCapture.KeyUp += GlobalKeyboardCapture_KeyUp;

            _input = "";
        }

        /// <summary>
        /// 入力終了.
        /// </summary>
        public static void StopInput()
        {
            ViewController.HideInputLabel();
            AvailableChecker.Stop();
            GlobalKeyboardCapture.KeyDown -= GlobalKeyboardCapture_KeyDown;
            GlobalKeyboardCapture.KeyUp -= GlobalKeyboardCapture_KeyUp;
            GlobalKeyboardCapture.Stop();
            // The flag is cleared last, after the hooks are removed, so a new session can start.
            _alreadyStart = false;
        }

        /// <summary>
        /// そのアプリケーションが対象かどうか.
        /// </summary>
        /// <returns>対象アプリならtrue.</returns>
        public static bool IsAvailable()
        {
            // Program passes this test, together with StopInput, to AvailableChecker.Initialize;
            // it is true only when the target's main window is in the foreground and the target
            // window is visible.
            return Target.MainWindowHandle == Win32.GetForegroundWindow() && Win32.IsWindowVisible(Target.Handle);
        }

        /// <summary>
        /// 未使用.
        /// </summary>
        public static void AlwaysKeyHook()
        {
        }

        /// <summary>
        /// 未使用.
        /// </summary>
        public static void AlwaysKeyUnhook()
        {
        }

        /// <summary>
        /// キーを離した時.
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">受け取ったキー.</param>
        public static void GlobalKeyboardCapture_KeyUp(object sender, GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            // Command keys are cancelled on release as well as on press, so both halves of the key
            // are handled the same way.
            if (KeyCommands.Contains(GlobalKeyboardCapture.GetKeys(e.KeyCode)))
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// 実行.
        /// </summary>
        /// <param name="sender">イベントの送信者.</param>
        /// <param name="e">受け取ったキー.</param>
        /// <returns>処理が失敗時にfalse.</returns>
        private static bool RunMigemo(object sender, GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            // Keys are cancelled by default; KeyDown undoes this when false is returned.
            e.Cancel = true;
            var key = GlobalKeyboardCapture.GetKeys(e.KeyCode);

            if (KeyCommands.Contains(key))
            {
                // コマンド実行
                lock (_inputLock)
                {
                    // The lock keeps a command's change to _input, such as Back or Clear, from
                    // interleaving with the trimming done by a running Execute task.
                    KeyCommands.Execute(key, _operation, ref _input);
                }
            }
            else
            {
                var keyCode = key & Keys.KeyCode;
                // Bare Control keys return false, so KeyDown lets them through to the focused
                // window.
                switch (keyCode)
                {
                    case Keys.LControlKey:
                    case Keys.ControlKey:
                    case Keys.RControlKey:
                        {
                            return false;
                        }
                    default:
                        {
                            break;
                        }
                }

                // 半角キーでキー情報を取得できないことがあるため、スキャンコード(e.ScanCode)ではなく、仮想キーコードから取得する.
                // 仮想キーコードからcharを取得する.
                var keyChar = Convert.ToChar((int)Win32.MapVirtualKey((uint)e.KeyCode, Win32.MAPVK_VK_TO_CHAR));

                ViewController.UpdateCheckText(e);
            }

            return true;
        }

        /// <summary>
        /// 描画.
        /// </summary>
        public static void Execute()
        {
            lock (_inputLock)
            {
                _input += ViewController.GetText();
            }
			// Chaining onto _executing runs the searches one at a time in the order they were
			// typed, each after the previous one has finished.
			_executing = _executing.ContinueWith(t =>
				{
					var ret = _operation.Execute(_input);
					lock (_inputLock)
					{
						// A miss drops the character just appended: input "ab" plus "c" with no
						// hit becomes "ab" again.
						if (!ret && _input.Length > 0)
						{
							_input = _input.Substring(0, _input.Length - 1);
						}
					}

					// A miss on the first character leaves length 0 and no hit, so the label is
					// not touched.
					if ((_input.Length > 1) || ret)
					{
						ViewController.UpdateInputLabel(_input);
					}
				});
        }

        /// <summary>
        /// キーを押した時.
        /// </summary>
        /// <param name="sender">イベント送信者.</param>
        /// <param name="e">受け取ったキー.</param>
        public static void GlobalKeyboardCapture_KeyDown(object sender, GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            if (!RunMigemo(sender, e))
            {
                // Clearing Cancel lets the key reach the focused window.
                e.Cancel = false;
                return;
            }
        }

        /// <summary>
        /// 最後に行う処理.
        /// </summary>
        public static void Finish()
        {
            // Finish does not unhook input; StopInput does that.
            if (FinishEventHandler != null)
            {
                FinishEventHandler(null, EventArgs.Empty);
            }
        }
    }
}
