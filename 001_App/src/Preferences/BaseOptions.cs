/*
 * Configuration record adding nothing to ConfigBase beyond marking it as an IRecord.
 */
using App.Contracts3;
using Models5;

namespace Preferences {
    
    public class BaseOptions : ConfigBase, IRecord {
    }

}
