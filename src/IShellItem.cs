/*
 * COM access to a single shell item, with methods bound to vtable slots in declaration order.
 */
namespace MigemizeWindows {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
    public interface IShellItem {
        IntPtr BindToHandler(IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid bhid, [MarshalAs(UnmanagedType.LPStruct)] Guid riid);
        
        /// <summary>
        /// PreserveSig hands back the raw HRESULT, so a failed lookup returns a code rather than
        /// throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetParent(out MigemizeWindows.IShellItem ppsi);
        
        /// <summary>
        /// Returns an unmanaged string pointer that the caller must marshal and free.
        /// </summary>
        IntPtr GetDisplayName(SIGDN sigdnName);
        
        SFGAO GetAttributes(SFGAO sfgaoMask);
        
        int Compare(MigemizeWindows.IShellItem psi, SICHINT hint);
    }
}
