/*
 * Hints given to IShellItem.Compare that choose how two items are compared.
 */
namespace MigemizeWindows {
    public enum SICHINT : uint {
        
        DISPLAY = 0,
        
        CANONICAL = 268435456,
        
        ALLFIELDS = 2147483648,
    }
}
