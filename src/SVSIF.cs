/*
 * Selection flags for IFolderView.SelectItem, combined with bitwise OR.
 */
namespace MigemizeWindows {
    public enum SVSIF : uint {
        
        SVSI_DESELECT = 0,
        
        SVSI_SELECT = 1,
        
        /// <summary>
        /// The value 3 also sets the SVSI_SELECT bit, as SVSI_KEYBOARDSELECT does at 1025 = 1024 +
        /// 1.
        /// </summary>
        SVSI_EDIT = 3,
        
        SVSI_DESELECTOTHERS = 4,
        
        SVSI_ENSUREVISIBLE = 8,
        
        SVSI_FOCUSED = 16,
        
        SVSI_TRANSLATEPT = 32,
        
        SVSI_SELECTIONMARK = 64,
        
        SVSI_POSITIONITEM = 128,
        
        SVSI_CHECK = 256,
        
        SVSI_CHECK2 = 512,
        
        SVSI_KEYBOARDSELECT = 1025,
        
        SVSI_NOTAKEFOCUS = 1073741824,
    }
}
