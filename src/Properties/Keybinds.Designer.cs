namespace MigemizeWindows.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    [global::System.ComponentModel.DataAnnotations.MetadataType(typeof(Keybinds.Metadata))]
    [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Keybinds")]
    internal sealed class Keybinds : global::System.Configuration.ApplicationSettingsBase {
        
        private static Keybinds defaultInstance = ((Keybinds)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Keybinds())));
        
        public static Keybinds Default {
            get {
                return defaultInstance;
            }
        }
        
        private class Metadata {
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Cancel")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("CancelDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("ListKeybinds")]
            public object Cancel { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("Enter")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("EnterDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("ListKeybinds")]
            public object Enter { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("SearchBackward")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("SearchBackwardDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("ListKeybinds")]
            public object SearchBackward { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("SearchForward")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("SearchForwardDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("ListKeybinds")]
            public object SearchForward { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("DeleteBackwardChar")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("DeleteBackwardCharDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("ListKeybinds")]
            public object DeleteBackwardChar { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormDown")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormDownDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormDown { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormUp")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormUpDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormUp { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormEnter")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormEnterDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormEnter { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormCancel")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormCancelDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormCancel { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormPageDown")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormPageDownDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormPageDown { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormPageUp")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormPageUpDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormPageUp { get; set; }
            [global::MigemizeWindows.Properties.Extensions.LocalizedDisplayName("FormExpand")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedDescription("FormExpandDescription")]
            [global::MigemizeWindows.Properties.Extensions.LocalizedCategory("FormKeybinds")]
            public object FormExpand { get; set; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+G")]
        public global::System.Windows.Forms.Keys Cancel {
            get {
                return ((global::System.Windows.Forms.Keys)(this["Cancel"]));
            }
            set {
                this["Cancel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+M")]
        public global::System.Windows.Forms.Keys Enter {
            get {
                return ((global::System.Windows.Forms.Keys)(this["Enter"]));
            }
            set {
                this["Enter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+P")]
        public global::System.Windows.Forms.Keys SearchBackward {
            get {
                return ((global::System.Windows.Forms.Keys)(this["SearchBackward"]));
            }
            set {
                this["SearchBackward"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+N")]
        public global::System.Windows.Forms.Keys SearchForward {
            get {
                return ((global::System.Windows.Forms.Keys)(this["SearchForward"]));
            }
            set {
                this["SearchForward"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+H")]
        public global::System.Windows.Forms.Keys DeleteBackwardChar {
            get {
                return ((global::System.Windows.Forms.Keys)(this["DeleteBackwardChar"]));
            }
            set {
                this["DeleteBackwardChar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+N")]
        public global::System.Windows.Forms.Keys FormDown {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormDown"]));
            }
            set {
                this["FormDown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+P")]
        public global::System.Windows.Forms.Keys FormUp {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormUp"]));
            }
            set {
                this["FormUp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+M")]
        public global::System.Windows.Forms.Keys FormEnter {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormEnter"]));
            }
            set {
                this["FormEnter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+G")]
        public global::System.Windows.Forms.Keys FormCancel {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormCancel"]));
            }
            set {
                this["FormCancel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+V")]
        public global::System.Windows.Forms.Keys FormPageDown {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormPageDown"]));
            }
            set {
                this["FormPageDown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alt+V")]
        public global::System.Windows.Forms.Keys FormPageUp {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormPageUp"]));
            }
            set {
                this["FormPageUp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+I")]
        public global::System.Windows.Forms.Keys FormExpand {
            get {
                return ((global::System.Windows.Forms.Keys)(this["FormExpand"]));
            }
            set {
                this["FormExpand"] = value;
            }
        }
    }
}
