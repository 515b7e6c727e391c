namespace MigemizeWindows.Properties {
    /// <summary>
    ///   Retrieves a localized string, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MigemizeWindows.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Anything {
            get {
                return ResourceManager.GetString("Anything", resourceCulture);
            }
        }
        
        internal static string AnythingDescription {
            get {
                return ResourceManager.GetString("AnythingDescription", resourceCulture);
            }
        }
        
        internal static string BalloonTimeout {
            get {
                return ResourceManager.GetString("BalloonTimeout", resourceCulture);
            }
        }
        
        internal static string BalloonTimeoutDescription {
            get {
                return ResourceManager.GetString("BalloonTimeoutDescription", resourceCulture);
            }
        }
        
        internal static string BlinkCount {
            get {
                return ResourceManager.GetString("BlinkCount", resourceCulture);
            }
        }
        
        internal static string BlinkCountDescription {
            get {
                return ResourceManager.GetString("BlinkCountDescription", resourceCulture);
            }
        }
        
        internal static string BlinkInterval {
            get {
                return ResourceManager.GetString("BlinkInterval", resourceCulture);
            }
        }
        
        internal static string BlinkIntervalDescription {
            get {
                return ResourceManager.GetString("BlinkIntervalDescription", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CancelDescription {
            get {
                return ResourceManager.GetString("CancelDescription", resourceCulture);
            }
        }
        
        internal static string DeleteBackwardChar {
            get {
                return ResourceManager.GetString("DeleteBackwardChar", resourceCulture);
            }
        }
        
        internal static string DeleteBackwardCharDescription {
            get {
                return ResourceManager.GetString("DeleteBackwardCharDescription", resourceCulture);
            }
        }
        
        internal static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        internal static string EnterDescription {
            get {
                return ResourceManager.GetString("EnterDescription", resourceCulture);
            }
        }
        
        internal static string FormBackColor {
            get {
                return ResourceManager.GetString("FormBackColor", resourceCulture);
            }
        }
        
        internal static string FormBackColorDescription {
            get {
                return ResourceManager.GetString("FormBackColorDescription", resourceCulture);
            }
        }
        
        internal static string FormCancel {
            get {
                return ResourceManager.GetString("FormCancel", resourceCulture);
            }
        }
        
        internal static string FormCancelDescription {
            get {
                return ResourceManager.GetString("FormCancelDescription", resourceCulture);
            }
        }
        
        internal static string FormDisableColor {
            get {
                return ResourceManager.GetString("FormDisableColor", resourceCulture);
            }
        }
        
        internal static string FormDisableColorDescription {
            get {
                return ResourceManager.GetString("FormDisableColorDescription", resourceCulture);
            }
        }
        
        internal static string FormDown {
            get {
                return ResourceManager.GetString("FormDown", resourceCulture);
            }
        }
        
        internal static string FormDownDescription {
            get {
                return ResourceManager.GetString("FormDownDescription", resourceCulture);
            }
        }
        
        internal static string FormEnter {
            get {
                return ResourceManager.GetString("FormEnter", resourceCulture);
            }
        }
        
        internal static string FormEnterDescription {
            get {
                return ResourceManager.GetString("FormEnterDescription", resourceCulture);
            }
        }
        
        internal static string FormExpand {
            get {
                return ResourceManager.GetString("FormExpand", resourceCulture);
            }
        }
        
        internal static string FormExpandDescription {
            get {
                return ResourceManager.GetString("FormExpandDescription", resourceCulture);
            }
        }
        
        internal static string FormFont {
            get {
                return ResourceManager.GetString("FormFont", resourceCulture);
            }
        }
        
        internal static string FormFontDescription {
            get {
                return ResourceManager.GetString("FormFontDescription", resourceCulture);
            }
        }
        
        internal static string FormForeColor {
            get {
                return ResourceManager.GetString("FormForeColor", resourceCulture);
            }
        }
        
        internal static string FormForeColorDescription {
            get {
                return ResourceManager.GetString("FormForeColorDescription", resourceCulture);
            }
        }
        
        internal static string FormHighlightBackColor {
            get {
                return ResourceManager.GetString("FormHighlightBackColor", resourceCulture);
            }
        }
        
        internal static string FormHighlightBackColorDescription {
            get {
                return ResourceManager.GetString("FormHighlightBackColorDescription", resourceCulture);
            }
        }
        
        internal static string FormHighlightForeColor {
            get {
                return ResourceManager.GetString("FormHighlightForeColor", resourceCulture);
            }
        }
        
        internal static string FormHighlightForeColorDescription {
            get {
                return ResourceManager.GetString("FormHighlightForeColorDescription", resourceCulture);
            }
        }
        
        internal static string FormKeybinds {
            get {
                return ResourceManager.GetString("FormKeybinds", resourceCulture);
            }
        }
        
        internal static string FormOpacity {
            get {
                return ResourceManager.GetString("FormOpacity", resourceCulture);
            }
        }
        
        internal static string FormOpacityDescription {
            get {
                return ResourceManager.GetString("FormOpacityDescription", resourceCulture);
            }
        }
        
        internal static string FormPageDown {
            get {
                return ResourceManager.GetString("FormPageDown", resourceCulture);
            }
        }
        
        internal static string FormPageDownDescription {
            get {
                return ResourceManager.GetString("FormPageDownDescription", resourceCulture);
            }
        }
        
        internal static string FormPageUp {
            get {
                return ResourceManager.GetString("FormPageUp", resourceCulture);
            }
        }
        
        internal static string FormPageUpDescription {
            get {
                return ResourceManager.GetString("FormPageUpDescription", resourceCulture);
            }
        }
        
        internal static string FormStrongFontColor {
            get {
                return ResourceManager.GetString("FormStrongFontColor", resourceCulture);
            }
        }
        
        internal static string FormStrongFontColorDescription {
            get {
                return ResourceManager.GetString("FormStrongFontColorDescription", resourceCulture);
            }
        }
        
        internal static string FormUp {
            get {
                return ResourceManager.GetString("FormUp", resourceCulture);
            }
        }
        
        internal static string FormUpDescription {
            get {
                return ResourceManager.GetString("FormUpDescription", resourceCulture);
            }
        }
        
        internal static string FrameColor {
            get {
                return ResourceManager.GetString("FrameColor", resourceCulture);
            }
        }
        
        internal static string FrameColorDescription {
            get {
                return ResourceManager.GetString("FrameColorDescription", resourceCulture);
            }
        }
        
        internal static string HotKeys {
            get {
                return ResourceManager.GetString("HotKeys", resourceCulture);
            }
        }
        
        internal static string InputBackground {
            get {
                return ResourceManager.GetString("InputBackground", resourceCulture);
            }
        }
        
        internal static string InputBackgroundDescription {
            get {
                return ResourceManager.GetString("InputBackgroundDescription", resourceCulture);
            }
        }
        
        internal static string InputColor {
            get {
                return ResourceManager.GetString("InputColor", resourceCulture);
            }
        }
        
        internal static string InputColorDescription {
            get {
                return ResourceManager.GetString("InputColorDescription", resourceCulture);
            }
        }
        
        internal static string InputFont {
            get {
                return ResourceManager.GetString("InputFont", resourceCulture);
            }
        }
        
        internal static string InputFontDescription {
            get {
                return ResourceManager.GetString("InputFontDescription", resourceCulture);
            }
        }
        
        internal static string Keybinds {
            get {
                return ResourceManager.GetString("Keybinds", resourceCulture);
            }
        }
        
        internal static string ListKeybinds {
            get {
                return ResourceManager.GetString("ListKeybinds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        internal static System.Drawing.Bitmap M {
            get {
                object obj = ResourceManager.GetObject("M", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MesErrorMigemoLoad {
            get {
                return ResourceManager.GetString("MesErrorMigemoLoad", resourceCulture);
            }
        }
        
        internal static string MesMigemoCanRead {
            get {
                return ResourceManager.GetString("MesMigemoCanRead", resourceCulture);
            }
        }
        
        internal static string MesSelectFolder {
            get {
                return ResourceManager.GetString("MesSelectFolder", resourceCulture);
            }
        }
        
        internal static string MigemoPath {
            get {
                return ResourceManager.GetString("MigemoPath", resourceCulture);
            }
        }
        
        internal static string MigemoPathDescription {
            get {
                return ResourceManager.GetString("MigemoPathDescription", resourceCulture);
            }
        }
        
        internal static string Run {
            get {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }
        
        internal static string RunDescription {
            get {
                return ResourceManager.GetString("RunDescription", resourceCulture);
            }
        }
        
        internal static string SearchBackward {
            get {
                return ResourceManager.GetString("SearchBackward", resourceCulture);
            }
        }
        
        internal static string SearchBackwardDescription {
            get {
                return ResourceManager.GetString("SearchBackwardDescription", resourceCulture);
            }
        }
        
        internal static string SearchForward {
            get {
                return ResourceManager.GetString("SearchForward", resourceCulture);
            }
        }
        
        internal static string SearchForwardDescription {
            get {
                return ResourceManager.GetString("SearchForwardDescription", resourceCulture);
            }
        }
        
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        internal static string ShowBalloon {
            get {
                return ResourceManager.GetString("ShowBalloon", resourceCulture);
            }
        }
        
        internal static string ShowBalloonDescription {
            get {
                return ResourceManager.GetString("ShowBalloonDescription", resourceCulture);
            }
        }
        
        internal static string TextSearch {
            get {
                return ResourceManager.GetString("TextSearch", resourceCulture);
            }
        }
        
        internal static string TextSearchDescription {
            get {
                return ResourceManager.GetString("TextSearchDescription", resourceCulture);
            }
        }
        
        internal static string TextSearchView {
            get {
                return ResourceManager.GetString("TextSearchView", resourceCulture);
            }
        }
        
        internal static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
    }
}
