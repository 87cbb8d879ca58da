/*
 * Declares eleven option enumerations numbered from zero by default; only ExportFormat adds alias
 * names that reuse its existing values.
 */
namespace Options;

/// <summary>
/// Casting an int outside 0 to 20 to ViewState still compiles and runs, because C# does not
/// range-check enum values.
/// </summary>
public enum ViewState
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9,
	Value10,
	Value11,
	Value12,
	Value13,
	Value14,
	Value15,
	Value16,
	Value17,
	Value18,
	Value19,
	Value20
}
/// <summary>
/// Duct2, Pipe2 and None2 equal Value3, Value4 and Value0. Each pair therefore compares equal, a
/// switch cannot use both names of a pair as case labels, and ToString on such a value may return
/// either name.
/// </summary>
public enum ExportFormat
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	// The MEP commands name the domains: ducts (air flow, HVAC pressure), pipes (flow, piping pressure), none.
	Duct2 = Value3, Pipe2 = Value4, None2 = Value0
}
public enum ToolMode
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9
}
public enum StatusFilter
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6
}
public enum SortOrder
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8
}
public enum DisplayUnit
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9,
	Value10,
	Value11,
	Value12,
	Value13,
	Value14,
	Value15,
	Value16,
	Value17,
	Value18
}
public enum ReportType
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5
}
public enum ButtonStyle
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5
}
public enum ZoomLevel
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8
}
public enum PrintScope
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9,
	Value10,
	Value11,
	Value12,
	Value13
}
public enum MeasureType
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9,
	Value10,
	Value11,
	Value12,
	Value13,
	Value14,
	Value15,
	Value16,
	Value17,
	Value18,
	Value19
}
