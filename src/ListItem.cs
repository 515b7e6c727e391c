/*
 * Holds one selectable entry found in another application's window: its category, the text shown
 * in the list, identifiers, an optional shortcut key, whether it is enabled or can expand, and the
 * UI Automation elements it came from. Each constructor fills a different subset of properties.
 * All setters are private, so after construction only UpdateShortcutKey changes an item and only
 * Clone makes a new one. ToString returns DisplayName, which is the text Windows Forms list
 * controls display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Drawing;

namespace MigemizeWindows
{
    class ListItem : ICloneable
    {
        public ListItem()
        {
        }

        /// <summary>
        /// Builds an item that carries a screen rectangle and an id. Ampersands in the display name
        /// are doubled so a Windows Forms control draws them literally instead of as mnemonic
        /// underlines.
        /// </summary>
        public ListItem(ItemCategory category, string displayName, string name, string internalName, int tabId, Rectangle rect, IEnumerable<AutomationElement> group, AutomationElement root, bool isEnabled, bool canExpand)
        {
            this.Category = category;
            this.DisplayName = displayName.Replace("&", "&&");
            this.Name = name;
            this.InternalName = internalName;
            this.Id = tabId;
            this.Bounds = rect;
            this.Group = group;
            this.Root = root;
            this.IsEnabled = isEnabled;
            this.CanExpand = canExpand;
        }

        public ListItem(ItemCategory category, string displayName, string name, string internalName, string shortcutKey, IEnumerable<AutomationElement> group, AutomationElement root, bool isEnabled, bool canExpand = false)
        {
            this.Category = category;
            // The shortcut is appended after four spaces, so "Save" with "Ctrl+S" is shown as
            // "Save    Ctrl+S".
            this.DisplayName = displayName.Replace("&", "&&") + "    " + shortcutKey;
            this.Name = name;
            this.InternalName = internalName;
            this.ShortcutKey = shortcutKey;
            this.Group = group;
            this.Root = root;
            this.IsEnabled = isEnabled;
            this.CanExpand = canExpand;
        }

        public ListItem(ItemCategory category, string displayName, string name, string internalName, int id, bool isEnabled, bool canExpand = false)
        {
            this.Category = category;
            this.DisplayName = displayName;
            this.Name = name;
            this.InternalName = internalName;
            this.Id = id;
            this.IsEnabled = isEnabled;
            this.CanExpand = canExpand;
        }

        public ItemCategory Category { get; private set; }
        public String DisplayName { get; private set; }
        public String InternalName { get; private set; }
        public String ShortcutKey { get; private set; }
        public bool IsEnabled { get; private set; }
        public bool CanExpand { get; private set; }
        public IEnumerable<AutomationElement> Group { get; private set; }
        public AutomationElement Root { get; private set; }
        public int Id { get; private set; }
        public String Name { get; private set; }
        public Rectangle Bounds { get; private set; }

        public void UpdateShortcutKey(string shortcutKey)
        {
            // Acts only when ShortcutKey currently equals the empty string. Items from the first
            // and third constructors leave it null and are not changed.
            if (ShortcutKey == "")
            {
                this.ShortcutKey = shortcutKey;
                this.DisplayName += ("    " + shortcutKey);
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the same Group and Root
            // automation objects.
            return MemberwiseClone();
        }
    }
}
