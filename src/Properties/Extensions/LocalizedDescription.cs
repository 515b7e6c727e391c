namespace MigemizeWindows.Properties.Extensions {
    using System;
    
    
    /// <summary>
    /// A localized display name attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceKey">The resource name for this display name</param>
        public LocalizedDisplayNameAttribute(string resourceKey)
            : base(Properties.Resources.ResourceManager.GetString(resourceKey)) {
        }
    }
    
    /// <summary>
    /// A localized description attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceKey">The resource name for this description</param>
        public LocalizedDescriptionAttribute(string resourceKey)
            : base(Properties.Resources.ResourceManager.GetString(resourceKey)) {
        }
    }
    
    /// <summary>
    /// A localized category name attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceKey">The resource name for this category</param>
        public LocalizedCategoryAttribute(string resourceKey)
            : base(Properties.Resources.ResourceManager.GetString(resourceKey)) {
        }
    }
}
