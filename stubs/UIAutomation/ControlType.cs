// Stand-in for Windows UI Automation (UIAutomationClient): the control types that the program and
// the stand-in's tree of Windows Forms controls use. One instance per type, compared by reference.
namespace System.Windows.Automation
{
    public class ControlType
    {
        private readonly string name;

        private ControlType(string programmaticName)
        {
            this.name = programmaticName;
        }

        public override string ToString()
        {
            return this.name;
        }

        public static readonly ControlType Button = new ControlType("ControlType.Button");
        public static readonly ControlType CheckBox = new ControlType("ControlType.CheckBox");
        public static readonly ControlType ComboBox = new ControlType("ControlType.ComboBox");
        public static readonly ControlType Custom = new ControlType("ControlType.Custom");
        public static readonly ControlType DataGrid = new ControlType("ControlType.DataGrid");
        public static readonly ControlType Edit = new ControlType("ControlType.Edit");
        public static readonly ControlType Group = new ControlType("ControlType.Group");
        public static readonly ControlType List = new ControlType("ControlType.List");
        public static readonly ControlType ListItem = new ControlType("ControlType.ListItem");
        public static readonly ControlType Menu = new ControlType("ControlType.Menu");
        public static readonly ControlType MenuBar = new ControlType("ControlType.MenuBar");
        public static readonly ControlType MenuItem = new ControlType("ControlType.MenuItem");
        public static readonly ControlType Pane = new ControlType("ControlType.Pane");
        public static readonly ControlType RadioButton = new ControlType("ControlType.RadioButton");
        public static readonly ControlType ScrollBar = new ControlType("ControlType.ScrollBar");
        public static readonly ControlType Separator = new ControlType("ControlType.Separator");
        public static readonly ControlType SplitButton = new ControlType("ControlType.SplitButton");
        public static readonly ControlType Tab = new ControlType("ControlType.Tab");
        public static readonly ControlType TabItem = new ControlType("ControlType.TabItem");
        public static readonly ControlType Table = new ControlType("ControlType.Table");
        public static readonly ControlType Text = new ControlType("ControlType.Text");
        public static readonly ControlType Thumb = new ControlType("ControlType.Thumb");
        public static readonly ControlType TitleBar = new ControlType("ControlType.TitleBar");
        public static readonly ControlType ToolBar = new ControlType("ControlType.ToolBar");
        public static readonly ControlType Tree = new ControlType("ControlType.Tree");
        public static readonly ControlType TreeItem = new ControlType("ControlType.TreeItem");
        public static readonly ControlType Window = new ControlType("ControlType.Window");
    }
}
