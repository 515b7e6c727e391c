/*
 * Collects the named content elements of the target application's main window through UI
 * Automation and feeds them into a ListForm search list, labelling each with its tab and enclosing
 * group names. Prepare first records the tab items, then shows the form and starts a background
 * task. That task scans the current tab, selects every other tab in turn to scan its page, scans
 * the whole window, and then reselects the original tab. Nested panes and groups are queued in
 * _groups by PrepareElements and drained through GetGroupElement, while _groupElements holds the
 * group elements used to build labels. A shared CancellationTokenSource lets the form stop the scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Automation;

using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;


namespace MigemizeWindows
{
    /// <summary>
    /// Implements IOperation, but only Prepare does any work; the other interface members are
    /// empty.
    /// </summary>
    public class TextSearch : IOperation
    {
        private ListForm _form;
        /// <summary>
        /// Group elements found by GetGroup under the content root being scanned; PrepareElements
        /// tests each text element's bounding rectangle against them to choose a group name for its
        /// label.
        /// </summary>
        private List<AutomationElement> _groupElements = new List<AutomationElement>();

        /// <summary>
        /// Work queue of child elements that are groups themselves, filled by PrepareElements; the
        /// drain loops keep going until it is empty, because each dequeued group can enqueue
        /// further nested groups.
        /// </summary>
        private Queue<AutomationElement> _groups = new Queue<AutomationElement>(100);
        /// <summary>
        /// Maps each tab item to its parent tab bar, filled by GetTab; Prepare walks it to show and
        /// scan each page, counting positions in tabCount.
        /// </summary>
        private Dictionary<AutomationElement, AutomationElement> _tabs = new Dictionary<AutomationElement, AutomationElement>();

        private const string _funcName = "TextSearch";
        /// <summary>
        /// Position of the selected tab item among the tab bar's TabItem children; stays 0 if no
        /// item reports being selected, and GetTab then takes the first item as _currentTab.
        /// </summary>
        private int _currentTabIndex = 0;
        private AutomationElement _currentTab;

        /// <summary>
        /// Always returns false; the list is filled asynchronously after this method returns.
        /// </summary>
        public bool Prepare()
        {
            Target.Update(true);
            if (!Target.IsAvailable)
                return false;
            ViewController.SetFormLocation(Target.Location);

            // Every search starts from the automation element of the target's main window handle.
            AutomationElement root = AutomationElement.FromHandle(Target.MainWindowHandle);

            // Fills _tabs and the current-tab fields; a non-empty _tabs leads to the per-tab scan,
            // otherwise the flat scan in the else branch runs.
            GetTab(root);
            if (_tabs.Count > 0)
            {
                _form = new ListForm(_funcName);
                _form.Init();
                _form.Show();
                _form.Activate();
                _form.InitFocus();

                // setup tab
                var tabbar = _currentTab.GetParent();
                // Pages are searched from the parent of the tab bar, so the scan covers the
                // container that holds both the tab bar and the page content.
                var tabContent = tabbar.GetParent();

                // isTab chooses how other pages are shown: by index through the tab bar when its
                // type is Tab, otherwise by selecting each item itself.
                bool isTab = false;
                if (tabbar.Current.ControlType == ControlType.Tab)
                    isTab = true;

                var tokenSource = new CancellationTokenSource();
                var ct = tokenSource.Token;

                // The form receives the token source so it can cancel the scan; the continuation
                // clears it and disposes the source however the task ended.
                _form.SetCancellation(tokenSource);

                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    ct.ThrowIfCancellationRequested();


                    // Entries on the current page are prefixed with the selected tab's name.
                    string parents = _currentTab == null ? null : _currentTab.Current.Name;
                    // elements in groups
                    GetGroup(tabContent);
                    // Direct children are added first; groups they contain land in _groups and are
                    // drained by the loop that follows.
                    PrepareElements(tabContent, parents, _currentTab, _currentTabIndex, ct);
                    while (!_groups.IsEmpty())
                    {
                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }

                        var group = _groups.Dequeue();
                        GetGroupElement(group, parents, _currentTab, ct, _currentTabIndex);
                    }

                    // The cursor position is saved here and restored in finally, after all the tab
                    // switching.
                    var pt = System.Windows.Forms.Cursor.Position;
                    try
                    {
                        // Deactivation checking is turned off while other tabs are being selected,
                        // and turned back on only when the scan completes without an exception.
                        _form.EnableDeactiveCheck(false);
                        // elements in tabs
                        int tabCount = 0;
                        _tabs.ForEach(tab =>
                        {
                            if (ct.IsCancellationRequested)
                            {
                                ct.ThrowIfCancellationRequested();
                            }
                            if (isTab)
                            { // pattern : tab
                                // The current tab was already scanned above, so it only advances
                                // the counter.
                                if (tabCount == _currentTabIndex)
                                {
                                    tabCount++;
                                    return;
                                }
                                // Wraps the counter to the first tab once it reaches the tab bar's
                                // count; for example, with 3 tabs reported and tabCount at 3, tab
                                // 0 is selected.
                                if (tab.Value.GetTabCount() <= tabCount)
                                    tabCount = 0;
                                tab.Value.TrySelectTab(tabCount);
                            }
                            else
                            { // pattern : item
                                tab.Key.TrySelectItem();

                            }
                            parents = tab.Key.Current.Name;

                            // After switching, the content is rescanned from the tab bar's parent,
                            // now with this tab's name as the label prefix.
                            tabContent = tab.Value.GetParent();

                            GetGroup(tabContent);
                            PrepareElements(tabContent, parents, tab.Key, tabCount, ct);
                            while (!_groups.IsEmpty())
                            {
                                var group = _groups.Dequeue();
                                GetGroupElement(group, parents, tab.Key, ct, tabCount);
                            }
                            tabCount++;
                        });

                        // Last, the whole window is scanned from root with no prefix; with 3 tabs
                        // visited and no wrap, these entries get id 3.
                        if (PrepareElements(root, null, root, tabCount, ct))
                        {
                            while (!_groups.IsEmpty())
                            {
                                var group = _groups.Dequeue();
                                GetGroupElement(group, null, root, ct, tabCount);
                            }
                        }

                        // go back to current tab
                        if (isTab)
                        {
                            // Restores the page the user started on, by index or by selecting the
                            // item.
                            tabbar.TrySelectTab(_currentTabIndex);
                        }
                        else
                        { // pattern : item
                            _currentTab.TrySelectItem();
                        }
                        if (ct.IsCancellationRequested)
                        {
                            ct.ThrowIfCancellationRequested();
                        }
                        // The list is refreshed, resized and rechecked only when the scan was not
                        // cancelled.
                        _form.UpdateListBox();
                        _form.AdjustFormSize();
                        _form.InitializeChecker();
                        _form.EnableDeactiveCheck(true);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Runs on every exit from the scan, including cancellation and errors.
                        GlobalKeyboardCapture.ClearHandler();
                        System.Windows.Forms.Cursor.Position = pt;
                    }

                }, tokenSource.Token).ContinueWith(t =>
                {
                    _form.SetCancellation(null);
                    tokenSource.Dispose();
                    tokenSource = null;
                });
            }
            else
            {
                _form = new ListForm(_funcName);
                var tokenSource = new CancellationTokenSource();
                var ct = tokenSource.Token;

                _form.SetCancellation(tokenSource);

                // Without tabs, the form is shown only if the root's direct children yield a text
                // entry or a group; otherwise it is disposed unseen.
                GetGroup(root);
                if (PrepareElements(root, null, root, 0, ct))
                {
                    _form.Init();
                    _form.Show();
                    _form.Activate();
                    _form.InitFocus();


                    // Only queued groups are processed in the background, since the first level
                    // was already added synchronously.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        ct.ThrowIfCancellationRequested();
                        while (!_groups.IsEmpty())
                        {
                            var group = _groups.Dequeue();
                            GetGroupElement(group, null, root, ct, 0);
                        }
                        _form.AdjustFormSize();
                        _form.InitializeChecker();
                    }, tokenSource.Token).ContinueWith(t =>
                    {
                        _form.SetCancellation(null);
                        tokenSource.Dispose();
                        tokenSource = null;
                    });
                }
                else
                {
                    _form.Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one group's elements and refreshes the list, so results appear group by group;
        /// nested groups it finds are appended to _groups for the caller's loop.
        /// </summary>
        private void GetGroupElement(AutomationElement element, string parents, AutomationElement tab, CancellationToken ct, int tabId)
        {
            PrepareElements(element, parents, tab, tabId, ct);
            if (ct.IsCancellationRequested)
            {
                ct.ThrowIfCancellationRequested();
            }
            _form.UpdateListBox();
        }

        /// <summary>
        /// Replaces _groupElements with the Pane and Group descendants that IsGroup accepts;
        /// Descendants scope includes every nested level.
        /// </summary>
        private void GetGroup(AutomationElement element)
        {
            _groupElements.Clear();
            var paneCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Pane);
            var groupCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group);
            var condition = new OrCondition(paneCondition, groupCondition);

            var collection = element.FindAll(TreeScope.Descendants, condition);

            foreach (AutomationElement child in collection)
            {
                if (child.IsGroup() == false)
                    continue;

                _groupElements.Add(child);
            }
        }

        /// <summary>
        /// Uses only the first Tab control found below element and records its direct TabItem
        /// children.
        /// </summary>
        private void GetTab(AutomationElement element)
        {
            var tabItemCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem);

            var tabCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Tab);
            var tabElement = element.FindFirst(TreeScope.Descendants, tabCondition);
            if (tabElement == null)
                return;

            var collection = tabElement.FindAll(TreeScope.Children, tabItemCondition);
            var list = collection.Cast<AutomationElement>();

            var index = 0;
            // index counts positions in the children list, so _currentTabIndex is the selected
            // item's position among them.
            list.ForEach((child) =>
            {
                if (child.IsSelected())
                {
                    _currentTabIndex = index;
                    _currentTab = child;
                    _tabs.Add(child, child.GetParent());
                }
                else
                {
                    _tabs.Add(child, child.GetParent());
                }
                index++;
            });
            if (_currentTab == null)
                _currentTab = list.FirstOrDefault();
        }

        /// <summary>
        /// Scans only the direct content children of element: groups are queued and named text
        /// elements are added to the form. Returns true if anything was added or _groups is
        /// non-empty, including groups left over from earlier calls.
        /// </summary>
        private bool PrepareElements(AutomationElement element, string parents, AutomationElement tab, int tabId, CancellationToken ct)
        {
            bool ret = false;
            if (element == null)
                return false;

            var contentCondition = new PropertyCondition(AutomationElement.IsContentElementProperty, true);

            var collection = element.FindAll(TreeScope.Children, contentCondition);
            var list = collection.Cast<AutomationElement>();

            bool isCanceled = false;
            list.ForEach((child) =>
            {
                if (isCanceled)
                    return;
                var controlType = child.Current.ControlType;

                if (controlType.IsGroupElement())
                {
                    _groups.Enqueue(child);
                }
                else if (controlType.HasText())
                {
                    var name = child.Current.Name;

                    if (name == null || name == "")
                        return;

                    var rect = child.Current.BoundingRectangle;
                    var localparents = parents;

                    // The label takes the last group in _groupElements whose rectangle contains the
                    // element, not a nested path; for example, parents "Tab1" and group "Options"
                    // give "Tab1 | Options".
                    _groupElements.ForEach((groupElement) =>
                    {
                        if (groupElement.Current.BoundingRectangle.Contains(rect))
                        {
                            localparents = FormatName(parents, groupElement.Current.Name);
                        }
                    });


                    var text = FormatName(localparents, name);

                    //double click? 
                    bool hasDoubleClick = false;
                    // ComboBox entries get a trailing marker and are flagged for double-click
                    // handling.
                    if (controlType == ControlType.ComboBox)
                    {
                        text += "   >  ";
                        hasDoubleClick = true;
                    }
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                        isCanceled = true;
                    }
                    _form.AddList(text, name, rect, tab, child.Current.IsEnabled, hasDoubleClick, tabId);
                    ret = true;
                }
            });

            return _groups.Count > 0 || ret;
        }
        /// <summary>
        /// Strips CR and LF, expands tabs to four spaces and joins the parts with " | ". A null or
        /// emptied name returns parents unchanged: ("Tab1", "\r\n") gives "Tab1", and (null,
        /// "Save") gives "Save".
        /// </summary>
        private String FormatName(String parents, String name)
        {
            if (name == null)
                return parents;
            name = name.Replace("\r", "").Replace("\n", "").Replace("\t", "    ");
            if (name == "")
                return parents;
            return parents == null ? name : parents + " | " + name;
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
