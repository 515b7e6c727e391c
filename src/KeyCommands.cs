/*
 * Maps keys to editing commands for the incremental search: deleting a character, cancelling,
 * confirming, moving to the next or previous hit, and clearing. Initialize fills the table from
 * the Keybinds settings first and then adds fixed defaults. ProcessingFlow calls Contains to
 * decide whether a key is a command and Execute to run it with the active operation and its input
 * string, which commands may rewrite through the ref parameter.
 */
namespace MigemizeWindows
{
    using System.Collections.Generic;
    using System.Windows.Forms;
	using System.Threading.Tasks;

    /// <summary>
	/// キーコマンド(Escなど).
    /// </summary>
    internal static class KeyCommands
    {
        /// <summary>
        /// 各コマンドのキー.
        /// </summary>
        private static Dictionary<Keys, KeyCommandProc> commandDictionary;

        /// <summary>
        /// delegate.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private delegate void KeyCommandProc(IOperation operation, ref string input);

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        static KeyCommands()
        {
            Initialize();
        }

        /// <summary>
        /// キーとコマンドを追加する.
        /// </summary>
        /// <param name="key">キー.</param>
        /// <param name="proc">追加するコマンド.</param>
        private static void AddKeybinds(Keys key, KeyCommandProc proc)
        {
            // The first binding for a key wins, so later calls with a key that is already bound
            // are ignored.
            if (!commandDictionary.ContainsKey(key))
            {
                commandDictionary.Add(key, proc);
            }
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        public static void Initialize()
        {
            // Recreating the dictionary lets ProcessingFlow.Reset pick up changed keybind
            // settings.
            commandDictionary = new Dictionary<Keys, KeyCommandProc>();
            // Configured keys go in before the fixed defaults and so take precedence: if
            // DeleteBackwardChar were set to Keys.Down, Down would delete a character and the
            // Down-to-Next default would be skipped.
            AddKeybinds(Properties.Keybinds.Default.DeleteBackwardChar, Back);
            AddKeybinds(Properties.Keybinds.Default.Cancel, Escape);
            AddKeybinds(Properties.Keybinds.Default.Enter, Enter);
            AddKeybinds(Properties.Keybinds.Default.SearchForward, Next);
            AddKeybinds(Properties.Keybinds.Default.SearchBackward, Previous);
            AddKeybinds(Keys.Back, Back);
            AddKeybinds(Keys.Escape, Escape);
            AddKeybinds(Keys.Return, Enter);
            AddKeybinds(Keys.Down, Next);
            AddKeybinds(Keys.Up, Previous);
            AddKeybinds(Keys.H | Keys.Control | Keys.Alt, Clear);
        }

        /// <summary>
        /// 指定したキーのコマンドを呼ぶ.
        /// </summary>
        /// <param name="key">キー.</param>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        public static void Execute(Keys key, IOperation operation, ref string input)
        {
            // Keys without a command are ignored here.
            if (commandDictionary.ContainsKey(key))
            {
                commandDictionary[key](operation, ref input);
            }
        }

        /// <summary>
        /// 指定したキーのコマンドがあるかどうか.
        /// </summary>
        /// <param name="key">キー.</param>
        /// <returns>コマンドがあったらtrue.</returns>
        public static bool Contains(Keys key)
        {
            if (commandDictionary.ContainsKey(key))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 一文字削除.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Back(IOperation operation, ref string input)
        {
            // An empty input is left as it is, and no search is started.
            if (input.Length > 0)
            {
                input = input.Substring(0, input.Length - 1);
				// A ref parameter cannot be captured in a lambda, so the shortened text is copied
				// to a local that the background task can use.
				var internalInput = input;
				ViewController.UpdateInputLabel(internalInput);
				// The search runs on a pool thread, while the label is updated at once on the
				// calling thread.
				Task.Factory.StartNew(() =>
				{
					operation.Execute(internalInput);
				});
            }
        }

        /// <summary>
        /// 終了.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Escape(IOperation operation, ref string input)
        {
            // Only ends the key capture; the input text is not changed.
            ProcessingFlow.StopInput();
        }

        /// <summary>
        /// 入力.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Enter(IOperation operation, ref string input)
        {
            // Capture is stopped first, so the Enter sent next is not handled by this program's
            // own key handlers; Flush before and after lets pending queued input be processed
            // around it.
            ProcessingFlow.StopInput();
            SendKeys.Flush();
            SendKeys.SendWait("{ENTER}");
            SendKeys.Flush();
        }

        /// <summary>
        /// 次.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Next(IOperation operation, ref string input)
        {
            operation.Next();
        }

        /// <summary>
        /// 前へ.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Previous(IOperation operation, ref string input)
        {
            operation.Previous();
        }

        /// <summary>
        /// 全消去.
        /// </summary>
        /// <param name="operation">キー操作（Migemoなど）.</param>
        /// <param name="input">入力された文字列.</param>
        private static void Clear(IOperation operation, ref string input)
        {
            // Empties the caller's input through the ref parameter, then resets the label and the
            // operation's hit list.
            input = "";
			ViewController.UpdateInputLabel(input);
			operation.Clear();
        }
    }
}
