/*
 * A COM interop view of a shell folder view, used to read and change the view mode, count and
 * enumerate items, and change their selection. The interface derives from IUnknown, so the runtime
 * binds each method to a vtable slot by declaration order. Members must never be reordered,
 * removed or inserted. None of them use PreserveSig, so a failing HRESULT is thrown as a
 * COMException instead of being returned.
 */
namespace MigemizeWindows {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("cde725b0-ccc9-4519-917e-325d72fab4ce")]
    public interface IFolderView {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentViewMode(out uint pViewMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCurrentViewMode(uint ViewMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetFolder(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Item(int iItemIndex, out IntPtr ppidl);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ItemCount(uint uFlags, out int pcItems);
        
        /// <summary>
        /// The SVGIO value picks which items come back, such as the selection or the whole view.
        /// The result is an object of the interface that riid names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Items(SVGIO uFlags, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSelectionMarkedItem(out int piItem);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetFocusedItem(out int piItem);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetItemPosition(IntPtr pidl, out object ppt);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSpacing(out object ppt);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDefaultSpacing(out object ppt);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetAutoArrange();
        
        /// <summary>
        /// iItem should lie in the range that ItemCount reports, and the SVSIF flags say how that
        /// item's selection changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectItem(int iItem, SVSIF dwFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectAndPositionItems(uint cidl, IntPtr apidl, ref object apt, uint dwFlags);
    }
}
