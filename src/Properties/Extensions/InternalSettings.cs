/*
 * Holds per-user application settings through ApplicationSettingsBase, exposed as one shared
 * instance.
 */
namespace MigemizeWindows.Properties.Extensions {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class InternalSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once when the type initializes and wrapped by Synchronized, so every caller of
        /// Default gets this same wrapper.
        /// </summary>
        private static InternalSettings defaultInstance = ((InternalSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new InternalSettings())));
        
        public static InternalSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUpgrade {
            get {
                return ((bool)(this["IsUpgrade"]));
            }
            set {
                this["IsUpgrade"] = value;
            }
        }
    }
}
