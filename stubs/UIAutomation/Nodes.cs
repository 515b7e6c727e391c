// Stand-in for Windows UI Automation (UIAutomationClient): the element tree, read from the Windows
// Forms windows of this process. A node wraps the desktop, a control, or an entry inside a control
// (list box / combo box entry, tree node, tab page header, tool strip item, data grid view row), and
// answers every property and pattern from the live state of what it wraps. Callers reach nodes only
// through AutomationElement, which runs these members on the control's thread.
namespace System.Windows.Automation
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    internal abstract class Node
    {
        /// <summary>What the node stands for; two nodes are the same element when their keys are equal.</summary>
        protected abstract object Key { get; }

        /// <summary>The control whose thread serves this node.</summary>
        internal abstract Control Owner { get; }

        internal abstract Node Parent { get; }

        internal virtual IEnumerable<Node> Children
        {
            get { return Enumerable.Empty<Node>(); }
        }

        internal abstract string Name { get; }

        internal virtual string ClassName
        {
            get { return ""; }
        }

        internal abstract ControlType ControlType { get; }

        internal abstract Rectangle Bounds { get; }

        internal abstract bool IsOffscreen { get; }

        internal abstract bool IsEnabled { get; }

        internal virtual int NativeWindowHandle
        {
            get { return 0; }
        }

        internal virtual bool IsKeyboardFocusable
        {
            get { return this.IsEnabled; }
        }

        internal bool IsContentElement
        {
            get
            {
                var type = this.ControlType;
                return type != ControlType.MenuBar && type != ControlType.Menu && type != ControlType.ToolBar && type != ControlType.Separator;
            }
        }

        internal virtual string AcceleratorKey
        {
            get { return ""; }
        }

        internal virtual string AccessKey
        {
            get { return ""; }
        }

        // SelectionItemPattern
        internal virtual bool CanSelectItem
        {
            get { return false; }
        }

        internal virtual void SelectItem()
        {
            throw new InvalidOperationException();
        }

        internal virtual bool IsItemSelected
        {
            get { return false; }
        }

        // ExpandCollapsePattern
        internal virtual bool CanExpandCollapse
        {
            get { return false; }
        }

        internal virtual ExpandCollapseState ExpandCollapseState
        {
            get { return ExpandCollapseState.LeafNode; }
        }

        internal virtual void Expand()
        {
            throw new InvalidOperationException();
        }

        internal virtual void Collapse()
        {
            throw new InvalidOperationException();
        }

        // InvokePattern
        internal virtual bool CanInvoke
        {
            get { return false; }
        }

        internal virtual void Invoke()
        {
            throw new InvalidOperationException();
        }

        // ScrollItemPattern
        internal virtual bool CanScrollIntoView
        {
            get { return false; }
        }

        internal virtual void ScrollIntoView()
        {
            throw new InvalidOperationException();
        }

        // LegacyIAccessiblePattern (every element has it, as on Windows)
        internal virtual string LegacyValue
        {
            get { return ""; }
        }

        /// <summary>IAccessible.accSelect: 1 takes the focus, 2 makes this the only selection.</summary>
        internal virtual void LegacySelect(int flags)
        {
            if ((flags & 1) != 0)
            {
                this.SetFocus();
            }
            if ((flags & 2) != 0)
            {
                this.SelectItem();
            }
        }

        internal virtual void DoDefaultAction()
        {
            throw new InvalidOperationException();
        }

        internal virtual void SetFocus()
        {
            var owner = this.Owner;
            if (owner != null)
            {
                owner.Focus();
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as Node;
            return other != null && other.GetType() == this.GetType() && object.Equals(other.Key, this.Key);
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

        internal static Node Wrap(Control control)
        {
            return new ControlNode(control);
        }

        internal static Node Wrap(ToolStripItem item)
        {
            var host = item as ToolStripControlHost;
            if (host != null)
            {
                return new ControlNode(host.Control);
            }
            return new ToolStripItemNode(item);
        }

        /// <summary>Text as shown: "&amp;File" is "File", "&amp;&amp;" is "&amp;".</summary>
        internal static string WithoutMnemonics(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('&') < 0)
            {
                return text ?? "";
            }
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '&' && i + 1 < text.Length)
                {
                    i++;
                }
                sb.Append(text[i]);
            }
            return sb.ToString();
        }

        /// <summary>The underlined letter of "&amp;File" ('F'), or '\0'.</summary>
        internal static char Mnemonic(string text)
        {
            if (text == null)
            {
                return '\0';
            }
            for (int i = 0; i + 1 < text.Length; i++)
            {
                if (text[i] == '&')
                {
                    if (text[i + 1] != '&')
                    {
                        return char.ToUpperInvariant(text[i + 1]);
                    }
                    i++;
                }
            }
            return '\0';
        }

        internal static Rectangle ToScreen(Control control, Rectangle rect)
        {
            return rect.IsEmpty ? Rectangle.Empty : control.RectangleToScreen(rect);
        }
    }

    /// <summary>The desktop: its children are the visible forms of this process.</summary>
    internal sealed class DesktopNode : Node
    {
        internal static readonly DesktopNode Instance = new DesktopNode();

        protected override object Key
        {
            get { return typeof(DesktopNode); }
        }

        internal override Control Owner
        {
            get { return null; }
        }

        internal override Node Parent
        {
            get { return null; }
        }

        internal override IEnumerable<Node> Children
        {
            get
            {
                return Application.OpenForms.Cast<Form>().Where(f => f.TopLevel && f.Visible).Select(f => Wrap(f)).ToList();
            }
        }

        internal override string Name
        {
            get { return "Desktop"; }
        }

        internal override ControlType ControlType
        {
            get { return ControlType.Pane; }
        }

        internal override Rectangle Bounds
        {
            get { return SystemInformation.VirtualScreen; }
        }

        internal override bool IsOffscreen
        {
            get { return false; }
        }

        internal override bool IsEnabled
        {
            get { return true; }
        }

        internal override bool IsKeyboardFocusable
        {
            get { return false; }
        }

        internal override void SetFocus()
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>A control (a window on Windows).</summary>
    internal sealed class ControlNode : Node
    {
        private readonly Control control;

        internal ControlNode(Control control)
        {
            this.control = control;
        }

        protected override object Key
        {
            get { return this.control; }
        }

        internal override Control Owner
        {
            get { return this.control; }
        }

        internal override Node Parent
        {
            get
            {
                var form = this.control as Form;
                if (form != null && form.TopLevel)
                {
                    return DesktopNode.Instance;
                }
                var dropDown = this.control as ToolStripDropDown;
                if (dropDown != null && dropDown.OwnerItem != null)
                {
                    return Wrap(dropDown.OwnerItem);
                }
                return this.control.Parent != null ? Wrap(this.control.Parent) : DesktopNode.Instance;
            }
        }

        internal override IEnumerable<Node> Children
        {
            get
            {
                var listBox = this.control as ListBox;
                if (listBox != null)
                {
                    return Enumerable.Range(0, listBox.Items.Count).Select(i => (Node)new ListEntryNode(listBox, i)).ToList();
                }
                var comboBox = this.control as ComboBox;
                if (comboBox != null)
                {
                    return Enumerable.Range(0, comboBox.Items.Count).Select(i => (Node)new ListEntryNode(comboBox, i)).ToList();
                }
                var treeView = this.control as TreeView;
                if (treeView != null)
                {
                    return treeView.Nodes.Cast<TreeNode>().Select(n => (Node)new TreeItemNode(n)).ToList();
                }
                var tabControl = this.control as TabControl;
                if (tabControl != null)
                {
                    // タブの見出しと、選ばれているページの中身.
                    var children = tabControl.TabPages.Cast<TabPage>().Select(p => (Node)new TabItemNode(p)).ToList();
                    if (tabControl.SelectedTab != null)
                    {
                        children.Add(Wrap(tabControl.SelectedTab));
                    }
                    return children;
                }
                var toolStrip = this.control as ToolStrip;
                if (toolStrip != null)
                {
                    return toolStrip.Items.Cast<ToolStripItem>().Where(item => item.Available).Select(item => Wrap(item)).ToList();
                }
                var grid = this.control as DataGridView;
                if (grid != null)
                {
                    return Enumerable.Range(0, grid.Rows.Count).Where(i => !grid.Rows[i].IsNewRow && grid.Rows[i].Visible).Select(i => (Node)new RowNode(grid, i)).ToList();
                }
                return this.control.Controls.Cast<Control>().Where(c => c.Visible).Select(c => Wrap(c)).ToList();
            }
        }

        internal override string Name
        {
            get
            {
                if (this.control.AccessibleName != null)
                {
                    return this.control.AccessibleName;
                }
                if (this.control is ListBox)
                {
                    // ListBox.Text is the selected entry, which is not the list's window text.
                    return "";
                }
                if (this.control is TextBoxBase || this.control is ComboBox)
                {
                    return this.control.Text;
                }
                return WithoutMnemonics(this.control.Text);
            }
        }

        internal override string ClassName
        {
            get { return this.control.GetType().Name; }
        }

        internal override ControlType ControlType
        {
            get
            {
                var c = this.control;
                if (c is Form)
                {
                    return ControlType.Window;
                }
                if (c is Label)
                {
                    return ControlType.Text;
                }
                if (c is TextBoxBase)
                {
                    return ControlType.Edit;
                }
                if (c is CheckBox)
                {
                    return ControlType.CheckBox;
                }
                if (c is RadioButton)
                {
                    return ControlType.RadioButton;
                }
                if (c is ButtonBase)
                {
                    return ControlType.Button;
                }
                if (c is ListBox)
                {
                    return ControlType.List;
                }
                if (c is ComboBox)
                {
                    return ControlType.ComboBox;
                }
                if (c is TreeView)
                {
                    return ControlType.Tree;
                }
                if (c is TabControl)
                {
                    return ControlType.Tab;
                }
                if (c is GroupBox)
                {
                    return ControlType.Group;
                }
                if (c is MenuStrip)
                {
                    return ControlType.MenuBar;
                }
                if (c is ToolStripDropDown)
                {
                    return ControlType.Menu;
                }
                if (c is ToolStrip)
                {
                    return ControlType.ToolBar;
                }
                if (c is DataGridView)
                {
                    return ControlType.Table;
                }
                return ControlType.Pane;
            }
        }

        internal override Rectangle Bounds
        {
            get
            {
                if (this.control.Parent == null)
                {
                    return this.control.Bounds;
                }
                return this.control.Parent.RectangleToScreen(this.control.Bounds);
            }
        }

        internal override bool IsOffscreen
        {
            get { return !this.control.Visible; }
        }

        internal override bool IsEnabled
        {
            get { return this.control.Enabled; }
        }

        internal override int NativeWindowHandle
        {
            get { return this.control.IsHandleCreated ? this.control.Handle.ToInt32() : 0; }
        }

        internal override bool IsKeyboardFocusable
        {
            get { return this.control.CanSelect; }
        }

        internal override string AccessKey
        {
            get
            {
                if (this.control is TextBoxBase || this.control is ComboBox)
                {
                    return "";
                }
                var mnemonic = Mnemonic(this.control.Text);
                return mnemonic == '\0' ? "" : "Alt+" + mnemonic;
            }
        }

        internal override bool CanExpandCollapse
        {
            get { return this.control is ComboBox; }
        }

        internal override ExpandCollapseState ExpandCollapseState
        {
            get
            {
                var comboBox = this.control as ComboBox;
                if (comboBox == null)
                {
                    return ExpandCollapseState.LeafNode;
                }
                return comboBox.DroppedDown ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
        }

        internal override void Expand()
        {
            this.SetDroppedDown(true);
        }

        internal override void Collapse()
        {
            this.SetDroppedDown(false);
        }

        private void SetDroppedDown(bool droppedDown)
        {
            var comboBox = this.control as ComboBox;
            if (comboBox == null || !comboBox.Enabled)
            {
                throw new InvalidOperationException();
            }
            comboBox.DroppedDown = droppedDown;
        }

        internal override bool CanInvoke
        {
            get { return this.control is IButtonControl; }
        }

        internal override void Invoke()
        {
            var button = this.control as IButtonControl;
            if (button == null || !this.control.Enabled)
            {
                throw new InvalidOperationException();
            }
            button.PerformClick();
        }

        internal override string LegacyValue
        {
            get { return this.control is TextBoxBase || this.control is ComboBox ? this.control.Text : ""; }
        }

        internal override void DoDefaultAction()
        {
            var checkBox = this.control as CheckBox;
            var radioButton = this.control as RadioButton;
            if (!this.control.Enabled)
            {
                throw new InvalidOperationException();
            }
            if (checkBox != null)
            {
                checkBox.Checked = !checkBox.Checked;
            }
            else if (radioButton != null)
            {
                radioButton.Checked = true;
            }
            else if (this.CanInvoke)
            {
                this.Invoke();
            }
            else if (this.CanExpandCollapse)
            {
                this.SetDroppedDown(this.ExpandCollapseState != ExpandCollapseState.Expanded);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        internal override void SetFocus()
        {
            this.control.Focus();
        }
    }

    /// <summary>An entry of a list box or of a combo box (its drop-down list).</summary>
    internal sealed class ListEntryNode : Node
    {
        private readonly ListControl owner;
        private readonly int index;

        internal ListEntryNode(ListControl owner, int index)
        {
            this.owner = owner;
            this.index = index;
        }

        protected override object Key
        {
            get { return Tuple.Create(this.owner, this.index); }
        }

        internal override Control Owner
        {
            get { return this.owner; }
        }

        internal override Node Parent
        {
            get { return Wrap(this.owner); }
        }

        private ListBox ListBox
        {
            get { return this.owner as ListBox; }
        }

        private ComboBox ComboBox
        {
            get { return this.owner as ComboBox; }
        }

        internal override string Name
        {
            get
            {
                var item = this.ListBox != null ? this.ListBox.Items[this.index] : this.ComboBox.Items[this.index];
                return this.owner.GetItemText(item);
            }
        }

        internal override ControlType ControlType
        {
            get { return ControlType.ListItem; }
        }

        internal override Rectangle Bounds
        {
            get
            {
                if (this.ListBox != null)
                {
                    return ToScreen(this.ListBox, this.ListBox.GetItemRectangle(this.index));
                }
                if (!this.ComboBox.DroppedDown)
                {
                    return Rectangle.Empty;
                }
                // 開いたドロップダウンリストはコンボボックスのすぐ下に並ぶ.
                var combo = ToScreen(this.ComboBox, this.ComboBox.ClientRectangle);
                return new Rectangle(combo.X, combo.Bottom + this.index * this.ComboBox.ItemHeight, combo.Width, this.ComboBox.ItemHeight);
            }
        }

        internal override bool IsOffscreen
        {
            get
            {
                if (this.ListBox != null)
                {
                    return !this.ListBox.Visible || !this.ListBox.ClientRectangle.IntersectsWith(this.ListBox.GetItemRectangle(this.index));
                }
                return !this.ComboBox.DroppedDown;
            }
        }

        internal override bool IsEnabled
        {
            get { return this.owner.Enabled; }
        }

        internal override bool CanSelectItem
        {
            get { return this.ListBox == null || this.ListBox.SelectionMode != SelectionMode.None; }
        }

        internal override void SelectItem()
        {
            if (this.ComboBox != null)
            {
                this.ComboBox.SelectedIndex = this.index;
            }
            else if (this.ListBox.SelectionMode == SelectionMode.One)
            {
                this.ListBox.SelectedIndex = this.index;
            }
            else if (this.ListBox.SelectionMode != SelectionMode.None)
            {
                this.ListBox.ClearSelected();
                this.ListBox.SetSelected(this.index, true);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        internal override bool IsItemSelected
        {
            get { return this.ListBox != null ? this.ListBox.GetSelected(this.index) : this.ComboBox.SelectedIndex == this.index; }
        }

        internal override bool CanScrollIntoView
        {
            get { return this.ListBox != null; }
        }

        internal override void ScrollIntoView()
        {
            var listBox = this.ListBox;
            if (listBox == null)
            {
                throw new InvalidOperationException();
            }
            var visible = Math.Max(1, listBox.ClientSize.Height / Math.Max(1, listBox.ItemHeight));
            if (this.index < listBox.TopIndex)
            {
                listBox.TopIndex = this.index;
            }
            else if (this.index >= listBox.TopIndex + visible)
            {
                listBox.TopIndex = this.index - visible + 1;
            }
        }

        internal override void DoDefaultAction()
        {
            this.SelectItem();
        }
    }

    /// <summary>A tree view node; its children are in the tree only while it is expanded.</summary>
    internal sealed class TreeItemNode : Node
    {
        private readonly TreeNode node;

        internal TreeItemNode(TreeNode node)
        {
            this.node = node;
        }

        protected override object Key
        {
            get { return this.node; }
        }

        internal override Control Owner
        {
            get { return this.node.TreeView; }
        }

        internal override Node Parent
        {
            get { return this.node.Parent != null ? new TreeItemNode(this.node.Parent) : Wrap(this.node.TreeView); }
        }

        internal override IEnumerable<Node> Children
        {
            get
            {
                if (!this.node.IsExpanded)
                {
                    return Enumerable.Empty<Node>();
                }
                return this.node.Nodes.Cast<TreeNode>().Select(n => (Node)new TreeItemNode(n)).ToList();
            }
        }

        internal override string Name
        {
            get { return this.node.Text; }
        }

        internal override ControlType ControlType
        {
            get { return ControlType.TreeItem; }
        }

        internal override Rectangle Bounds
        {
            get { return ToScreen(this.node.TreeView, this.node.Bounds); }
        }

        internal override bool IsOffscreen
        {
            get { return !this.node.TreeView.Visible || !this.node.TreeView.ClientRectangle.IntersectsWith(this.node.Bounds); }
        }

        internal override bool IsEnabled
        {
            get { return this.node.TreeView.Enabled; }
        }

        internal override bool CanSelectItem
        {
            get { return true; }
        }

        internal override void SelectItem()
        {
            this.node.TreeView.SelectedNode = this.node;
        }

        internal override bool IsItemSelected
        {
            get { return this.node.TreeView.SelectedNode == this.node; }
        }

        internal override bool CanExpandCollapse
        {
            get { return true; }
        }

        internal override ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (this.node.Nodes.Count == 0)
                {
                    return ExpandCollapseState.LeafNode;
                }
                return this.node.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
        }

        internal override void Expand()
        {
            if (this.node.Nodes.Count == 0)
            {
                throw new InvalidOperationException();
            }
            this.node.Expand();
        }

        internal override void Collapse()
        {
            if (this.node.Nodes.Count == 0)
            {
                throw new InvalidOperationException();
            }
            this.node.Collapse();
        }

        internal override bool CanScrollIntoView
        {
            get { return true; }
        }

        internal override void ScrollIntoView()
        {
            this.node.EnsureVisible();
        }

        internal override void DoDefaultAction()
        {
            if (this.node.Nodes.Count == 0)
            {
                this.SelectItem();
            }
            else
            {
                this.node.Toggle();
            }
        }
    }

    /// <summary>The header of a tab page (the page's content is the TabPage control itself).</summary>
    internal sealed class TabItemNode : Node
    {
        private readonly TabPage page;

        internal TabItemNode(TabPage page)
        {
            this.page = page;
        }

        protected override object Key
        {
            get { return this.page; }
        }

        private TabControl TabControl
        {
            get { return (TabControl)this.page.Parent; }
        }

        internal override Control Owner
        {
            get { return this.page.Parent; }
        }

        internal override Node Parent
        {
            get { return Wrap(this.TabControl); }
        }

        internal override string Name
        {
            get { return WithoutMnemonics(this.page.Text); }
        }

        internal override ControlType ControlType
        {
            get { return ControlType.TabItem; }
        }

        internal override Rectangle Bounds
        {
            get { return ToScreen(this.TabControl, this.TabControl.GetTabRect(this.TabControl.TabPages.IndexOf(this.page))); }
        }

        internal override bool IsOffscreen
        {
            get { return !this.TabControl.Visible; }
        }

        internal override bool IsEnabled
        {
            get { return this.TabControl.Enabled; }
        }

        internal override bool CanSelectItem
        {
            get { return true; }
        }

        internal override void SelectItem()
        {
            // Windows' UI Automation switches the tab without moving the focus; Mono's TabControl takes it.
            var focused = Application.OpenForms.Cast<Form>().Select(AutomationElement.FindFocused).FirstOrDefault(c => c != null);
            this.TabControl.SelectedTab = this.page;
            if (focused != null && !focused.Focused)
            {
                focused.Focus();
            }
        }

        internal override bool IsItemSelected
        {
            get { return this.TabControl.SelectedTab == this.page; }
        }

        internal override void DoDefaultAction()
        {
            this.SelectItem();
        }
    }

    /// <summary>A menu or tool bar item; a drop-down's items are its children only while it is open.</summary>
    internal sealed class ToolStripItemNode : Node
    {
        private readonly ToolStripItem item;

        internal ToolStripItemNode(ToolStripItem item)
        {
            this.item = item;
        }

        protected override object Key
        {
            get { return this.item; }
        }

        internal override Control Owner
        {
            get
            {
                var top = this.item;
                while (top.OwnerItem != null)
                {
                    top = top.OwnerItem;
                }
                return top.Owner;
            }
        }

        internal override Node Parent
        {
            get
            {
                if (this.item.OwnerItem != null)
                {
                    return Wrap(this.item.OwnerItem);
                }
                return this.item.Owner != null ? Wrap(this.item.Owner) : DesktopNode.Instance;
            }
        }

        private ToolStripDropDownItem DropDownItem
        {
            get { return this.item as ToolStripDropDownItem; }
        }

        internal override IEnumerable<Node> Children
        {
            get
            {
                if (this.ExpandCollapseState != ExpandCollapseState.Expanded)
                {
                    return Enumerable.Empty<Node>();
                }
                return this.DropDownItem.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => Wrap(i)).ToList();
            }
        }

        internal override string Name
        {
            get { return this.item.AccessibleName ?? WithoutMnemonics(this.item.Text); }
        }

        internal override ControlType ControlType
        {
            get
            {
                if (this.item is ToolStripSeparator)
                {
                    return ControlType.Separator;
                }
                if (this.item is ToolStripMenuItem)
                {
                    return ControlType.MenuItem;
                }
                if (this.item is ToolStripSplitButton)
                {
                    return ControlType.SplitButton;
                }
                if (this.item is ToolStripLabel)
                {
                    return ControlType.Text;
                }
                return ControlType.Button;
            }
        }

        internal override Rectangle Bounds
        {
            get { return this.item.Owner != null ? ToScreen(this.item.Owner, this.item.Bounds) : Rectangle.Empty; }
        }

        internal override bool IsOffscreen
        {
            get { return !this.item.Visible; }
        }

        internal override bool IsEnabled
        {
            get { return this.item.Enabled; }
        }

        internal override bool IsKeyboardFocusable
        {
            get { return this.item.CanSelect; }
        }

        internal override string AcceleratorKey
        {
            get
            {
                var menuItem = this.item as ToolStripMenuItem;
                if (menuItem == null)
                {
                    return "";
                }
                if (!string.IsNullOrEmpty(menuItem.ShortcutKeyDisplayString))
                {
                    return menuItem.ShortcutKeyDisplayString;
                }
                if (menuItem.ShortcutKeys == Keys.None)
                {
                    return "";
                }
                return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(menuItem.ShortcutKeys);
            }
        }

        internal override string AccessKey
        {
            get
            {
                var mnemonic = Mnemonic(this.item.Text);
                if (mnemonic == '\0')
                {
                    return "";
                }
                return this.item.IsOnDropDown ? mnemonic.ToString() : "Alt+" + mnemonic;
            }
        }

        internal override bool CanExpandCollapse
        {
            get { return this.DropDownItem != null && this.DropDownItem.HasDropDownItems; }
        }

        internal override ExpandCollapseState ExpandCollapseState
        {
            get
            {
                if (!this.CanExpandCollapse)
                {
                    return ExpandCollapseState.LeafNode;
                }
                return this.DropDownItem.DropDown.Visible ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
        }

        internal override void Expand()
        {
            if (!this.CanExpandCollapse || !this.item.Enabled)
            {
                throw new InvalidOperationException();
            }
            this.DropDownItem.ShowDropDown();
        }

        internal override void Collapse()
        {
            if (!this.CanExpandCollapse)
            {
                throw new InvalidOperationException();
            }
            this.DropDownItem.HideDropDown();
        }

        internal override bool CanInvoke
        {
            get { return !(this.item is ToolStripSeparator) && !(this.item is ToolStripLabel) && !this.CanExpandCollapse; }
        }

        internal override void Invoke()
        {
            if (!this.CanInvoke || !this.item.Enabled)
            {
                throw new InvalidOperationException();
            }
            this.item.PerformClick();
        }

        internal override void DoDefaultAction()
        {
            if (this.CanExpandCollapse)
            {
                if (this.ExpandCollapseState == ExpandCollapseState.Expanded)
                {
                    this.Collapse();
                }
                else
                {
                    this.Expand();
                }
            }
            else
            {
                this.Invoke();
            }
        }

        internal override void SetFocus()
        {
            this.item.Select();
        }
    }

    /// <summary>A data grid view row: a Custom element whose value is its cells' values.</summary>
    internal sealed class RowNode : Node
    {
        private readonly DataGridView grid;
        private readonly int index;

        internal RowNode(DataGridView grid, int index)
        {
            this.grid = grid;
            this.index = index;
        }

        protected override object Key
        {
            get { return Tuple.Create(this.grid, this.index); }
        }

        private DataGridViewRow Row
        {
            get { return this.grid.Rows[this.index]; }
        }

        internal override Control Owner
        {
            get { return this.grid; }
        }

        internal override Node Parent
        {
            get { return Wrap(this.grid); }
        }

        internal override string Name
        {
            get { return "Row " + this.index; }
        }

        internal override ControlType ControlType
        {
            get { return ControlType.Custom; }
        }

        internal override Rectangle Bounds
        {
            get { return ToScreen(this.grid, this.grid.GetRowDisplayRectangle(this.index, false)); }
        }

        internal override bool IsOffscreen
        {
            get { return !this.grid.Visible || this.grid.GetRowDisplayRectangle(this.index, false).IsEmpty; }
        }

        internal override bool IsEnabled
        {
            get { return this.grid.Enabled; }
        }

        internal override string LegacyValue
        {
            get
            {
                return string.Join(";", this.Row.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue == null ? "" : c.FormattedValue.ToString()));
            }
        }

        internal override void LegacySelect(int flags)
        {
            if ((flags & 1) != 0)
            {
                this.SetFocus();
            }
            if ((flags & 2) != 0)
            {
                this.grid.ClearSelection();
                this.Row.Selected = true;
            }
        }

        internal override bool CanScrollIntoView
        {
            get { return true; }
        }

        internal override void ScrollIntoView()
        {
            if (this.grid.GetRowDisplayRectangle(this.index, false).IsEmpty)
            {
                this.grid.FirstDisplayedScrollingRowIndex = this.index;
            }
        }

        internal override void SetFocus()
        {
            this.grid.Focus();
            var cell = this.Row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            if (cell != null)
            {
                this.grid.CurrentCell = cell;
            }
        }
    }
}
