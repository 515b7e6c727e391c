namespace SHDocVw {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeIdentifier()]
    [Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85")]
    [CoClass(typeof(object))]
    public interface ShellWindows : IShellWindows {
    }
}
