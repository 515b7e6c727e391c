/*
 * Has the same members as IOperation but is a distinct type, so neither converts to the other.
 */
namespace MigemizeWindows {
    internal interface IOperationInternal {
        
        bool Prepare();
        
        void Previous();
        
        void Next();
        
        bool Execute(string input);
        
        void Clear();
    }
}
