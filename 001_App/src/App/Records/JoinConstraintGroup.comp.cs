/*
 * Extends the same-named App.Contracts3 IRecord with a settable Code and a set of string tags.
 */
namespace App.Records {
    using System.Collections.Generic;
    
    
    public interface IRecord : App.Contracts3.IEntity, App.Contracts3.IRecord {
        
        string Code {
            get;
            set;
        }
        
        System.Collections.Generic.HashSet<string> Tags3 {
            get;
            set;
        }
    }
}
