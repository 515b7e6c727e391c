/*
 * Maps a collection of UI Automation elements to int-keyed names, then acts on one chosen element.
 */
namespace MigemizeWindows {
    using System.Collections.Generic;
    using System.Windows.Automation;
    
    
    internal interface ICommand {
        
        void GetNames(System.Windows.Automation.AutomationElementCollection elements, out Dictionary<int, string> results);
        
        void Select(System.Windows.Automation.AutomationElement element);
    }
}
