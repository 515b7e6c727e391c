using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Drawing;

namespace MigemizeWindows
{
    static class ControlTypeCommands
    {
        public static ComboBoxCommand ComboBox { get; private set; }
        public static TableCommand Table { get; private set; }
        public static DefaultCommand Default { get; private set; }

        static ControlTypeCommands() {
            ComboBox = new ComboBoxCommand();
            Table = new TableCommand();
            Default = new DefaultCommand();
        }
    }
        
    static class CommandCollection
    {
        public static Dictionary<ControlType, ICommand> Controls;

        static CommandCollection()
        {
            Controls = new Dictionary<ControlType, ICommand>();
            Controls.Add(ControlType.ComboBox, ControlTypeCommands.ComboBox);
            Controls.Add(ControlType.Table, ControlTypeCommands.Table);
            Controls.Add(ControlType.Tree, ControlTypeCommands.Default);
            Controls.Add(ControlType.List, ControlTypeCommands.Default);
            Controls.Add(ControlType.DataGrid, ControlTypeCommands.Default);
        }
        

        /// <summary>
        /// Dictionaryに登録されているか調べ、登録されていればコマンドを返す
        /// </summary>
        public static bool TryGetCommand(ControlType type, out ICommand command)
        {
            if (!Controls.ContainsKey(type)) {
                command = null;
                return false;
            }

            command = Controls[type];
            return true;
        }
    }

    class ComboBoxCommand : ICommand
    {
        public void GetNames(AutomationElementCollection elements, out Dictionary<int, string> results)
        {
            int index = 0;
            results = new Dictionary<int, string>(elements.Count);
            foreach (AutomationElement item in elements) {
                results.Add(index, item.Current.Name);
                index++;
            }
        }

        public void Select(AutomationElement element)
        {
            var bounds = element.Current.BoundingRectangle;
            Rectangle rect = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
            Utility.MouseMove(rect.X + rect.Width / 2, rect.Y + 2 + rect.Height / 2, 0, 0);
            System.Threading.Thread.Sleep(10);
            Utility.MouseMove(rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0, 0);
        }
    }

    class TableCommand : ICommand
    {
        public void GetNames(AutomationElementCollection elements, out Dictionary<int, string> results)
        {
            int index = 0;
            results = new Dictionary<int, string>(elements.Count);
            foreach (AutomationElement item in elements) {
                object patternObj;
                if (item.TryGetCurrentPattern(LegacyIAccessiblePattern.Pattern, out patternObj)) {
                    results.Add(index, item.Current.Name + "!" + ((LegacyIAccessiblePattern)patternObj).Current.Value);
                    index++;
                }
            }
        }

        public void Select(AutomationElement element)
        {
            object patternObj;
            if (element.TryGetCurrentPattern(LegacyIAccessiblePattern.Pattern, out patternObj)) {
                // .Selectを実行すると、ウィンドウのアクティブ状態が変わるらしい……
                // .Selectの直前に保存して、どんなことがあっても最初にアクティブな状態に戻るようにする
                var lastWindowHandle = Win32.GetForegroundWindow();
                ((LegacyIAccessiblePattern)patternObj).Select(2);
                if (lastWindowHandle != Win32.GetForegroundWindow()) {
                    Win32.SetForegroundWindow(lastWindowHandle);
                }
            }
        }
    }

    class DefaultCommand : ICommand
    {
        public void GetNames(AutomationElementCollection elements, out Dictionary<int, string> results)
        {
            int index = 0;
            results = new Dictionary<int, string>(elements.Count);
            foreach (AutomationElement item in elements) {
                results.Add(index, item.Current.Name);
                index++;
            }
        }
        
        public void Select(AutomationElement element)
        {
            object patternObj;
            if (element.TryGetCurrentPattern(SelectionItemPattern.Pattern, out patternObj)) {
                // SelectionItemPattern.Selectを実行すると、ウィンドウのアクティブ状態が変わるらしい……
                // SelectionItemPattern.Selectの直前に保存して、どんなことがあっても最初にアクティブな状態に戻るようにする
                var lastWindowHandle = Win32.GetForegroundWindow();
                ((SelectionItemPattern)patternObj).Select();
                if (lastWindowHandle != Win32.GetForegroundWindow()) {
                    Win32.SetForegroundWindow(lastWindowHandle);
                }
            }
        }
    }
}
