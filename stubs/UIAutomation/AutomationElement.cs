// Stand-in for Windows UI Automation (UIAutomationClient): AutomationElement over the Windows Forms
// windows of this process. The desktop's children are the open forms; an element wraps a control or
// an entry inside one. Every read and action runs on the thread that owns the control.
namespace System.Windows.Automation
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public sealed class AutomationElement
    {
        public static readonly AutomationProperty NameProperty = new AutomationProperty(n => n.Name);
        public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty(n => n.ControlType);
        public static readonly AutomationProperty IsContentElementProperty = new AutomationProperty(n => n.IsContentElement);
        public static readonly AutomationProperty IsKeyboardFocusableProperty = new AutomationProperty(n => n.IsKeyboardFocusable);
        public static readonly AutomationProperty IsSelectionItemPatternAvailableProperty = new AutomationProperty(n => n.CanSelectItem);

        internal readonly Node Node;

        internal AutomationElement(Node node)
        {
            this.Node = node;
        }

        public static AutomationElement RootElement
        {
            get { return new AutomationElement(DesktopNode.Instance); }
        }

        /// <summary>The control that has the keyboard focus in the open forms (null when none has).</summary>
        public static AutomationElement FocusedElement
        {
            get
            {
                var control = UiThread.Run<Control>(null, () =>
                {
                    var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    foreach (var form in forms)
                    {
                        var focused = FindFocused(form);
                        if (focused != null)
                        {
                            return focused;
                        }
                    }
                    // フォーカスの通知が来ないとき(ウィンドウマネージャのない X など)はアクティブなフォームの ActiveControl.
                    Control active = Form.ActiveForm;
                    if (active == null || !active.Visible)
                    {
                        return null;
                    }
                    while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                    {
                        active = ((ContainerControl)active).ActiveControl;
                    }
                    return active;
                });
                return control == null ? null : new AutomationElement(Node.Wrap(control));
            }
        }

        internal static Control FindFocused(Control control)
        {
            if (control.Focused)
            {
                return control;
            }
            foreach (Control child in control.Controls)
            {
                var focused = FindFocused(child);
                if (focused != null)
                {
                    return focused;
                }
            }
            return null;
        }

        public static AutomationElement FromHandle(IntPtr hwnd)
        {
            var control = hwnd == IntPtr.Zero ? null : Control.FromHandle(hwnd);
            if (control == null)
            {
                throw new ArgumentException("No window of this process has the handle " + hwnd + ".", "hwnd");
            }
            return new AutomationElement(Node.Wrap(control));
        }

        public AutomationElementInformation Current
        {
            get { return new AutomationElementInformation(this.Node); }
        }

        public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
        {
            return UiThread.Run(this.Node.Owner, () =>
            {
                var found = new List<AutomationElement>();
                this.Find(scope, condition, found, false);
                return new AutomationElementCollection(found);
            });
        }

        public AutomationElement FindFirst(TreeScope scope, Condition condition)
        {
            return UiThread.Run(this.Node.Owner, () =>
            {
                var found = new List<AutomationElement>();
                this.Find(scope, condition, found, true);
                return found.FirstOrDefault();
            });
        }

        private void Find(TreeScope scope, Condition condition, List<AutomationElement> found, bool firstOnly)
        {
            if ((scope & TreeScope.Element) != 0 && condition.Matches(this.Node))
            {
                found.Add(this);
                if (firstOnly)
                {
                    return;
                }
            }
            if ((scope & (TreeScope.Children | TreeScope.Descendants)) == 0)
            {
                return;
            }
            foreach (var child in this.Node.Children)
            {
                var element = new AutomationElement(child);
                if (condition.Matches(child))
                {
                    found.Add(element);
                    if (firstOnly)
                    {
                        return;
                    }
                }
                if ((scope & TreeScope.Descendants) != 0)
                {
                    element.Find(TreeScope.Descendants, condition, found, firstOnly);
                    if (firstOnly && found.Count > 0)
                    {
                        return;
                    }
                }
            }
        }

        public bool TryGetCurrentPattern(AutomationPattern pattern, out object patternObject)
        {
            var node = this.Node;
            patternObject = UiThread.Run(node.Owner, () => pattern.Supports(node) ? pattern.Create(node) : null);
            return patternObject != null;
        }

        public void SetFocus()
        {
            UiThread.Run(this.Node.Owner, this.Node.SetFocus);
        }

        public override bool Equals(object obj)
        {
            var other = obj as AutomationElement;
            return other != null && other.Node.Equals(this.Node);
        }

        public override int GetHashCode()
        {
            return this.Node.GetHashCode();
        }

        public static bool operator ==(AutomationElement left, AutomationElement right)
        {
            return object.ReferenceEquals(left, null) ? object.ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(AutomationElement left, AutomationElement right)
        {
            return !(left == right);
        }

        /// <summary>The element's properties, read when asked.</summary>
        public struct AutomationElementInformation
        {
            private readonly Node node;

            internal AutomationElementInformation(Node node)
            {
                this.node = node;
            }

            private T Read<T>(Func<Node, T> read)
            {
                var node = this.node;
                return UiThread.Run(node.Owner, () => read(node));
            }

            public string Name
            {
                get { return this.Read(n => n.Name); }
            }

            public string ClassName
            {
                get { return this.Read(n => n.ClassName); }
            }

            public ControlType ControlType
            {
                get { return this.Read(n => n.ControlType); }
            }

            /// <summary>Screen coordinates.</summary>
            public Rectangle BoundingRectangle
            {
                get { return this.Read(n => n.Bounds); }
            }

            public bool IsEnabled
            {
                get { return this.Read(n => n.IsEnabled); }
            }

            public bool IsOffscreen
            {
                get { return this.Read(n => n.IsOffscreen); }
            }

            public int NativeWindowHandle
            {
                get { return this.Read(n => n.NativeWindowHandle); }
            }

            public string AcceleratorKey
            {
                get { return this.Read(n => n.AcceleratorKey); }
            }

            public string AccessKey
            {
                get { return this.Read(n => n.AccessKey); }
            }
        }
    }

    public class AutomationElementCollection : IEnumerable
    {
        private readonly List<AutomationElement> elements;

        internal AutomationElementCollection(List<AutomationElement> elements)
        {
            this.elements = elements;
        }

        public int Count
        {
            get { return this.elements.Count; }
        }

        public AutomationElement this[int index]
        {
            get { return this.elements[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.elements.GetEnumerator();
        }
    }

    public sealed class TreeWalker
    {
        public static readonly TreeWalker ControlViewWalker = new TreeWalker();

        private TreeWalker()
        {
        }

        /// <summary>The parent element; null for the desktop.</summary>
        public AutomationElement GetParent(AutomationElement element)
        {
            var node = element.Node;
            var parent = UiThread.Run(node.Owner, () => node.Parent);
            return parent == null ? null : new AutomationElement(parent);
        }
    }
}
