namespace MigemizeWindows.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    [global::System.ComponentModel.DataAnnotations.MetadataType(typeof(Settings.Metadata))]
    [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Settings")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        private class Metadata {
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("InputFont")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("InputFontDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("View")]
            public object InputFont { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("InputColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("InputColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("View")]
            public object InputColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("InputBackground")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("InputBackgroundDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("View")]
            public object InputBackground { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("MigemoPath")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("MigemoPathDescription")]
            [global::System.ComponentModel.Editor(typeof(global::System.Windows.Forms.Design.FolderNameEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
            public object MigemoPath { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormBackColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormBackColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormBackColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormForeColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormForeColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormForeColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormFont")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormFontDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormFont { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormHighlightForeColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormHighlightForeColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormHighlightForeColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormHighlightBackColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormHighlightBackColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormHighlightBackColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormStrongFontColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormStrongFontColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormStrongFontColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormDisableColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormDisableColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormDisableColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormOpacity")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormOpacityDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("CommandModeView")]
            public object FormOpacity { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("ShowBalloon")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("ShowBalloonDescription")]
            public object ShowBalloon { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("BalloonTimeout")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("BalloonTimeoutDescription")]
            public object BalloonTimeout { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FrameColor")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FrameColorDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("TextSearchView")]
            public object FrameColor { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("BlinkCount")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("BlinkCountDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("TextSearchView")]
            public object BlinkCount { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("BlinkInterval")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("BlinkIntervalDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("TextSearchView")]
            public object BlinkInterval { get; set; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MS UI Gothic, 11pt")]
        public global::System.Drawing.Font InputFont {
            get {
                return ((global::System.Drawing.Font)(this["InputFont"]));
            }
            set {
                this["InputFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("88, 110, 117")]
        public global::System.Drawing.Color InputColor {
            get {
                return ((global::System.Drawing.Color)(this["InputColor"]));
            }
            set {
                this["InputColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("238, 232, 213")]
        public global::System.Drawing.Color InputBackground {
            get {
                return ((global::System.Drawing.Color)(this["InputBackground"]));
            }
            set {
                this["InputBackground"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MigemoPath {
            get {
                return ((string)(this["MigemoPath"]));
            }
            set {
                this["MigemoPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7, 54, 66")]
        public global::System.Drawing.Color FormBackColor {
            get {
                return ((global::System.Drawing.Color)(this["FormBackColor"]));
            }
            set {
                this["FormBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("147, 161, 161")]
        public global::System.Drawing.Color FormForeColor {
            get {
                return ((global::System.Drawing.Color)(this["FormForeColor"]));
            }
            set {
                this["FormForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MS UI Gothic, 14.25pt")]
        public global::System.Drawing.Font FormFont {
            get {
                return ((global::System.Drawing.Font)(this["FormFont"]));
            }
            set {
                this["FormFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7, 54, 66")]
        public global::System.Drawing.Color FormHighlightForeColor {
            get {
                return ((global::System.Drawing.Color)(this["FormHighlightForeColor"]));
            }
            set {
                this["FormHighlightForeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.9")]
        public double FormOpacity {
            get {
                return ((double)(this["FormOpacity"]));
            }
            set {
                this["FormOpacity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("42, 161, 152")]
        public global::System.Drawing.Color FormDisableColor {
            get {
                return ((global::System.Drawing.Color)(this["FormDisableColor"]));
            }
            set {
                this["FormDisableColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowBalloon {
            get {
                return ((bool)(this["ShowBalloon"]));
            }
            set {
                this["ShowBalloon"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3000")]
        public int BalloonTimeout {
            get {
                return ((int)(this["BalloonTimeout"]));
            }
            set {
                this["BalloonTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("220, 50, 47")]
        public global::System.Drawing.Color FrameColor {
            get {
                return ((global::System.Drawing.Color)(this["FrameColor"]));
            }
            set {
                this["FrameColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public uint BlinkCount {
            get {
                return ((uint)(this["BlinkCount"]));
            }
            set {
                this["BlinkCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public uint BlinkInterval {
            get {
                return ((uint)(this["BlinkInterval"]));
            }
            set {
                this["BlinkInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("88, 110, 117")]
        public global::System.Drawing.Color FormHighlightBackColor {
            get {
                return ((global::System.Drawing.Color)(this["FormHighlightBackColor"]));
            }
            set {
                this["FormHighlightBackColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("220, 50, 47")]
        public global::System.Drawing.Color FormStrongFontColor {
            get {
                return ((global::System.Drawing.Color)(this["FormStrongFontColor"]));
            }
            set {
                this["FormStrongFontColor"] = value;
            }
        }
    }
}
