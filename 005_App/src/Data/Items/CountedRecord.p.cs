/*
 * Backing fields for the CountedRecord properties; the numbers start at zero and Name starts from
 * Text9() in the string table.
 */
using System.Diagnostics;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class CountedRecord
{
    /// <summary>
    /// This initializer runs for each new instance, before the RecordBase constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name = Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _count = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _rate = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _cost = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _price = default;
}
