/*
 * Late-bound COM view of the open shell windows. Count gives their number, Item returns one as an
 * IDispatch object, and foreach enumerates them. TypeIdentifier makes this definition
 * type-equivalent to others with the same GUID.
 */
namespace SHDocVw {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeIdentifier()]
    [Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85")]
    [DefaultMember("Item")]
    public interface IShellWindows : IEnumerable {
        [DispId(1610743808)]
        int Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0)]
        object Item([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object index);
    }
}
