/*
 * Selects which form of name IShellItem.GetDisplayName returns. The values go straight to native
 * code, so each must keep its exact number.
 */
namespace MigemizeWindows {
    public enum SIGDN : uint {
        
        NORMALDISPLAY = 0,
        
        PARENTRELATIVEPARSING = 2147581953,
        
        PARENTRELATIVEFORADDRESSBAR = 2147598337,
        
        DESKTOPABSOLUTEPARSING = 2147647488,
        
        PARENTRELATIVEEDITING = 2147684353,
        
        DESKTOPABSOLUTEEDITING = 2147794944,
        
        FILESYSPATH = 2147844096,
        
        URL = 2147909632,
    }
}
