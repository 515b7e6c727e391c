namespace MigemizeWindows.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    [global::System.ComponentModel.DataAnnotations.MetadataType(typeof(HotKeys.Metadata))]
    [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("HotKeys")]
    internal sealed class HotKeys : global::System.Configuration.ApplicationSettingsBase {
        
        private static HotKeys defaultInstance = ((HotKeys)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new HotKeys())));
        
        public static HotKeys Default {
            get {
                return defaultInstance;
            }
        }
        
        private class Metadata {
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Run")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("RunDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("HotKeys")]
            public object Run { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Anything")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("AnythingDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("HotKeys")]
            public object Anything { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("TextSearch")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("TextSearchDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("HotKeys")]
            public object TextSearch { get; set; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alt+L")]
        public global::System.Windows.Forms.Keys Run {
            get {
                return ((global::System.Windows.Forms.Keys)(this["Run"]));
            }
            set {
                this["Run"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alt+K")]
        public global::System.Windows.Forms.Keys Anything {
            get {
                return ((global::System.Windows.Forms.Keys)(this["Anything"]));
            }
            set {
                this["Anything"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alt+T")]
        public global::System.Windows.Forms.Keys TextSearch {
            get {
                return ((global::System.Windows.Forms.Keys)(this["TextSearch"]));
            }
            set {
                this["TextSearch"] = value;
            }
        }
    }
}
