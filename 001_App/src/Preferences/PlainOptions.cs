/*
 * Configuration record that adds no members to ConfigBase and only marks it as an IRecord.
 */
using App.Contracts3;
using Models5;

namespace Preferences {
    
    public class PlainOptions : ConfigBase, IRecord {
    }

}
