namespace MigemizeWindows
{
    using System.Text.RegularExpressions;
    using System.Windows.Automation;

    /// <summary>
    /// UI Automationで集めたコマンド(メニュー, ツールバー, リボン)の一覧用の名前.
    /// </summary>
    internal static class RibbonUIList
    {
        /// <summary>
        /// 一覧に載せる名前とショートカットキーを作る.
        /// </summary>
        /// <param name="parent">開いた親の項目のパス("File", "File | Recent"). 最上位ならnull.</param>
        /// <param name="type">要素の種類.</param>
        /// <param name="element">要素.</param>
        /// <param name="name">要素の名前. ニーモニックの&amp;, 改行, タブ以降のショートカットを除いた名前にする.</param>
        /// <param name="displayName">一覧に表示する名前("File | Save").</param>
        /// <param name="shortcut">ショートカットキー("Ctrl+S"). なければ空文字.</param>
        /// <param name="canExpand">開いて中の項目を表示できるかどうか.</param>
        /// <returns>一覧に載せない要素ならfalse.</returns>
        public static bool FormatName(string parent, ControlType type, AutomationElement element, ref string name, out string displayName, out string shortcut, out bool canExpand)
        {
            displayName = null;
            shortcut = "";
            canExpand = false;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // "&Save\tCtrl+S" → "Save" と "Ctrl+S".
            var text = name.Replace("\r", "").Replace("\n", "");
            var tab = text.IndexOf('\t');
            if (tab >= 0)
            {
                shortcut = text.Substring(tab + 1).Trim();
                text = text.Substring(0, tab);
            }
            text = Regex.Replace(text, @"&(&|(?=\S))", "$1").Trim();
            if (text == "")
            {
                return false;
            }

            if (shortcut == "")
            {
                shortcut = element.Current.AcceleratorKey ?? "";
            }
            name = text;
            displayName = parent == null ? text : parent + " | " + text;
            canExpand = element.CanExpandElement(type);
            return true;
        }
    }
}
