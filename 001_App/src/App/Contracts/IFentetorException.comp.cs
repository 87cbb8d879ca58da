/*
 * Declares a record interface that adds a readable and writable Caption string.
 */
namespace App.Contracts {
    public interface IDisplayable : App.Contracts3.IRecord {
        
        string Caption {
            get;
            set;
        }
    }
}
