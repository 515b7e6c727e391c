/*
 * Chooses and drives the search operation for the current target window. Prepare refreshes Target,
 * moves the form to the target's location and picks an IOperationInternal. Execute, Previous, Next
 * and Clear then forward to that operation.
 */
using System.Windows.Automation;

namespace MigemizeWindows
{
    public class Run : IOperation
    {
        private IOperationInternal _operation;

        public bool Prepare()
        {
            // 操作対象ウィンドウの取得
            Target.Update(true);
            if (!Target.IsAvailable)
            {
                return false;
            }
            ViewController.SetFormLocation(Target.Location);

            // 操作を選択
            if (Target.CurrentProcess.ProcessName == "explorer" && Target.ElementInfo.ClassName == "UIItemsView" && Utility.IsOS7Later())
            {
                // This operation handles an Explorer item view on Windows 7 or later. An edit
                // control gets MigemoForEverything, and anything else gets the general Migemize.
                _operation = new MigemizeExplorer();
            }
            else if (Target.ElementInfo.ControlType == ControlType.Edit)
            {
                _operation = new MigemoForEverything();
            }
            else
            {
                _operation = new Migemize();
            }

            return _operation.Prepare();
        }

        public Run()
        {
            
        }

        public bool Execute(string input)
        {
            bool result = false;
            if (_operation == null) return false;

            // A single typed character only clears earlier results and counts as success. From two
            // characters on, the operation searches, so "k" shows nothing while "ka" runs a
            // search.
            if (input.Length >= 2)
            {
                result = _operation.Execute(input);
            }
            else
            {
                // 入力字数が少ないときは見やすさを優先して何もしない
                _operation.Clear();
                result = true;
            }

            return result;
        }

        public void Previous()
        {
            _operation.Previous();
        }

        public void Next()
        {
            _operation.Next();
        }

        public void Clear()
        {
            _operation.Clear();
        }
    }
}
