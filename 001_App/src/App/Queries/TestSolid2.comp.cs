/*
 * Declares a list factory that creates single items, lists, nested lists and object lists and adds
 * items under an integer key. It also declares direction and phase enums and a filterable
 * container interface with a settable ColumnSpec.
 */
namespace App.Queries {
    using System.Collections.Generic;
    
    
    public interface IListFactory : App.Contracts3.IRecord {
        
        T Create<T>(int key);
        
        System.Collections.Generic.List<T> CreateList<T>(int key);
        
        System.Collections.Generic.List<System.Collections.Generic.List<T>> CreateNested<T>(int key);
        
        System.Collections.Generic.List<object> CreateObjectList(int key);
        
        /// <summary>
        /// Each add method reports its outcome as a boolean, which callers should check.
        /// </summary>
        bool Add<T>(int key, T item);
        
        bool AddRange<T>(int key, System.Collections.Generic.IEnumerable<T> items);
        
        bool AddNestedRange<T>(int key, System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<T>> items);
    }
    
    /// <summary>
    /// The six directions are the four compass points plus Up and Down.
    /// </summary>
    public enum Direction {
        
        North = 0,
        
        South = 1,
        
        East = 2,
        
        West = 3,
        
        Up = 4,
        
        Down = 5,
    }
    
    public enum Phase2 {
        
        Start = 0,
        
        Stop = 1,
        
        Pause = 2,
    }
    
    public interface IFilterable : IContainer, App.Contracts3.IRecord {
        
        ColumnSpec Filter {
            get;
            set;
        }
    }
}
