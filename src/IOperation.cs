/*
 * An operation is prepared, stepped backward or forward, executed on input text, then cleared.
 */
namespace MigemizeWindows {
    
    
    internal interface IOperation {
        
        bool Prepare();
        
        void Previous();
        
        void Next();
        
        bool Execute(string input);
        
        void Clear();
    }
}
