/*
 * Shows a topmost filter window that lists commands and text items gathered from another
 * application's UI and runs the one the user picks. Callers fill the list through the AddList
 * overloads, then call Init and InitFocus. Typing triggers UpdateListBox, which runs each
 * space-separated term through Migemo and stores the last term's matches in _captures so the
 * owner-drawn list can highlight them. Choosing an item replays any menus opened earlier
 * (_parent), then acts on the element through UI Automation or a posted WM_COMMAND. While menus or
 * combo boxes are being expanded, closing on deactivation is switched off and keys arrive through
 * GlobalKeyboardCapture and are posted to the text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using KaoriYa.Migemo;
using System.Threading.Tasks;

namespace MigemizeWindows
{
    public partial class ListForm : Form
    {
        #region Run Task

        /// <summary>
        /// Largest number of rows the list shows at once; also the page size for NextPage and
        /// PreviousPage.
        /// </summary>
        const int MAX_SIZE = 12;
        /// <summary>
        /// Cancellation source handed in by SetCancellation; CancelTask cancels it and drops the
        /// reference, so a second CancelTask does nothing.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// True while UpdateListBox rebuilds the list; CancelTask polls it after cancelling.
        /// </summary>
        private bool _updateLock;
        public void SetCancellation(CancellationTokenSource ts)
        {
            this._tokenSource = ts;
        }
        private void CancelTask()
        {
            if (_tokenSource != null)
            {
                this._tokenSource.Cancel(true);
                this._tokenSource = null;
                // After cancelling, waits while a list rebuild is running: up to 11 sleeps of 100
                // ms (about 1.1 s), then gives up.
                int count = 0;
                while (_updateLock)
                {
                    Thread.Sleep(100);
                    count++;
                    if (count > 10)
                    {
                        break;
                    }
                }
            }
        }
        #endregion


        #region Local Variable

        /// <summary>
        /// Display names already listed; the category AddList overloads use it to reject a second
        /// item with the same display name.
        /// </summary>
        HashSet<string> _displayItems = new HashSet<string>();
        /// <summary>
        /// Internal names already seen, including offscreen items that were never listed. The
        /// TextItem overloads key it by full name instead.
        /// </summary>
        HashSet<string> _uniqueCheck = new HashSet<string>();
        /// <summary>
        /// Shortcut keys already registered; ExpandElement uses it to decide whether a repeated
        /// name needs its ancestor path.
        /// </summary>
        HashSet<string> _uniqueShortcut = new HashSet<string>();
        /// <summary>
        /// Every collected item; the list box only ever shows a filtered copy of it.
        /// </summary>
        List<ListItem> _listItems = new List<ListItem>(300);
        /// <summary>
        /// Clones of the items expanded so far, in order; RunItem and ExpandItem replay them to
        /// reopen the menu path.
        /// </summary>
        List<ListItem> _parent = new List<ListItem>();
        string _funcName = "";
        /// <summary>
        /// Number of expansions done in this form. SelectElement and ExpandElement change behaviour
        /// once it is above zero.
        /// </summary>
        int _expandCount;
        Color _highlightForeColor = Properties.Settings.Default.FormHighlightForeColor;
        Color _highlightBackColor = Properties.Settings.Default.FormHighlightBackColor;
        Color _markColor = Properties.Settings.Default.FormStrongFontColor;
        Color _disableColor = Properties.Settings.Default.FormDisableColor;
        /// <summary>
        /// Match results of the last filter term, one per shown row and in the same order;
        /// filterListBox_DrawItem reads them by row index.
        /// </summary>
        List<Capture> _captures = new List<Capture>();
        /// <summary>
        /// Key (with modifier flags) to command; filled by InitializeKeys, first registration wins.
        /// </summary>
        Dictionary<Keys, KeyCommandProc> _keyCommands = new Dictionary<Keys, KeyCommandProc>();
        /// <summary>
        /// When true, losing activation closes and disposes the form; cleared while other windows
        /// are opened on purpose.
        /// </summary>
        bool _deactiveCheck = true;
        const int DETECT_SENDKEYS = 0x10;
        /// <summary>
        /// Key codes forwarded on a global key-down, so the matching key-up is swallowed and
        /// forwarded too.
        /// </summary>
        List<int> _pressedKeys = new List<int>();
        /// <summary>
        /// Modifier state tracked from key events through SetKeyState; filterTextBox_KeyDown and
        /// GlobalKeyboardCapture_KeyDown combine it with the key code.
        /// </summary>
        bool _ctrlPressed;
        bool _shiftPressed;
        bool _altPressed;
        /// <summary>
        /// Buffer for GetKeyboardState and SetKeyboardState in filterTextBox_PreviewKeyDown.
        /// </summary>
        byte[] _keystate = new byte[256];
        #endregion


        /// <summary>
        /// funcName keys the stored window size in ProcessInfoManager, so forms built with the same
        /// name reopen at the width saved by AdjustFormSize.
        /// </summary>
        public ListForm(string funcName = "")
        {
            InitializeComponent();

            this.DoubleBuffered = true;

            this._funcName = funcName;

            // The list shows ListItem.DisplayName.
            filterListBox.DisplayMember = "DisplayName";
            filterListBox.ValueMember = "InternalName";

            InitializeKeys();

            this.Font = Properties.Settings.Default.FormFont;
            this.ForeColor = Properties.Settings.Default.FormForeColor;
            this.BackColor = Properties.Settings.Default.FormBackColor;

            filterListBox.Font = this.Font;
            filterListBox.ForeColor = this.ForeColor;
            filterListBox.BackColor = this.BackColor;

            filterTextBox.Font = this.Font;
            filterTextBox.ForeColor = this.ForeColor;
            filterTextBox.BackColor = this.BackColor;

            // Places the list directly under the text box after the fonts from settings may have
            // changed its height.
            filterListBox.Location = new Point(filterListBox.Location.X, filterTextBox.Bottom + filterTextBox.Margin.Bottom);

            // Starts invisible; Init sets the real opacity once the list is filled.
            this.Opacity = 0.0;

            // Sizes the form for a full list of MAX_SIZE rows before the width is chosen.
            AdjustFormSize(MAX_SIZE);

            var procSize = ProcessInfoManager.GetCurrentProcessSize(this._funcName);
            if (procSize.Width != 0)
            {
                this.Width = procSize.Width;
            }
            else
            {
                // With no stored width, uses 1.8 times the height but at least 600 and at most the
                // screen width. Example: height 300 gives 540, so 600 is used.
                int baseWidth = Math.Max((int)(this.Height * 1.8), 600);
                this.Width = Math.Min(Screen.GetBounds(this).Width, baseWidth);
            }

            SetLocation(true);
            this.TopMost = true;
        }

        /// <summary>
        /// Row height is the font height times 1.3, truncated; the form height is the text box plus
        /// its margins plus listLength rows. Example: font height 19 gives rows of 24, so 12 rows
        /// make a 288-pixel list.
        /// </summary>
        private void AdjustFormSize(int listLength)
        {
            filterListBox.ItemHeight = (int)(filterListBox.Font.Height * 1.3);

            filterListBox.Height = (filterListBox.ItemHeight) * listLength;

            this.Height = filterTextBox.Height + filterTextBox.Margin.Vertical + filterListBox.Height + filterListBox.Margin.Bottom;
        }

        /// <summary>
        /// Widens the form to fit the longest display name plus 24 pixels, never narrows it, and
        /// records the new size for this funcName. Safe to call from any thread; failures are
        /// ignored.
        /// </summary>
        public void AdjustFormSize()
        {
            if (this.InvokeRequired)
            {
                UpdateListBoxCallback d = new UpdateListBoxCallback(AdjustFormSize);
                this.Invoke(d);
                return;
            }
            try
            {
                // Keeps the longer string; on equal lengths the later item wins. With no items the
                // result is "".
                string maximalString = _listItems.Aggregate("", (string max, ListItem cur) => max.Length > cur.DisplayName.Length ? max : cur.DisplayName);

                double formWidth = 0;

                using (Graphics formGraphics = Graphics.FromHwnd(this.filterListBox.Handle))
                {
                    SizeF stringSize = formGraphics.MeasureString(maximalString, this.filterListBox.Font);
                    formWidth = stringSize.Width + 24;
                }

                // Only grows: a measured width under the current width leaves form and stored size
                // unchanged.
                if (formWidth < this.Width)
                {
                    return;
                }

                this.Width = (int)Math.Min(Screen.GetBounds(this).Width, formWidth);

                // Keeps the current top edge and re-centres horizontally for the new width.
                SetLocation(false);

                this.Activate();

                ProcessInfoManager.AddCurrentProcess(this._funcName, this.Size);
            }
            catch
            {}
        }

        /// <summary>
        /// Centres the form horizontally over the target's main window, and vertically too when
        /// moveY is true, otherwise keeps the current Y. If the result leaves the screen, it is
        /// pushed back inside 0 and the screen's width and height.
        /// </summary>
        private void SetLocation(bool moveY = true)
        {
            Rectangle windowBounds = new Rectangle(Target.MainBounds.Location, Target.MainBounds.Size);
            windowBounds.X += (windowBounds.Width - this.Width) / 2;
            if (moveY)
            {
                windowBounds.Y += (windowBounds.Height - this.Height) / 2;
            }
            else
            {
                windowBounds.Y = this.Bounds.Y;
            }

            windowBounds.Width = this.Width;
            windowBounds.Height = this.Height;

            // Only the side that overflows is corrected. Example: a 600-wide form centred at X =
            // -50 moves to X = 0.
            if (!Screen.GetBounds(this).Contains(windowBounds))
            {
                int maxWidth = Screen.GetBounds(this).Width;
                int maxHeight = Screen.GetBounds(this).Height;
                if (windowBounds.X < 0)
                {  // 左側
                    windowBounds.X = 0;
                }
                else if (windowBounds.Right > maxWidth)
                {
                    windowBounds.X = maxWidth - windowBounds.Width;
                }

                if (windowBounds.Y < 0)
                {  // 上側
                    windowBounds.Y = 0;
                }
                else if (windowBounds.Bottom > maxHeight)
                {
                    windowBounds.Y = maxHeight - windowBounds.Height;
                }
            }

            this.Bounds = windowBounds;
        }

        /// <summary>
        /// Applies the opacity from settings, then fills the list. Values at or above 1.0, and at
        /// or below 0.0, become 0.9999999999999 instead.
        /// </summary>
        public void Init()
        {
            if (Properties.Settings.Default.FormOpacity >= 1.0) {
                this.Opacity = 0.9999999999999;
            } else if (Properties.Settings.Default.FormOpacity <= 0.0) {
                this.Opacity = 0.9999999999999;
            } else {
                this.Opacity = Properties.Settings.Default.FormOpacity;
            }
            
            UpdateListBox();
        }

        /// <summary>
        /// Resizes to the current items before focusing the filter box, so the stored width follows
        /// the content.
        /// </summary>
        public void InitFocus()
        {
            this.AdjustFormSize();
            filterTextBox.Focus();
        }

        /// <summary>
        /// Closes the form after showing an empty balloon when no items were collected. Off the UI
        /// thread it marshals only if the list is empty at call time.
        /// </summary>
        public void InitializeChecker()
        {
            if (this.InvokeRequired)
            {
                if (_listItems.Count == 0)
                {
                    UpdateListBoxCallback d = new UpdateListBoxCallback(InitializeChecker);
                    this.Invoke(d);
                }
            }
            else
            {
                if (_listItems.Count == 0)
                {
                    ViewController.ShowBalloon("");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Adds one TextItem, skipping it if fullName was seen before; fullName is used as both
        /// display and internal name.
        /// </summary>
        public void AddList(string fullName, string item, Rectangle rect, List<AutomationElement> groups, AutomationElement root, bool isEnabled, bool canExpand, int tabId)
        {
            try
            {
                if (_uniqueCheck.Contains(fullName))
                {
                    return;
                }
                _uniqueCheck.Add(fullName);
                _listItems.Add(new ListItem(ItemCategory.TextItem, fullName, item, fullName, tabId, rect, groups, root, isEnabled, canExpand));
            }
            catch (Exception)
            {}
        }
        /// <summary>
        /// Single-group form: wraps group in a one-element list (null stays null) and also passes
        /// it as the item's root element.
        /// </summary>
        public void AddList(string fullName, string item, Rectangle rect, AutomationElement group, bool isEnabled, bool canExpand, int tabId)
        {
            try
            {
                if (_uniqueCheck.Contains(fullName))
                {
                    return;
                }
                List<AutomationElement> newGroup = null;
                if(group != null)
                {
                    newGroup = new List<AutomationElement>();
                    newGroup.Add(group);
                }
                AddList(fullName, item, rect, newGroup, group, isEnabled, canExpand, tabId);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Adds a Win32 menu item whose id is later posted as WM_COMMAND. "&amp;" characters are
        /// stripped for display, e.g. "&amp;File" becomes "File". No duplicate check is made.
        /// </summary>
        public void AddList(string item, int id, bool isEnabled)
        {
            try
            {
                string nonAccessKeyItem = item.Replace("&", "");
                _listItems.Add(new ListItem(ItemCategory.MenuItemWin32, nonAccessKeyItem, item, nonAccessKeyItem, id, isEnabled, false));
            }
            catch (Exception)
            {}
        }
        
        /// <summary>
        /// Adds an automation item only when both its internal name and its display name are new.
        /// An offscreen item still marks its internal name as seen, so a later duplicate is not
        /// listed either. A repeat that carries a shortcut key instead updates the existing item
        /// with that key.
        /// </summary>
        public void AddList(ItemCategory category, string displayName, string internalName, string shortcutKey, IEnumerable<AutomationElement> groups, string itemName, AutomationElement ribbonRootElement, bool isEnabled, Rectangle rect, bool canExpand = false, bool isOffscreen = false)
        {
            try
            {
                if (!this._uniqueCheck.Contains(internalName) && !this._displayItems.Contains(displayName))
                {
                    this._uniqueCheck.Add(internalName);
                    if (isOffscreen)
                    {
                        return;
                    }
                    this._listItems.Add(new ListItem(category, displayName, itemName, internalName, shortcutKey, groups.ToArray(), ribbonRootElement, isEnabled, canExpand));
                    this._displayItems.Add(displayName);

                    if (!this._uniqueShortcut.Contains(shortcutKey))
                    {
                        this._uniqueShortcut.Add(shortcutKey);
                    }

                }
                else if (shortcutKey != "")
                {
                    // Looks up by internal name only, so a repeat that matched just on display
                    // name finds nothing and is dropped.
                    ListItem target = this._listItems.FirstOrDefault(item => item.InternalName == internalName);
                    if (target != null)
                    {
                        target.UpdateShortcutKey(shortcutKey);
                        // Re-registers the name the item reports after UpdateShortcutKey, so
                        // _uniqueCheck follows any change that call makes.
                        this._uniqueCheck.Remove(internalName);
                        this._uniqueCheck.Add(target.InternalName);

                        if (!this._uniqueShortcut.Contains(shortcutKey))
                        {
                            this._uniqueShortcut.Add(shortcutKey);
                        }
                    }
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Same as the overload above, but with a single group element wrapped in a list.
        /// </summary>
        public void AddList(ItemCategory category, string displayName, string internalName, string shortcutKey, AutomationElement group, string itemName, AutomationElement ribbonRootElement, bool isEnabled, Rectangle rect, bool canExpand = false, bool isOffscreen = false)
        {
            try
            {
                if (!this._uniqueCheck.Contains(internalName) && !this._displayItems.Contains(displayName))
                {
                    List<AutomationElement> list = new List<AutomationElement>();
                    list.Add(group);

                    this._uniqueCheck.Add(internalName);
                    if (isOffscreen)
                    {
                        return;
                    }
                    this._listItems.Add(new ListItem(category, displayName, itemName, internalName, shortcutKey, list, ribbonRootElement, isEnabled, canExpand));
                    this._displayItems.Add(displayName);

                    if (!this._uniqueShortcut.Contains(shortcutKey))
                    {
                        this._uniqueShortcut.Add(shortcutKey);
                    }

                }
                else if(shortcutKey != "")
                {
                    ListItem target = this._listItems.FirstOrDefault(item => item.InternalName == internalName);
                    if(target != null)
                    {
                        target.UpdateShortcutKey(shortcutKey);
                        this._uniqueCheck.Remove(internalName);
                        this._uniqueCheck.Add(target.InternalName);

                        if (!this._uniqueShortcut.Contains(shortcutKey))
                        {
                            this._uniqueShortcut.Add(shortcutKey);
                        }
                    }
                }
            }
            catch(Exception)
            {}
        }

        /// <summary>
        /// Rebuilds the visible list from the current filter text; safe to call from any thread.
        /// _updateLock is held for the whole rebuild so CancelTask can wait for it.
        /// </summary>
        public void UpdateListBox()
        {
            if (this.InvokeRequired)
            {
                UpdateListBoxCallback d = new UpdateListBoxCallback(UpdateListBox);
                this.Invoke(d);
            }
            else
            {
                this._updateLock = true;
                try
                {
                    filterListBox.BeginUpdate();
                    var oldIndex = filterListBox.SelectedIndex;
                    var oldLength = filterListBox.Items.Count;
                    // Each "&" is doubled, then the text is split on single spaces. Example: "a&b
                    // c" gives the terms "a&&b" and "c".
                    var inputs = filterTextBox.Text.Replace("&", "&&").Split(' ');
                    filterListBox.Items.Clear();
                    // Filters a copy, so items added to _listItems meanwhile do not disturb the
                    // enumeration.
                    var copied = new List<ListItem>(this._listItems);
                    filterListBox.Items.AddRange(Filter(copied, inputs).ToArray());
                    var newLength = filterListBox.Items.Count;
                    AdjustFormSize(Math.Min(MAX_SIZE, newLength));
                    // The old selection is restored only when the new list is at least as long as
                    // the old one and still has that index. Example: 10 rows at index 3 refiltered
                    // to 10 rows keeps index 3; refiltered to 8 rows, the selection is left
                    // cleared by Items.Clear.
                    if (newLength >  oldIndex && newLength >= oldLength)
                    {
                        filterListBox.SelectedIndex = oldIndex;
                    }
                    filterListBox.EndUpdate();
                }finally{
                    this._updateLock = false;
                }
            }
        }

        private delegate void UpdateListBoxCallback();

        private void filterTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateListBox();
        }

        /// <summary>
        /// Keeps the items whose DisplayName matches the Migemo regex of the first term, then
        /// recurses on the rest. Each level clears _captures, and the ToList before recursing runs
        /// the match first. As a result _captures ends up holding the last term's matches, one per
        /// returned item. Example: "ab cd" keeps items matching both, and the "cd" match is
        /// highlighted.
        /// </summary>
        private List<ListItem> Filter(IEnumerable<ListItem> list, string[] inputs)
        {
            _captures.Clear();
            var regex = Migemo.GetRegex(inputs[0]);
            var targetItems = list.Where(str =>
            {
                var match = regex.Match(str.DisplayName);
                if (match.Success)
                {
                    _captures.Add(match);
                }
                return match.Success;
            });

            if (inputs.Length > 1)
            {
                return Filter(targetItems.ToList(), inputs.Skip(1).ToArray());
            }

            return targetItems.ToList();
        }
        
        /// <summary>
        /// Finds the first Pane under the target's main window. If that pane's first descendant has
        /// class "Net UI Tool Window", that element is returned; otherwise the pane, or null when
        /// none exists.
        /// </summary>
        AutomationElement GetContextMenu()
        {
            AutomationElement mainWindow = AutomationElement.FromHandle(Target.MainWindowHandle);
            
            
            PropertyCondition paneCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Pane);
            
            AutomationElement pane = mainWindow.FindFirst(TreeScope.Descendants, paneCondition);
            
            AutomationElement lastChild = pane == null ? null : pane.FindFirst(TreeScope.Descendants, Condition.TrueCondition);
            
            
            if (lastChild != null && lastChild.Current.ClassName == "Net UI Tool Window")
            {
                return lastChild;
            }
            return pane;
        }

        /// <summary>
        /// Searches for a ComboBox named like the item, starting from its root's grandparent. The
        /// root itself is used when the grandparent is null or the desktop root.
        /// </summary>
        private AutomationElement GetComboBox(ListItem selectedItem)
        {
            var currentElement = selectedItem.Root;

            if (currentElement == null)
            {
                return null;
            }

            var nameCondition = new PropertyCondition(AutomationElement.NameProperty, selectedItem.Name);
            var typeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox);
            var condition = new AndCondition(nameCondition, typeCondition);

            var target = currentElement.GetParent().GetParent();
            if (target == null || target == AutomationElement.RootElement)
            {
                target = currentElement;
            }

            return target.FindFirst(TreeScope.Element | TreeScope.Descendants, condition);
        }

        /// <summary>
        /// Opens an expandable TextItem's combo box and replaces the list with its entries.
        /// Deactivation closing is off during the work so opening the combo box does not close the
        /// form.
        /// </summary>
        private void ExpandComboBox(ListItem item)
        {
            if (!item.CanExpand)
            {
                return;
            }

            try
            {
                this.EnableDeactiveCheck(false);

                RunAncestors(item);

                var combobox = GetComboBox(item);

                if (combobox == null)
                {
                    // Turns the check back on before the early return; the finally block still
                    // clears the keyboard handler.
                    this.EnableDeactiveCheck(true);
                    return;
                }

                combobox.ExpandComboBox();
                this._expandCount++;

                CancelTask();

                filterListBox.SelectedIndex = -1;
                this._listItems.Clear();
                this._displayItems.Clear();
                this._uniqueCheck.Clear();
                this.filterTextBox.Clear();

                var typeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem);
                // Each entry becomes a TextItem whose group is the item's group plus the combo
                // box, so RunAncestors reopens the combo box before the entry is selected.
                combobox.FindAll(TreeScope.Descendants, typeCondition).Cast<AutomationElement>().ForEach(element =>
                {
                    var name = element.Current.Name;
                    var rect = element.Current.BoundingRectangle;

                    var newGroup = item.Group == null ? new List<AutomationElement>() : item.Group.ToList();
                    newGroup.Add(combobox);

                    AddList(name,
                        name,
                        rect,
                        newGroup,
                        combobox,
                        true,
                        false,
                        item.Id);
                });

                // Short pause before the list is rebuilt and shown again.
                Thread.Sleep(50);
                this.Init();
                this.Show();
                this.Activate();
                this.InitFocus();

                this.EnableDeactiveCheck(true);
            }
            finally
            {
                GlobalKeyboardCapture.ClearHandler();
            }
        }

        /// <summary>
        /// Opens the item in the target application, then lists the content elements of the menu or
        /// pane that appears. The item is pushed onto _parent so later runs can reopen the same
        /// path.
        /// </summary>
        private void ExpandElement(ListItem item)
        {
            RunAutomationElement(item);
            AutomationElement mainWindow = AutomationElement.FromHandle(Target.MainWindowHandle);
            var targetElement = GetContextMenu();
            if (targetElement == null)
            {
                return;
            }

            _parent.Add((ListItem)item.Clone());
            PropertyCondition contentCondition = new PropertyCondition(AutomationElement.IsContentElementProperty, true);
            AutomationElementCollection menuItems = targetElement.FindAll(TreeScope.Descendants, contentCondition);

            this.filterListBox.SelectedIndex = -1;
            this._listItems.Clear();
            this._displayItems.Clear();
            // Seen names are reset only on the first expansion, so names from earlier levels of a
            // nested expansion still count as duplicates.
            if (_expandCount == 0)
            {
                this._uniqueCheck.Clear();
            }
            _expandCount++;
            foreach (AutomationElement element in menuItems)
            {
                var elementName = element.Current.Name;
                if (elementName == "")
                {
                    continue;
                }
                var shortDisplayName = elementName;
                string shortName, fullName;
                bool canExpand;
                var type = element.Current.ControlType;

                // Elements that FormatName rejects are skipped; it also supplies the short name,
                // full name and expandability.
                if (!RibbonUIList.FormatName(null, type, element, ref shortDisplayName, out shortName, out fullName, out canExpand))
                {
                    continue;
                }

                var fullDisplayName = elementName.Replace("\r", "").Replace("\n", "");
                // The full name from FormatName doubles as the shortcut key; access keys are the
                // fallback when it is empty.
                var shortcutKey = fullName;

                if (shortcutKey == null || shortcutKey == "")
                {
                    shortcutKey = element.GetAccessKeys();
                }

                if (element.CanExpandElement(type))
                {
                    // Expandable elements get a "   >  " suffix; RunAutomationElement adds the
                    // same suffix when matching names.
                    fullDisplayName += "   >  ";
                }

                // A name already seen whose shortcut is not yet registered is replaced by the
                // element's path of two ancestors, so it can be told apart.
                if(this._uniqueCheck.Contains(fullDisplayName) && !this._uniqueShortcut.Contains(shortcutKey))
                {
                    fullDisplayName = element.GetAncestors(2).Replace("\r", "").Replace("\n", "");
                }

                this.AddList(ItemCategory.RibbonUIItem, shortName, fullDisplayName, shortcutKey, AutomationElement.RootElement, elementName, mainWindow, element.Current.IsEnabled, System.Drawing.Rectangle.Empty, canExpand, false);
            }

            
            this.Init();
            this.Show();
            this.Activate();
            this.InitFocus();
        }

        /// <summary>
        /// Closes the form first, then acts by category. Win32 menu items post WM_COMMAND with the
        /// stored id. Automation items are invoked. Text items are revealed and highlighted, using
        /// the live element's bounds when SelectElement finds them and the stored bounds otherwise.
        /// </summary>
        private void RunElement(ListItem item)
        {
            this.Close();

            switch (item.Category)
            {
                case ItemCategory.MenuItemWin32:
                    var id = (IntPtr)item.Id;

                    Win32.PostMessage(Target.MainWindowHandle, Win32.WM_COMMAND, id, IntPtr.Zero);
                    return;
                case ItemCategory.MenuItemUIAutomation:
                case ItemCategory.ToolbarItem:
                case ItemCategory.RibbonUIItem:
                    RunAutomationElement(item);
                    return;
                case ItemCategory.TextItem:
                    CancelTask();
                    RunAncestors(item);
                    System.Drawing.Rectangle rect = new Rectangle();
                    if (SelectElement(item, ref rect))
                    {
                        HighlightElement(rect);
                    }
                    else
                    {
                        HighlightElement(item.Bounds);
                    }
                    return;
            }
        }

        /// <summary>
        /// Finds the item's element by name (and as a ComboBox when it is expandable), first under
        /// its root and then under the root's grandparent. It returns true with rect set only for
        /// list and tree items and offscreen elements; other matches are focused and false is
        /// returned.
        /// </summary>
        private bool SelectElement(ListItem selectedItem, ref System.Drawing.Rectangle rect)
        {
            var currentElement = selectedItem.Root;

            if (currentElement == null)
            {
                return false;
            }

            var nameCondition = new PropertyCondition(AutomationElement.NameProperty, selectedItem.Name);
            Condition condition;
            if (selectedItem.CanExpand)
            {
                var typeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox);
                condition = new AndCondition(nameCondition, typeCondition);
            }
            else
            {
                condition = nameCondition;
            }

            var target = currentElement.FindFirst(TreeScope.Element | TreeScope.Descendants, condition);

            //見つからない場合は祖父要素から探し直す。
            if (target == null)
            {
                var parent = currentElement.GetParent().GetParent();
                if (parent == null || parent == AutomationElement.RootElement)
                {
                    parent = currentElement;
                }
                target = parent.FindFirst(TreeScope.Element | TreeScope.Descendants, condition);
            }

            if (target != null)
            {
                ControlType ct = target.Current.ControlType;
                if (ct == ControlType.TreeItem || ct == ControlType.ListItem)
                {
                    target.ScrollIntoView();
                    // Items are selected only when no expansion has happened; after an expansion
                    // they are acted on below instead.
                    if (this._expandCount <= 0)
                    {
                        target.TrySelectItem();
                    }
                    rect = (Rectangle)target.Current.BoundingRectangle;
                    if (this._expandCount > 0)
                    {
                        // When the root element can expand, the pointer is moved to the item's
                        // location twice with different arguments and then put back; otherwise the
                        // item's action is invoked.
                        if (currentElement.CanExpandElement(currentElement.Current.ControlType))
                        {
                            var oldPos = Cursor.Position;
                            Utility.MouseMove(rect.Location, 2, 2);
                            System.Threading.Thread.Sleep(10);
                            Utility.MouseMove(rect.Location, 3, 3);
                            Cursor.Position = oldPos;
                        }
                        else
                        {
                            target.DoAction();
                        }
                    }
                    return true;
                }
                
                if (target.Current.IsOffscreen)
                {
                    target.ScrollIntoView();
                    // Custom controls are focused through TrySetFocusLegacy, other types through
                    // SetFocus.
                    if(ControlType.Custom == ct)
                    {
                        target.TrySetFocusLegacy();
                    }else
                    {
                        target.SetFocus();
                    }
                    rect = (Rectangle)target.Current.BoundingRectangle;
                    return true;
                }
                if(ControlType.Custom == ct)
                {
                    target.TrySetFocusLegacy();
                }else
                {
                    target.SetFocus();
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Skips bounds not fully inside the target's main window. Otherwise draws on a background
        /// task after 200 ms, ignoring any drawing error.
        /// </summary>
        private void HighlightElement(Rectangle elementBounds)
        {
            if (!Target.MainBounds.Contains(elementBounds))
            {
                return;
            }

            Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(200);
                    try
                    {
                        Draw.Scale(elementBounds, Target.MainWindowHandle);
                    }catch{}
                });
        }

        #region Runner
        /// <summary>
        /// Reopens each group element in order: tab and menu items are selected (for text items,
        /// via the parent's tab selection with the item's Id) or given their default action, and
        /// combo boxes are expanded.
        /// </summary>
        private void RunAncestors(ListItem selectedItem)
        {
            var group = selectedItem.Group;
            if(group == null)
            {
                return;
            }
            group.ForEach(el =>
                {
                    if (el == null)
                    {
                        return;
                    }
                    var type = el.Current.ControlType;


                    if(type == ControlType.TabItem || type == ControlType.MenuItem)
                    {
                        if (selectedItem.Category == ItemCategory.TextItem)
                        {
                            var parent = el.GetParent();
                            if (parent != null)
                            {
                                parent.TrySelectTab(selectedItem.Id);
                                // These returns leave only the lambda for this element; the loop
                                // goes on with the next group element.
                                return;
                            }
                        }
                        else
                        {
                            el.TryDoDefaultAction();
                            return;
                        }
                    }
                    else if (type == ControlType.ComboBox)
                    {
                        el.ExpandComboBox();
                    }
                });
        }
        
        /// <summary>
        /// Replays the item's ancestors, then invokes the element. Toolbar items invoke their root
        /// directly. Otherwise a single element with the item's name is invoked at once. With
        /// several, the first one whose ten-level ancestor path contains InternalName is invoked;
        /// with none, nothing happens.
        /// </summary>
        private void RunAutomationElement(ListItem item)
        {
            this.RunAncestors(item);

            var currentElement = item.Root;

            if (item.Category == ItemCategory.ToolbarItem)
            {
                currentElement.DoAction();
                return;
            }

            var nameCondition = new PropertyCondition(AutomationElement.NameProperty, item.Name);

            var collection = currentElement.FindAll(TreeScope.Element | TreeScope.Descendants, nameCondition);

            if (collection.Count == 1)
            {
                var clickable = collection[0];
                clickable.DoAction();
                return;
            }

            foreach (AutomationElement clickable in collection)
            {
                var type = clickable.Current.ControlType;
                if (type.IsThroughElement())
                {
                    continue;
                }
                var ancestor = clickable.GetAncestors(10).Replace("\r", "").Replace("\n", "");
                if (clickable.CanExpandElement(type))
                {
                    // Adds the same suffix as ExpandElement, so InternalName values built there
                    // can match.
                    ancestor += "   >  ";
                }
                if (ancestor.Contains(item.InternalName))
                {
                    clickable.DoAction();
                    return;
                }
            }
        }

        /// <summary>
        /// Disabled items do nothing unless they are text items. Every expansion level in _parent
        /// is replayed in order before the item itself runs.
        /// </summary>
        private void RunItem(ListItem item)
        {
            if (!item.IsEnabled && item.Category != ItemCategory.TextItem)
            {
                return;
            }
            if (this._parent.Count > 0)
            {
                this._parent.ForEach(parent =>
                {
                    this.RunAutomationElement(parent);
                });
            }
            RunElement(item);
        }

        /// <summary>
        /// Expandable enabled text items open their combo box; other expandable enabled items open
        /// their menu level. Nothing happens otherwise.
        /// </summary>
        private void ExpandItem(ListItem item)
        {
            if (item.CanExpand && item.Category == ItemCategory.TextItem && item.IsEnabled)
            {
                this.ExpandComboBox(item);
            }
            else if (item != null && item.CanExpand && item.IsEnabled)
            {
                try
                {
                    this.CancelTask();
                    this.EnableDeactiveCheck(false);
                    if (this._parent.Count > 0)
                    {
                        this._parent.ForEach(parent =>
                        {
                            this.RunAutomationElement(parent);
                        });
                    }
                    this.filterTextBox.Clear();
                    this.ExpandElement(item);
                }
                finally
                {
                    // Restored whether or not the expansion fails.
                    this.EnableDeactiveCheck(true);
                }
                GlobalKeyboardCapture.ClearHandler();
            }
        }
        #endregion
        
        
        #region KeyBinding

        /// <summary>
        /// Keeps the first command bound to a key; later bindings of the same key are ignored.
        /// </summary>
        private void AddKeybinds(Keys key, KeyCommandProc proc)
        {
            if (!_keyCommands.ContainsKey(key)) _keyCommands.Add(key, proc);
        }

        private delegate void KeyCommandProc();
        /// <summary>
        /// Keys from settings are registered first, so they win over the built-in defaults when
        /// both use the same key.
        /// </summary>
        private void InitializeKeys()
        {
            
            AddKeybinds(Properties.Keybinds.Default.FormEnter, Run);
            AddKeybinds(Properties.Keybinds.Default.FormCancel, CloseForm);
            AddKeybinds(Properties.Keybinds.Default.FormExpand, Expand);
            AddKeybinds(Properties.Keybinds.Default.FormDown, NextItem);
            AddKeybinds(Properties.Keybinds.Default.FormUp, PreviousItem);
            AddKeybinds(Properties.Keybinds.Default.FormPageDown, NextPage);
            AddKeybinds(Properties.Keybinds.Default.FormPageUp, PreviousPage);

            AddKeybinds(Keys.Enter, Run);
            AddKeybinds(Keys.Escape, CloseForm);
            AddKeybinds(Keys.Tab, Expand);
            AddKeybinds(Keys.Down, NextItem);
            AddKeybinds(Keys.Up, PreviousItem);
            AddKeybinds(Keys.PageDown, NextPage);
            AddKeybinds(Keys.PageUp, PreviousPage);
            // Ctrl+H acts as Backspace in the filter box.
            AddKeybinds(Keys.H|Keys.Control, Back);
            
        }
        
        private void Back()
        {
            Win32.PostMessage(filterTextBox.Handle, Win32.WM_KEYDOWN, (IntPtr)Keys.Back, IntPtr.Zero);
        }

        /// <summary>
        /// Runs the selected row, or the only row when exactly one is shown and none is selected.
        /// </summary>
        private void Run()
        {
            if (filterListBox.SelectedItem != null)
            {
                ListItem item = (ListItem) filterListBox.SelectedItem;
                RunItem(item);
            }
            else if (filterListBox.Items.Count == 1)
            {
                ListItem item = (ListItem)filterListBox.Items[0];
                RunItem(item);
            }
        }
        
        private void CloseForm()
        {
            this.CancelTask();
            this.Close();
        }

        private void Expand()
        {
            if (filterListBox.SelectedItem != null)
            {
                var item = (ListItem)filterListBox.SelectedItem;
                ExpandItem(item);
            }
            else if (filterListBox.Items.Count == 1)
            {
                var item = (ListItem)filterListBox.Items[0];
                ExpandItem(item);
            }
        }
        private void NextItem()
        {
            MoveListBoxCursor(1);
        }

        private void PreviousItem()
        {
            MoveListBoxCursor(-1);
        }

        private void NextPage()
        {
            MoveListBoxCursor(MAX_SIZE);
        }

        private void PreviousPage()
        {
            MoveListBoxCursor(-MAX_SIZE);
        }

        /// <summary>
        /// Steps of one wrap around the list; larger steps stop at the first or last row. Example
        /// with 20 rows: index 19 plus 1 goes to 0; index 15 plus 12 stops at 19; index 5 minus 12
        /// stops at 0. With no selection (index -1), Down goes to 0 and Up to the last row.
        /// </summary>
        private void MoveListBoxCursor(int moveDelta)
        {
            if (filterListBox.Items.Count > 0)
            {
                if (filterListBox.Items.Count <= (filterListBox.SelectedIndex + moveDelta))
                {
                    if (moveDelta > 1)
                    {
                        filterListBox.SelectedIndex = filterListBox.Items.Count - 1;
                    }
                    else
                    {
                        filterListBox.SelectedIndex = 0;
                    }

                }
                else if ((filterListBox.SelectedIndex + moveDelta) < 0)
                {
                    if (moveDelta < -1)
                    {
                        filterListBox.SelectedIndex = 0;
                    }
                    else
                    {
                        filterListBox.SelectedIndex = filterListBox.Items.Count - 1;
                    }
                }
                else
                {
                    filterListBox.SelectedIndex += moveDelta;
                }
            }
        }

        /// <summary>
        /// Draws a row in the normal or highlight colours, or the disabled colour for disabled
        /// items. The part of the text matched by the row's capture is drawn in the mark colour.
        /// </summary>
        private void filterListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            Font font = filterListBox.Font;
            Color foreColor = e.ForeColor;
            Color backColor = e.BackColor;
            Color markColor = this._markColor;
            Graphics graph = e.Graphics;

            e.DrawBackground();

            String target = ((ListBox)sender).Items[e.Index].ToString();
            ListItem item = (ListItem)((FlickerFreeListBox)sender).Items[e.Index];
            Rectangle rect = e.Bounds;
            // The capture at the same index as the row gives the matched span, because Filter
            // leaves _captures aligned with the shown items.
            int index = _captures[e.Index].Index;
            int length = _captures[e.Index].Length;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                foreColor = _highlightForeColor;
                backColor = _highlightBackColor;
                using (var brush = new SolidBrush(backColor))
                {
                    graph.FillRectangle(brush, rect);
                }
            }

            if (!item.IsEnabled)
            {
                foreColor = _disableColor;
            }
            
            // Plain drawing is used when there are no captures, the match would run past the text,
            // or the filter is empty.
            if (_captures.Count <= 0 || target.Length < index + length || filterTextBox.Text.Length == 0)
            {
                TextRenderer.DrawText(graph, target, font, rect, foreColor,
                    TextFormatFlags.NoPadding);
                return;
            }
            else
            {
                String leftString = target.Substring(0, index);
                String matchedString = target.Substring(index, length);
                String rightString = target.Substring(index + length);

                Size measureWidth = new Size(int.MaxValue, int.MinValue);

                // Each segment is measured and drawn from where the previous one ended, so the
                // three parts line up as one string.
                rect.Width = TextRenderer.MeasureText(graph, leftString, font, measureWidth, TextFormatFlags.NoPadding).Width;
                TextRenderer.DrawText(graph, leftString, font, rect, foreColor,
                                      TextFormatFlags.NoPadding);

                rect.Location = new Point(rect.X + rect.Width, rect.Y);
                rect.Width = TextRenderer.MeasureText(graph, matchedString, font, measureWidth, TextFormatFlags.NoPadding).Width;
                TextRenderer.DrawText(graph, matchedString, font, rect, markColor,
                                      TextFormatFlags.NoPadding);

                rect.Location = new Point(rect.X + rect.Width, rect.Y);
                rect.Width = TextRenderer.MeasureText(graph, rightString, font, measureWidth, TextFormatFlags.NoPadding).Width;
                TextRenderer.DrawText(graph, rightString, font, rect, foreColor,
                                      TextFormatFlags.NoPadding);
            }

            e.DrawFocusRectangle();
        }

        #region Active Control
        /// <summary>
        /// Losing activation closes and disposes the form unless _deactiveCheck was turned off,
        /// then schedules a garbage collection.
        /// </summary>
        private void ListForm_Deactivate(object sender, EventArgs e)
        {
            if (_deactiveCheck)
            {
                this.Close();
                this.Dispose();
                Utility.GarbageCollector.DelayCollect();
            }
        }

        private delegate void EnableDeactiveCheckCallback(bool on);
        /// <summary>
        /// Turning the check on activates the form and stops global key capture. Turning it off
        /// routes keyboard input through GlobalKeyboardCapture while other windows hold focus. The
        /// flag is set before marshalling so it is already in effect on the calling thread.
        /// </summary>
        public void EnableDeactiveCheck(bool on)
        {
            if (this.InvokeRequired)
            {
                EnableDeactiveCheckCallback d = new EnableDeactiveCheckCallback(EnableDeactiveCheck);
                this._deactiveCheck = on;
                this.Invoke(d, new object[]{on});
            }
            else
            {
                this._deactiveCheck = on;
                if (this._deactiveCheck)
                {
                    this.Activate();
                    StopInput();
                }else
                {
                    StartInput();
                }
            }
        }
        #endregion

        #region Interception

        /// <summary>
        /// Each call adds one handler pair; StopInput removes it.
        /// </summary>
        public void StartInput()
        {
            GlobalKeyboardCapture.KeyDown += new EventHandler<GlobalKeyboardCapture.KeyboardCaptureEventArgs>(GlobalKeyboardCapture_KeyDown);
            GlobalKeyboardCapture.KeyUp += new EventHandler<GlobalKeyboardCapture.KeyboardCaptureEventArgs>(GlobalKeyboardCapture_KeyUp);
        }

        /// <summary>
        /// Clears a modifier flag on key-up only while at least one modifier is tracked as down.
        /// </summary>
        private void filterTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (_altPressed || _ctrlPressed || _shiftPressed)
            {
                SetKeyState(e.KeyCode, false);
            }
        }
        /// <summary>
        /// Adds modifiers from the event or from the tracked flags, runs a bound command, and
        /// suppresses the key so it does not reach the text box. Errors from the command are
        /// ignored.
        /// </summary>
        private void filterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (e.Alt || _altPressed){
                key |= Keys.Alt;
            }
            if (e.Control || _ctrlPressed){
                key |= Keys.Control;
            }
            if (e.Shift || _shiftPressed){
                key |= Keys.Shift;
            }
            if(_keyCommands.ContainsKey(key))
            {
                try
                {
                    _keyCommands[key]();
                    e.SuppressKeyPress = true;
                }catch(Exception)
                {}
            }
        }

        /// <summary>
        /// Swallows the key-up of keys whose key-down was forwarded. For those mapping to no
        /// printable character it posts WM_KEYUP to the filter box. Once the box is disposed,
        /// global capture is stopped instead.
        /// </summary>
        private void GlobalKeyboardCapture_KeyUp(object sender, GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            SetKeyState((Keys) e.KeyCode, false);
            if (_pressedKeys.Contains(e.KeyCode))
            {
                e.Cancel = true;
                _pressedKeys.Remove(e.KeyCode);
                if (Char.IsControl(Convert.ToChar(Win32.MapVirtualKey((uint)e.KeyCode, Win32.MAPVK_VK_TO_CHAR))))
                {
                    if (!this.filterTextBox.IsDisposed)
                    {
                        Win32.PostMessage(this.filterTextBox.Handle, Win32.WM_KEYUP, (IntPtr)e.KeyCode, IntPtr.Zero);
                    }
                    else
                    {
                        this.StopInput();
                    }
                }
            }
        }

        /// <summary>
        /// Every globally captured key-down is cancelled so it does not reach the other window.
        /// Only Ctrl is combined into the key used for commands. Keys with no command are
        /// remembered and posted to the filter box as WM_KEYDOWN.
        /// </summary>
        private void GlobalKeyboardCapture_KeyDown(object sender, GlobalKeyboardCapture.KeyboardCaptureEventArgs e)
        {
            e.Cancel = true;
            SetKeyState((Keys) e.KeyCode, true);
            Keys keycode = GlobalKeyboardCapture.GetKeys(e.KeyCode);
            if (_ctrlPressed){
                keycode |= Keys.Control;
            }
            if (_keyCommands.ContainsKey(keycode))
            {
                try
                {
                    _keyCommands[keycode]();
                }catch
                {}
            }
            else
            {
                _pressedKeys.Add(e.KeyCode);
                if(!this.filterTextBox.IsDisposed)
                {
                    Win32.PostMessage(this.filterTextBox.Handle, Win32.WM_KEYDOWN, (IntPtr)e.KeyCode, IntPtr.Zero);
                }
                else
                {
                    this.StopInput();
                }
            }
        }

        /// <summary>
        /// Also forgets forwarded keys, so no later key-up is swallowed.
        /// </summary>
        public void StopInput()
        {
            GlobalKeyboardCapture.KeyDown -= GlobalKeyboardCapture_KeyDown;
            GlobalKeyboardCapture.KeyUp -= GlobalKeyboardCapture_KeyUp;
            this._pressedKeys = new List<int>();
        }
        #endregion
        #region Detect sendkeys
        /// <summary>
        /// Keeps keyboard focus in the filter box whenever it would leave.
        /// </summary>
        private void filterTextBox_Leave(object sender, EventArgs e)
        {
            filterTextBox.Focus();
        }

        /// <summary>
        /// While global capture is active, copies the thread's keyboard state and sets the 0x80
        /// "down" bit at DETECT_SENDKEYS to match _shiftPressed (or clears it), then writes the
        /// state back.
        /// </summary>
        private void filterTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (!this._deactiveCheck)
            {
                Win32.GetKeyboardState(_keystate);

                if (this._shiftPressed)
                {
                    this._keystate[DETECT_SENDKEYS] = (byte)(_keystate[DETECT_SENDKEYS] | 0x80);
                }
                else if ((this._keystate[DETECT_SENDKEYS] & 0x80) > 0)
                {
                    this._keystate[DETECT_SENDKEYS] = (byte)(_keystate[DETECT_SENDKEYS] - 0x80);
                }

                Win32.SetKeyboardState(_keystate);
            }
        }

        /// <summary>
        /// Matches the generic, left and right Control key codes.
        /// </summary>
        private bool IsCtrlPressed(Keys key)
        {
            if (key == Keys.LControlKey || key == Keys.RControlKey || key == Keys.ControlKey)
            {
                return true;
            }
            return false;
        }

        private bool IsShiftPressed(Keys key)
        {
            if (key == Keys.LShiftKey || key == Keys.RShiftKey || key == Keys.ShiftKey)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches the generic, left and right Alt (Menu) key codes.
        /// </summary>
        private bool IsAltPressed(Keys key)
        {
            if (key == Keys.LMenu || key == Keys.RMenu || key == Keys.Menu)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates only the modifier flag the key belongs to; other keys change nothing.
        /// </summary>
        private void SetKeyState(Keys key, bool isPressed)
        {
            if (IsCtrlPressed(key)){this._ctrlPressed = isPressed;}
            if (IsShiftPressed(key)){this._shiftPressed = isPressed;}
            if (IsAltPressed(key)){this._altPressed = isPressed;}
        }
        #endregion
		
		#endregion

    }
}
