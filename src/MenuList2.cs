using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Threading;
using System.Threading.Tasks;

namespace MigemizeWindows
{
    public class MenuList2 : IOperationAnything
    {
        ListForm _form;
        public bool Prepare()
        {
            if (_form == null)
            {
                _form = new ListForm("");
            }

            var root = AutomationElement.FromHandle(Target.MainWindowHandle);
            var ret = GetMenuBar(root);
            if (ret)
            {
                _form.UpdateListBox();
            }

            return ret;
        }

        private bool GetMenuBar(AutomationElement element)
        {
            var menuBars = new List<AutomationElement>();
            var ret = GetMenuBars(element, menuBars);
            if (!ret)
            {
                return ret;
            }

            var tokenSource = new CancellationTokenSource();
            var ct = tokenSource.Token;
            _form.SetCancellation(tokenSource);

            Task.Factory.StartNew(() =>
            {
                ct.ThrowIfCancellationRequested();
                try
                {
                    _form.EnableDeactiveCheck(false);
                    menuBars.ForEach(menuBar =>
                    {
                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }

                        GetMenu(menuBar, null, new List<AutomationElement>(), ct);
                    });
                    _form.EnableDeactiveCheck(true);
                }
                finally
                {
                    GlobalKeyboardCapture.ClearHandler();
                }

                _form.AdjustFormSize();
            }, tokenSource.Token).ContinueWith(t =>
            {
                _form.SetCancellation(null);
                tokenSource.Dispose();
                tokenSource = null;
            });

            return ret;
        }

        private bool GetMenuBars(AutomationElement element, List<AutomationElement>menuBars) {
            int retCounter = 0;
            var menuBarCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.MenuBar);
            var paneCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Pane);
            var windowCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Window);
            var orCondition = new OrCondition(menuBarCondition, paneCondition, windowCondition);
            element.FindAll(TreeScope.Children, orCondition).Cast<AutomationElement>().ForEach(el =>
            {
                if (el.Current.ControlType == ControlType.MenuBar)
                {
                    menuBars.Add(el);
                    retCounter++;
                }
                else if (GetMenuBars(el, menuBars))
                {
                    retCounter++;
                }
            });
            return retCounter>0;
        }

        private bool GetMenu(AutomationElement element, string parent, List<AutomationElement> groups, CancellationToken ct)
        {
            var isCancel = false;
            var ret = false;
            if (ct.IsCancellationRequested)
            {
                ct.ThrowIfCancellationRequested();
            }

            element.FindAll(TreeScope.Descendants, Condition.TrueCondition).Cast<AutomationElement>().ForEach(item =>
            {
                if (isCancel)
                {
                    return;
                }

                try
                {
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }

                    var type = item.Current.ControlType;
                    if (type.IsThroughElement())
                    {
                        return;
                    }

                    var name = item.Current.Name;
                    if (string.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    var originalName = name;
                    string displayName;
                    string shortcut;
                    bool canExpand;
                    if (RibbonUIList.FormatName(parent, type, item, ref name, out displayName, out shortcut, out canExpand))
                    {
                        bool expandedGroup = false;
                        if (item.CanExpandElement(type))
                        {
                            item.TryDoDefaultAction();
                            groups.Add(item);
                            GetMenu(item, parent == null ? originalName : parent + " | " + originalName, groups, ct);
                            groups.RemoveAt(groups.Count - 1);
                            item.TryDoDefaultAction();
                            expandedGroup = true;
                        }
                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }
                        _form.AddList(ItemCategory.MenuItemUIAutomation, displayName, displayName, shortcut, groups, originalName, item, item.Current.IsEnabled, System.Drawing.Rectangle.Empty, canExpand, expandedGroup);
                    }

                    ret = true;
                }
                catch (Exception)
                {
                    // 不測の事態になって場所がわからないときは落ちない
                    isCancel=true;
                }
            });
            if (ct.IsCancellationRequested)
            {
                ct.ThrowIfCancellationRequested();
            }

            if (ret)
            {
                _form.UpdateListBox();
            }

            return ret;
        }

        public void SetForm(ListForm form)
        {
            _form = form;
        }
    }
}
