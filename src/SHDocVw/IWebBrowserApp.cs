/*
 * Reads a shell or browser window's name and its window handle through dispatch ids.
 */
namespace SHDocVw {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeIdentifier()]
    [Guid("0002DF05-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    public interface IWebBrowserApp : IWebBrowser {
        [DispId(0)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            get;
        }
        
        /// <summary>
        /// The handle arrives as an int, so code needing an IntPtr must convert it.
        /// </summary>
        [DispId(-515)]
        int HWND {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-515)]
            get;
        }
    }
}
