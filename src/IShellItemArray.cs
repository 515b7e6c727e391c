/*
 * Reads a set of shell items through COM. GetCount gives the number of items, and GetItemAt takes
 * indexes from 0 to that count minus one; for a count of 3 the valid indexes are 0, 1 and 2.
 * Methods bind to vtable slots in declaration order.
 */
namespace MigemizeWindows {
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("b63ea76d-1f85-456f-a19c-48159efa858b")]
    public interface IShellItemArray {
        /// <summary>
        /// LPStruct passes each Guid by pointer, and the raw IntPtr result must be cast and
        /// released by the caller.
        /// </summary>
        void BindToHandler([In()] IntPtr pbc, [In()] [MarshalAs(UnmanagedType.LPStruct)] Guid bhid, [In()] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        
        void GetPropertyStore([In()] int flags, [In()] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        
        void GetPropertyDescriptionList([In()] int keyType, [In()] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        
        void GetAttributes([In()] int dwAttribFlags, [In()] int sfgaoMask, out int psfgaoAttribs);
        
        void GetCount(out uint pdwNumItems);
        
        void GetItemAt([In()] uint dwIndex, [MarshalAs(UnmanagedType.Interface)] out MigemizeWindows.IShellItem ppsi);
        
        void EnumItems(out IntPtr ppenumShellItems);
    }
}
