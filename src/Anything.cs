/*
 * Lists the target window's commands in one ListForm: the toolbar buttons found by ToolBarList and
 * the menu commands found by MenuList2, both given the same form. Prepare refreshes Target, moves
 * the main form to the target's location and runs each part; the form is shown when a part found
 * something, otherwise it is disposed unseen and the balloon says nothing could be searched.
 */
using System.Collections.Generic;

namespace MigemizeWindows
{
    /// <summary>
    /// Implements IOperation, but only Prepare does any work; the list form handles the input, so
    /// the other interface members are empty.
    /// </summary>
    public class Anything : IOperation
    {
        private ListForm _form;

        private const string _funcName = "Anything";

        /// <summary>
        /// Always returns false; the list form takes the input after this method returns.
        /// </summary>
        public bool Prepare()
        {
            Target.Update(true);
            if (!Target.IsAvailable)
                return false;
            ViewController.SetFormLocation(Target.Location);

            _form = new ListForm(_funcName);

            // ToolBarList scans synchronously and hovers each button with the mouse, so it runs
            // first; MenuList2 opens the menus in a background task that keeps running after its
            // Prepare returns, and the mouse must not move over the target while it does.
            var parts = new List<IOperationAnything>() { new ToolBarList(), new MenuList2() };
            bool found = false;
            parts.ForEach(part =>
            {
                part.SetForm(_form);
                if (part.Prepare())
                {
                    found = true;
                }
            });

            if (found)
            {
                _form.Init();
                _form.Show();
                _form.Activate();
                _form.InitFocus();
            }
            else
            {
                _form.Dispose();
                ViewController.ShowBalloon("");
            }

            return false;
        }

        /// <summary>
        /// The remaining IOperation members do nothing for this operation.
        /// </summary>
        public void Previous() { }
        public void Next() { }

        public bool Execute(string input) { return false; }

        public void Clear() { }
    }
}
