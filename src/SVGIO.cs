/*
 * SVGIO_TYPE_MASK isolates the low type bits, so a type such as SVGIO_SELECTION can be OR'd with
 * SVGIO_FLAG_VIEWORDER.
 */
namespace MigemizeWindows {
    public enum SVGIO : uint {
        
        SVGIO_BACKGROUND = 0,
        
        SVGIO_SELECTION = 1,
        
        SVGIO_ALLVIEW = 2,
        
        SVGIO_CHECKED = 3,
        
        SVGIO_TYPE_MASK = 15,
        
        SVGIO_FLAG_VIEWORDER = 2147483648,
    }
}
