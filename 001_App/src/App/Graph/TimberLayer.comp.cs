/*
 * Declares three node record interfaces: one with a settable Parent, one with a settable Next item
 * for chaining, and one holding a settable list of child items.
 */
namespace App.Graph {
    public interface IGraphNode : FilterItem, App.Contracts3.IRecord {
        
        DataItem Parent {
            get;
            set;
        }
    }
    
    public interface ILinkedNode : IIdentifiable, FilterItem, App.Contracts3.IRecord {
        
        FilterItem Next {
            get;
            set;
        }
    }
    
    public interface IParentNode : IIdentifiable, FilterItem, App.Contracts3.IRecord {
        
        System.Collections.Generic.List<FilterItem> Children {
            get;
            set;
        }
    }
}
