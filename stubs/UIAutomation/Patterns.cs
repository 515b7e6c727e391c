// Stand-in for Windows UI Automation (UIAutomationClient): the control patterns the program uses.
// Each acts on the Windows Forms control behind the element, on that control's thread.
namespace System.Windows.Automation
{
    public class AutomationPattern
    {
        internal readonly Func<Node, bool> Supports;
        internal readonly Func<Node, object> Create;

        internal AutomationPattern(Func<Node, bool> supports, Func<Node, object> create)
        {
            this.Supports = supports;
            this.Create = create;
        }
    }

    public enum ExpandCollapseState
    {
        Collapsed = 0,
        Expanded = 1,
        LeafNode = 3,
    }

    public class SelectionItemPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(n => n.CanSelectItem, n => new SelectionItemPattern(n));

        private readonly Node node;

        private SelectionItemPattern(Node node)
        {
            this.node = node;
        }

        public SelectionItemPatternInformation Current
        {
            get { return new SelectionItemPatternInformation(this.node); }
        }

        public void Select()
        {
            UiThread.Run(this.node.Owner, this.node.SelectItem);
        }

        public struct SelectionItemPatternInformation
        {
            private readonly Node node;

            internal SelectionItemPatternInformation(Node node)
            {
                this.node = node;
            }

            public bool IsSelected
            {
                get
                {
                    var node = this.node;
                    return UiThread.Run(node.Owner, () => node.IsItemSelected);
                }
            }
        }
    }

    public class ExpandCollapsePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(n => n.CanExpandCollapse, n => new ExpandCollapsePattern(n));

        private readonly Node node;

        private ExpandCollapsePattern(Node node)
        {
            this.node = node;
        }

        public ExpandCollapsePatternInformation Current
        {
            get { return new ExpandCollapsePatternInformation(this.node); }
        }

        public void Expand()
        {
            UiThread.Run(this.node.Owner, this.node.Expand);
        }

        public void Collapse()
        {
            UiThread.Run(this.node.Owner, this.node.Collapse);
        }

        public struct ExpandCollapsePatternInformation
        {
            private readonly Node node;

            internal ExpandCollapsePatternInformation(Node node)
            {
                this.node = node;
            }

            public ExpandCollapseState ExpandCollapseState
            {
                get
                {
                    var node = this.node;
                    return UiThread.Run(node.Owner, () => node.ExpandCollapseState);
                }
            }
        }
    }

    public class InvokePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(n => n.CanInvoke, n => new InvokePattern(n));

        private readonly Node node;

        private InvokePattern(Node node)
        {
            this.node = node;
        }

        public void Invoke()
        {
            UiThread.Run(this.node.Owner, this.node.Invoke);
        }
    }

    public class ScrollItemPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(n => n.CanScrollIntoView, n => new ScrollItemPattern(n));

        private readonly Node node;

        private ScrollItemPattern(Node node)
        {
            this.node = node;
        }

        public void ScrollIntoView()
        {
            UiThread.Run(this.node.Owner, this.node.ScrollIntoView);
        }
    }

    /// <summary>The IAccessible (MSAA) side of an element; every element has it.</summary>
    public class LegacyIAccessiblePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(n => true, n => new LegacyIAccessiblePattern(n));

        private readonly Node node;

        private LegacyIAccessiblePattern(Node node)
        {
            this.node = node;
        }

        public LegacyIAccessiblePatternInformation Current
        {
            get { return new LegacyIAccessiblePatternInformation(this.node); }
        }

        /// <summary>IAccessible.accSelect: 1 (SELFLAG_TAKEFOCUS) takes the focus, 2 (SELFLAG_TAKESELECTION) makes it the only selection.</summary>
        public void Select(int flagsSelect)
        {
            UiThread.Run(this.node.Owner, () => this.node.LegacySelect(flagsSelect));
        }

        public void DoDefaultAction()
        {
            UiThread.Run(this.node.Owner, this.node.DoDefaultAction);
        }

        public struct LegacyIAccessiblePatternInformation
        {
            private readonly Node node;

            internal LegacyIAccessiblePatternInformation(Node node)
            {
                this.node = node;
            }

            public string Value
            {
                get
                {
                    var node = this.node;
                    return UiThread.Run(node.Owner, () => node.LegacyValue);
                }
            }
        }
    }
}
