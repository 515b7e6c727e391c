/*
 * Runs the same incremental Migemo search over the file names of the target folder view and
 * selects hits through ExplorerFiles by their position in its enumeration. Prepare reads the
 * folder, turns the target window's IME off while noting whether it was on, and subscribes to
 * ProcessingFlow's finish event. The finish handler disposes the file information and turns the
 * IME back on if it was on before. Unlike Migemize, Next and Previous select again when they reach
 * either end of the hit list.
 */
namespace MigemizeWindows
{
	using KaoriYa.Migemo;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Automation;

	/// <summary>
	/// Explorerで使用するMigemo.
	/// </summary>
	public class MigemizeExplorer : IOperationInternal
	{
		/// <summary>
		/// ファイルの情報.
		/// </summary>
		private ExplorerFiles _files = new ExplorerFiles();

		/// <summary>
		/// 入力された文字にヒットしたファイルのindex.
		/// </summary>
		private List<int> _result = new List<int>(1000);

		/// <summary>
		/// _resultのDictionary版.
		/// </summary>
		private Dictionary<int, string> _resultDic = new Dictionary<int, string>(1000);

		/// <summary>
		/// IMEが元々ONだったかどうか.
		/// </summary>
		private bool _isImeOn;

		/// <summary>
		/// _resultのindex.
		/// </summary>
		private int _currentIndex;

		/// <summary>
		/// 準備.
		/// </summary>
		/// <returns>準備が完了されたかどうか.</returns>
		public bool Prepare()
		{
			if (!_files.TryGetFolderInfo())
			{
				return false;
			}

			// ProcessingFlow clears FinishEventHandler before it creates each operation, so only
			// this instance's handler runs on the next Finish.
			ProcessingFlow.FinishEventHandler += this.ProcessingFlow_FinishEventHandler;
			SetIMEOff();
			return true;
		}

		/// <summary>
		/// Filter
		/// </summary>
		/// <param name="list">対象のリスト.</param>
		/// <param name="inputs">input文字の配列.</param>
		/// <returns></returns>
		private IEnumerable<KeyValuePair<string, int>> Filter(IEnumerable<KeyValuePair<string, int>> list, string[] inputs)
		{
			_resultDic.Clear();
			var regex = Migemo.GetRegex(inputs[0]);
			var queryResults = list.Where(str =>
											{
												var match = regex.Match(str.Key);
												if (match.Success && !_resultDic.ContainsKey(str.Value))
												{
													_resultDic.Add(str.Value, str.Key);
												}
												return match.Success;
											});
			if (inputs.Length > 1)
			{
				return Filter(queryResults, inputs.Skip(1).ToArray());
			}
			return queryResults;
		}

		/// <summary>
		/// 実行.
		/// </summary>
		/// <param name="input">入力された文字.</param>
		/// <returns>入力された文字にヒットしたかどうか(空白だったらTrue).</returns>
		public bool Execute(string input)
		{
			var inputs = input.Split(new char[] { ' ' });
			var ret = false;

			// Each file name is paired with its position, and the positions of the hits are what
			// Select passes to SelectItem; hits on the 3rd and 7th files give the result [2, 6].
			var result = Filter(_files.Select((v, i) => new KeyValuePair<string, int>(v, i)), inputs).Select(element => element.Value).ToList();
			if (result.Count > 0)
			{
				Select(result[0]);
				_currentIndex = 0;
				_result = result;
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// 前に戻る.
		/// </summary>
		public void Previous()
		{
			// With no hits there is nothing to select, which also keeps Count - 1 from becoming an
			// index of -1.
			if (_result.Count == 0)
			{
				return;
			}

			if (_currentIndex <= 0)
			{
				_currentIndex = 0;
				Select(_result[_currentIndex]);
				return;
			}

			_currentIndex--;
			Select(_result[_currentIndex]);
		}

		/// <summary>
		/// 前に進む.
		/// </summary>
		public void Next()
		{
			if (_result.Count == 0)
			{
				return;
			}

			if (_currentIndex >= _result.Count - 1)
			{
				_currentIndex = _result.Count - 1;
				Select(_result[_currentIndex]);
				return;
			}

			_currentIndex++;
			Select(_result[_currentIndex]);
		}

		/// <summary>
		/// 選択.
		/// </summary>
		/// <param name="index">選択するAutomationElementのindex.</param>
		private void Select(int index)
		{
			_files.SelectItem(index);
		}

		/// <summary>
		/// IMEをOFFにする
		/// </summary>
		private void SetIMEOff()
		{
			var imeWindow = Win32.ImmGetDefaultIMEWnd(Target.MainWindowHandle);
			// IMC_GETOPENSTATUS returns zero when the IME is closed; only when the IME is open is
			// it recorded as on and then closed.
			if (Win32.SendMessage(imeWindow, Win32.WM_IME_CONTROL, new IntPtr(Win32.IMC_GETOPENSTATUS), IntPtr.Zero) == IntPtr.Zero)
			{
				_isImeOn = false;
			}
			else
			{
				_isImeOn = true;
				Win32.SendMessage(imeWindow, Win32.WM_IME_CONTROL, new IntPtr(Win32.IMC_SETOPENSTATUS), IntPtr.Zero);
			}
		}

		/// <summary>
		/// ProcessingFlowが閉じた時は、IMEを元に戻す.
		/// </summary>
		/// <param name="sender">EventSender.</param>
		/// <param name="e">EventArgs.</param>
		private void ProcessingFlow_FinishEventHandler(object sender, EventArgs e)
		{
			_files.Dispose();
			if (_isImeOn)
			{
				SetIMEOn();
			}
		}

		/// <summary>
		/// IMEをONにする.
		/// </summary>
		private void SetIMEOn()
		{
			var imeWindow = Win32.ImmGetDefaultIMEWnd(Target.MainWindowHandle);
			// Reopens the IME by sending IMC_SETOPENSTATUS with TRUE to the default IME window of
			// the same target.
			Win32.SendMessage(imeWindow, Win32.WM_IME_CONTROL, new IntPtr(Win32.IMC_SETOPENSTATUS), new IntPtr(Win32.TRUE));
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Clear()
		{
			_currentIndex = 0;
			_result.Clear();
		}
	}
}
