/*
 * Modifier bits combined with bitwise OR; for example, MOD_CONTROL | MOD_SHIFT gives 6.
 */
namespace MigemizeWindows {
    using System;
    
    
    [Flags()]
    public enum MOD : uint {
        
        MOD_ALT = 1,
        
        MOD_CONTROL = 2,
        
        MOD_SHIFT = 4,
        
        MOD_WIN = 8,
        
        MOD_NOREPEAT = 16384,
    }
}
