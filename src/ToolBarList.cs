using System;
using System.Linq;
using System.Windows.Automation;

namespace MigemizeWindows
{
    public class ToolBarList : IOperationAnything
    {
        ListForm _form;
        public bool Prepare()
        {
            if (_form == null)
            {
                _form = new ListForm("");
            }

            var root = AutomationElement.FromHandle(Target.MainWindowHandle);
            var ret = GetToolbarItems(root);
            if (ret)
            {
                _form.UpdateListBox();
            }

            return ret;
        }

        private bool GetToolbarItems(AutomationElement element) {
            int retCounter = 0;
            var toolBarCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ToolBar);
            var paneCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Pane);
            var windowCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Window);
            var orCondition = new OrCondition(toolBarCondition, paneCondition, windowCondition);
            element.FindAll(TreeScope.Children, orCondition).Cast<AutomationElement>().ForEach(el =>
            {
                if (_form.IsDisposed)
                {
                    return;
                }

                if (el.Current.ControlType == ControlType.ToolBar)
                {
                    if (GetToolbarItem(el))
                    {
                        retCounter++;
                    }
                }
                else if (GetToolbarItems(el))
                {
                    retCounter++;
                }
            });
            return retCounter>0;
        }

        private bool GetToolbarItem(AutomationElement el) {
            bool ret = false;
            if (_form.IsDisposed)
            {
                return false;
            }

            var elements = el.FindAll(TreeScope.Descendants, Condition.TrueCondition).Cast<AutomationElement>();
            var pos = System.Windows.Forms.Cursor.Position;
            elements.ForEach(item =>
            {
                try
                {
                    if (_form.IsDisposed)
                    {
                        return;
                    }

                    var type = item.Current.ControlType;
                    if (type.IsThroughElement())
                    {
                        return;
                    }

                    Utility.MouseMove(item.Current.BoundingRectangle.Location, 2, 2);
                    var name = item.Current.Name;
                    if (String.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    var originalName = name;
                    string displayName;
                    string shortcut;
                    bool canExpand;
                    if (RibbonUIList.FormatName("Toolbar", type, item, ref name, out displayName, out shortcut, out canExpand))
                    {
                        _form.AddList(ItemCategory.ToolbarItem, displayName, displayName, shortcut, el, originalName, item, item.Current.IsEnabled, System.Drawing.Rectangle.Empty, canExpand, false);
                    }

                    ret = true;
                }
                catch (Exception)
                {
                    // 不測の事態になって場所がわからないときは落ちない
                    return;
                }
            });
            System.Windows.Forms.Cursor.Position = pos;
            return ret;
        }

        public void SetForm(ListForm form)
        {
            _form = form;
        }
    }
}
