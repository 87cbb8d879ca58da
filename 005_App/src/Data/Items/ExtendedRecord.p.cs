/*
 * Stores the state behind every ExtendedRecord property: twenty double fields that start at zero
 * and two string fields that start from Text9() in the string table. The properties in the other
 * part pass values straight through, so any number, negative or NaN included, is kept as given.
 */
using System.Diagnostics;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class ExtendedRecord
{
    /// <summary>
    /// Never browsable keeps the debugger from listing each value twice, once as a field and once
    /// as a property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _weight = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _score = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _rank = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _offset = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _scale = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _margin = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _padding = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _tolerance = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _threshold = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _limit = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _capacity = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _ratio = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _factor = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _amount = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _total = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _balance = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _reserve = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _discount = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _surcharge = default;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _fee = default;
    /// <summary>
    /// Both string fields call Text9() once per new instance; as field initializers they run before
    /// the RecordBase constructor, so they already hold that result while it runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _label = Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _code = Text9();
}
