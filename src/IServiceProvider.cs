/*
 * COM service lookup whose out parameter is typed as IFolderView. The riid passed must therefore
 * name an interface with IFolderView's layout. A failing HRESULT is thrown.
 */
namespace MigemizeWindows {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
    public interface IServiceProvider {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out IFolderView ppvObject);
    }
}
