namespace MigemizeWindows
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Automation;

    /// <summary>
    /// AutomationElementの拡張メソッド.
    /// </summary>
    internal static class AutomationElementExtensions
    {
        /// <summary>
        /// IAccessible.accSelectのSELFLAG_TAKEFOCUS.
        /// </summary>
        private const int SELFLAG_TAKEFOCUS = 1;

        /// <summary>
        /// 親要素を取得する.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>親要素(デスクトップの親はnull).</returns>
        public static AutomationElement GetParent(this AutomationElement element)
        {
            return TreeWalker.ControlViewWalker.GetParent(element);
        }

        /// <summary>
        /// 祖先の名前を " | " でつないだパスを取得する(例: "File | Save").
        /// 名前のない祖先は飛ばす.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <param name="depth">さかのぼる祖先の数.</param>
        /// <returns>祖先から要素自身までの名前のパス.</returns>
        public static string GetAncestors(this AutomationElement element, int depth)
        {
            var names = new List<string>();
            var name = element.Current.Name;
            if (!string.IsNullOrEmpty(name))
            {
                names.Add(name);
            }

            var root = AutomationElement.RootElement;
            var parent = element.GetParent();
            for (int i = 0; i < depth && parent != null && parent != root; i++)
            {
                name = parent.Current.Name;
                if (!string.IsNullOrEmpty(name))
                {
                    names.Insert(0, name);
                }
                parent = parent.GetParent();
            }

            return string.Join(" | ", names);
        }

        /// <summary>
        /// 開いて中の項目を表示できる要素(サブメニューを持つメニュー項目, ドロップダウンを持つボタン, コンボボックス)かどうか.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <param name="type">要素の種類.</param>
        /// <returns>展開できればtrue.</returns>
        public static bool CanExpandElement(this AutomationElement element, ControlType type)
        {
            if (type != ControlType.MenuItem && type != ControlType.SplitButton && type != ControlType.Button && type != ControlType.ComboBox)
            {
                return false;
            }

            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern))
                {
                    return false;
                }
                return ((ExpandCollapsePattern)pattern).Current.ExpandCollapseState != ExpandCollapseState.LeafNode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 既定のアクションを実行する(メニューなら開く/閉じる, ボタンなら押す).
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>実行できたらtrue.</returns>
        public static bool TryDoDefaultAction(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(LegacyIAccessiblePattern.Pattern, out pattern))
                {
                    return false;
                }
                ((LegacyIAccessiblePattern)pattern).DoDefaultAction();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 要素を実行する. 押せるものは押し, 選べるものは選び, 開けるものは開閉し, それ以外は既定のアクション.
        /// </summary>
        /// <param name="element">要素.</param>
        public static void DoAction(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (element.TryGetCurrentPattern(InvokePattern.Pattern, out pattern))
                {
                    ((InvokePattern)pattern).Invoke();
                    return;
                }
                if (element.TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern))
                {
                    ((SelectionItemPattern)pattern).Select();
                    return;
                }
                if (element.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern))
                {
                    var expandCollapse = (ExpandCollapsePattern)pattern;
                    if (expandCollapse.Current.ExpandCollapseState == ExpandCollapseState.Expanded)
                    {
                        expandCollapse.Collapse();
                    }
                    else
                    {
                        expandCollapse.Expand();
                    }
                    return;
                }
            }
            catch (Exception)
            {
            }

            element.TryDoDefaultAction();
        }

        /// <summary>
        /// 項目(リスト, ツリー, タブの項目など)を選択する.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>選択できたらtrue.</returns>
        public static bool TrySelectItem(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern))
                {
                    return false;
                }
                ((SelectionItemPattern)pattern).Select();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// タブのindex番目の項目を選択する.
        /// </summary>
        /// <param name="element">タブ.</param>
        /// <param name="index">選択するタブの位置.</param>
        /// <returns>選択できたらtrue.</returns>
        public static bool TrySelectTab(this AutomationElement element, int index)
        {
            try
            {
                var tabItems = element.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem));
                if (index < 0 || index >= tabItems.Count)
                {
                    return false;
                }
                return tabItems[index].TrySelectItem();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// タブの項目の数を取得する.
        /// </summary>
        /// <param name="element">タブ.</param>
        /// <returns>タブの項目の数.</returns>
        public static int GetTabCount(this AutomationElement element)
        {
            try
            {
                return element.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem)).Count;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 項目が選択されているかどうか.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>選択されていればtrue.</returns>
        public static bool IsSelected(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern))
                {
                    return false;
                }
                return ((SelectionItemPattern)pattern).Current.IsSelected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 中の要素の見出しになるグループかどうか(グループボックスか, 名前のあるペイン).
        /// タブのページはタブの名前が見出しになるので含めない.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>グループならtrue.</returns>
        public static bool IsGroup(this AutomationElement element)
        {
            try
            {
                var type = element.Current.ControlType;
                if (type == ControlType.Group)
                {
                    return true;
                }
                if (type != ControlType.Pane || string.IsNullOrEmpty(element.Current.Name))
                {
                    return false;
                }
                var parent = element.GetParent();
                return parent != null && parent.Current.ControlType != ControlType.Tab;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// コンボボックスを開く.
        /// </summary>
        /// <param name="element">コンボボックス.</param>
        /// <returns>開けたらtrue.</returns>
        public static bool ExpandComboBox(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern))
                {
                    return false;
                }
                ((ExpandCollapsePattern)pattern).Expand();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 項目が見えるところまでスクロールする.
        /// </summary>
        /// <param name="element">要素.</param>
        public static void ScrollIntoView(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (element.TryGetCurrentPattern(ScrollItemPattern.Pattern, out pattern))
                {
                    ((ScrollItemPattern)pattern).ScrollIntoView();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// IAccessible経由でフォーカスを移す(SetFocusの効かないCustomの要素用).
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>移せたらtrue.</returns>
        public static bool TrySetFocusLegacy(this AutomationElement element)
        {
            try
            {
                object pattern;
                if (!element.TryGetCurrentPattern(LegacyIAccessiblePattern.Pattern, out pattern))
                {
                    return false;
                }
                ((LegacyIAccessiblePattern)pattern).Select(SELFLAG_TAKEFOCUS);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// アクセスキー(例: "Alt+F")を取得する.
        /// </summary>
        /// <param name="element">要素.</param>
        /// <returns>アクセスキー. なければ空文字.</returns>
        public static string GetAccessKeys(this AutomationElement element)
        {
            try
            {
                return element.Current.AccessKey ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
