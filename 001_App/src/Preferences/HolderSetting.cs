/*
 * Configuration record holding one StatusCode, stored in an auto-property named Style.
 */
using App.Contracts3;
using Models5;
using Shared.Codes;

namespace Preferences {
    
    public class HolderSetting : ConfigBase, IRecord {
    
        public virtual StatusCode Style {
            get;
            set;
        }
    
    }

}
