/*
 * Defines a three-step task state, from Idle at zero to Done.
 */
namespace App.States {
    using App.Contracts3;
    
    
    public enum TaskState {
        
        Idle = 0,
        
        Running = 1,
        
        Done = 2,
    }
}
