/*
 * Prepares an operation and binds it to the ListForm it works with.
 */
namespace MigemizeWindows {
    
    
    internal interface IOperationAnything {
        
        bool Prepare();
        
        void SetForm(ListForm form);
    }
}
