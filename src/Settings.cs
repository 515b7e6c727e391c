/*
 * Finds the application's settings classes by reflection and applies actions to all of them. Types
 * in the Properties namespace that are not resources, metadata or extensions and that carry
 * LocalizedDisplayNameAttribute are listed under their display name, which maps to the type name.
 * GetSetting and RunPropertyAction resolve that name to the type and read its static Default
 * instance. Upgrade carries settings over once, guarded by a flag in InternalSettings, and Prepare
 * registers a type description provider for settings classes.
 */
namespace MigemizeWindows
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using MigemizeWindows.Properties.Extensions;
    using MigemizeWindows.Properties;
    using System.Configuration;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Forms;
    using System.Configuration.Provider;

    /// <summary>
    /// All members are static; the name list and map are filled lazily the first time
    /// PropertiesDisplayName is read.
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// 各プロパティペインに対する動作.
        /// </summary>
        public enum PropertyAction
        {
            /// <summary>
            /// 最後に保存した値に戻す.
            /// </summary>
            Reload = 0,

            /// <summary>
            /// デフォルトの値に戻す.
            /// </summary>
            Reset = 1,

            /// <summary>
            /// 保存する.
            /// </summary>
            Save = 2,

            /// <summary>
            /// 前のバージョンから設定を引き継ぐ.
            /// </summary>
            Upgrade = 3
        }

        /// <summary>
        /// 名前空間.
        /// </summary>
        private const string PREFIX = ".Properties.";

        /// <summary>
        /// リソースサフィクス.
        /// </summary>
        private const string RESOURCES = "Resources";

        /// <summary>
        /// メタデータサフィクス.
        /// </summary>
        private const string METADATA = "Metadata";

        /// <summary>
        /// デフォルトのプロパティ名.
        /// </summary>
        private const string DEFAULT = "Default";

        /// <summary>
        /// MigemizeWindows.Properties.
        /// </summary>
        private static string _prefix = typeof(Settings).Namespace + PREFIX;

        /// <summary>
        /// MigemizeWindows.Properties.Extensions.
        /// </summary>
        private static string _extensions = _prefix + "Extensions.";
        
        /// <summary>
        /// アクション用定数格納～MigemizeWindows.Properties.XXXXXX.Resetなど～.
        /// </summary>
        private static string[] PROPERTY_ACTION = { "Reload", "Reset", "Save", "Upgrade" };

        /// <summary>
        /// 各プロパティペインのローカライズされた名前.
        /// </summary>
        private static List<string> _propertiesDisplayName = null;

        /// <summary>
        /// 各プロパティペインのローカライズされた名前とプロパティ名.
        /// </summary>
        private static Dictionary<string, string> _propertiesNameDic = new Dictionary<string, string>();

        /// <summary>
        /// 各プロパティペインのローカライズされた名前を取得する.
        /// </summary>
        public static List<string> PropertiesDisplayName
        {
            get
            {
                // The first read builds both the list and the name map; later reads return the
                // same list.
                if (_propertiesDisplayName == null)
                {
                    _propertiesDisplayName = new List<string>();
                    // SetPropertiesName adds through this property, which is already non-null at
                    // this point, so the getter does not recurse.
                    SetPropertiesName();
                }

                return _propertiesDisplayName;
            }
        }

        /// <summary>
        /// 指定したプロパティペインを取得する.
        /// </summary>
        /// <param name="displayName">ローカライズされた名前.</param>
        /// <returns>該当プロパティ.</returns>
        public static ApplicationSettingsBase GetSetting(string displayName)
        {
            // An unknown display name throws KeyNotFoundException.
            var item = _propertiesNameDic[displayName];
	        // Type.GetType with a namespace-qualified name and no assembly finds types in this
	        // assembly, so a type named Keybinds resolves as
	        // "MigemizeWindows.Properties.Keybinds". Its static Default property is then read with
	        // no target instance.
	        return Type.GetType(_prefix + item).InvokeMember(DEFAULT, BindingFlags.GetProperty, null, null, null) as ApplicationSettingsBase;
        }

        /// <summary>
        /// 指定したアクションを全てのプロパティに実行する.
        /// </summary>
        /// <param name="action">アクション.</param>
        public static void RunPropertyAction(PropertyAction action)
        {
            foreach (var item in Settings.PropertiesDisplayName)
            {
                var propertyName = _propertiesNameDic[item];
	            var type = System.Type.GetType(_prefix + propertyName);
	            var propertyInstance = (type.InvokeMember(DEFAULT, BindingFlags.GetProperty, null, null, null) as ApplicationSettingsBase);
				// The action's number indexes PROPERTY_ACTION, so the enum values 0 to 3 must stay
				// in the same order as those names: Save, value 2, calls the instance method Save
				// on each settings object.
				type.InvokeMember(PROPERTY_ACTION[(int)action], BindingFlags.InvokeMethod, null, propertyInstance, null);
            }
            return;
        }

        /// <summary>
        /// インストール時に設定を引き継ぐ.
        /// </summary>
        public static void Upgrade()
        {
            // The flag is saved only after the upgrade, so later launches skip the whole step.
            if (InternalSettings.Default.IsUpgrade)
            {
                return;
            }

            // Upgrade runs before the values are reassigned, so the carried-over values are the
            // ones written back.
            Settings.RunPropertyAction(Settings.PropertyAction.Upgrade);

            // Mono では既定値のままのプロパティが空の値で保存されるため、各値を自身に代入してから保存する.
            foreach (var item in Settings.PropertiesDisplayName)
            {
                var setting = Settings.GetSetting(item);
                foreach (SettingsProperty property in setting.Properties)
                {
                    setting[property.Name] = setting[property.Name];
                }
            }

            // Saving after the self-assignment writes every property out explicitly.
            Settings.RunPropertyAction(Settings.PropertyAction.Save);

            InternalSettings.Default.IsUpgrade = true;
            InternalSettings.Default.Save();
        }

        /// <summary>
        /// 準備.
        /// </summary>
        public static void Prepare()
        {
            // AssociatedMetadataTypeTypeDescriptionProvider makes TypeDescriptor report, for
            // ApplicationSettingsBase, the attributes declared on a class named by
            // MetadataTypeAttribute, adding them without replacing the existing provider.
            TypeDescriptor.AddProviderTransparent(
                    new AssociatedMetadataTypeTypeDescriptionProvider(typeof(ApplicationSettingsBase)),
                    typeof(ApplicationSettingsBase));
        }

        /// <summary>
        /// プロパティかどうか.
        /// </summary>
        /// <param name="t">Type.</param>
        /// <returns></returns>
        private static bool IsProperty(Type t)
        {
            // A full name under the prefix qualifies, so "MigemizeWindows.Properties.Keybinds"
            // passes, while "MigemizeWindows.Properties.Resources" and anything under the
            // Extensions namespace do not.
            if (t.FullName.StartsWith(_prefix) &&
                !t.FullName.EndsWith(RESOURCES) &&
                !t.FullName.EndsWith(METADATA) &&
                !t.FullName.StartsWith(_extensions))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// プロパティペイン名の設定を行う.
        /// </summary>
        private static void SetPropertiesName()
        {
            foreach (var item in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (IsProperty(item))
                {
                    var attribute = Attribute.GetCustomAttribute(item, typeof(LocalizedDisplayNameAttribute));
                    var customAttribute = attribute as LocalizedDisplayNameAttribute;
                    // Types without the attribute are skipped and never appear in the list; a
                    // repeated display name makes Add throw.
                    if (attribute != null)
                    {
                        PropertiesDisplayName.Add(customAttribute.DisplayName);
                        _propertiesNameDic.Add(customAttribute.DisplayName, item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// 修正してたら、バージョン違いの設定が残ってしまうので、以前の設定は削除する.
        /// </summary>
        private static  void DeletePreviousSettings()
        {
            // Every sibling of the folder that holds the current per-user config file, such as a
            // folder left by another version, is deleted with its contents.
            var path = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            var currentDir = System.IO.Directory.GetParent(path);
            var parentDir = System.IO.Directory.GetParent(currentDir.FullName);
            var dirs = parentDir.GetDirectories();
            foreach (var dir in dirs)
            {
                if (dir.FullName != currentDir.FullName)
                {
                    // A folder that cannot be deleted is skipped, and the rest are still tried.
                    try
                    {
                        // A recursive Directory.Delete fails on read-only entries, so their
                        // attributes are cleared first.
                        RemoveReadonlyAttribute(dir);
                        System.IO.Directory.Delete(dir.FullName, true);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// ReadOnlyファイルに対応するコード.
        /// </summary>
        /// <param name="dirInfo"></param>
        private static void RemoveReadonlyAttribute(System.IO.DirectoryInfo dirInfo)
        {
            //ディレクトリの属性を削除
            if ((dirInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
            {
                // Setting Normal clears every attribute, not only ReadOnly.
                dirInfo.Attributes = System.IO.FileAttributes.Normal;
            }
            //ディレクトリ内のすべてのファイルの属性を削除
            foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
            {
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = System.IO.FileAttributes.Normal;
                }
            }
            //再帰を使ってすべてのディレクトリに対して処理を行う
            foreach (System.IO.DirectoryInfo subDirInfo in dirInfo.GetDirectories())
            {
                // The recursion clears the attributes of every nested file and folder before the
                // delete.
                RemoveReadonlyAttribute(subDirInfo);
            }
        }
    }
}
