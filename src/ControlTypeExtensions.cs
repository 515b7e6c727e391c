namespace MigemizeWindows
{
    using System.Windows.Automation;

    /// <summary>
    /// ControlTypeの拡張メソッド.
    /// </summary>
    internal static class ControlTypeExtensions
    {
        /// <summary>
        /// 一覧に載せずに素通りする要素(区切り線やスクロールバーなど, 名前があっても実行するものではない)かどうか.
        /// </summary>
        /// <param name="type">要素の種類.</param>
        /// <returns>素通りするならtrue.</returns>
        public static bool IsThroughElement(this ControlType type)
        {
            return type == ControlType.Separator
                || type == ControlType.ScrollBar
                || type == ControlType.Thumb
                || type == ControlType.TitleBar;
        }

        /// <summary>
        /// 中の要素を探しに入る入れ物(グループ, ペイン, タブ)かどうか.
        /// </summary>
        /// <param name="type">要素の種類.</param>
        /// <returns>入れ物ならtrue.</returns>
        public static bool IsGroupElement(this ControlType type)
        {
            return type == ControlType.Group
                || type == ControlType.Pane
                || type == ControlType.Tab;
        }

        /// <summary>
        /// 名前が画面に見える文字になっている要素(ラベル, ボタン, チェックボックス, ラジオボタン, コンボボックス)かどうか.
        /// </summary>
        /// <param name="type">要素の種類.</param>
        /// <returns>文字を持つならtrue.</returns>
        public static bool HasText(this ControlType type)
        {
            return type == ControlType.Text
                || type == ControlType.Button
                || type == ControlType.CheckBox
                || type == ControlType.RadioButton
                || type == ControlType.ComboBox;
        }
    }
}
