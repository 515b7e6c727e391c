/*
 * Kinds of UI items, numbered 0 to 4 by declaration order, so reordering changes their numbers.
 */
namespace MigemizeWindows {
    
    
    public enum ItemCategory {
        
        MenuItemWin32,
        
        MenuItemUIAutomation,
        
        ToolbarItem,
        
        RibbonUIItem,
        
        TextItem,
    }
}
