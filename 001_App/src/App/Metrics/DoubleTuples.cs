/*
 * Defines ten immutable holders that each store a fixed count of doubles, from five to eight, and
 * return them unchanged. Each class takes its numbers by position through its one constructor and
 * copies each into a readonly backing field. It exposes each number through a virtual get-only
 * property named for the same position. The fields are hidden from debugger views and the
 * properties carry SettingProfile05, so tooling and attribute readers see only the public ValueN
 * members. The classes share no state; each derives from EntityBase, lists the same four
 * interfaces, and has its numbers fixed once its constructor returns.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using App.Metrics;
using App.Settings2;
using App.Contracts3;
using Forces;

namespace App.Metrics
{
    public partial class QuintetRecord : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// Hidden from debugger variable windows, so an instance shows each number once, through
		/// Value1, rather than twice as both field and property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		/// <summary>
		/// Get-only and virtual: nothing can reassign the value after construction, but a derived
		/// class may override this getter to report something other than _value1.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		/// <summary>
		/// Arguments map by position, value1 to _value1 and so on. All five are double, so swapping
		/// two at a call site compiles and silently swaps the stored numbers. For example, new
		/// QuintetRecord(1.5, 2.5, 3.5, 4.5, 5.5) gives Value3 == 3.5.
		/// </summary>
		public QuintetRecord(double value1, double value2, double value3, double value4, double value5)
		{
			// No range or NaN check is made: negative, zero, infinite and NaN inputs are stored
			// exactly as passed.
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
		}
	}
	public partial class OctetRecord : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// OctetSeries, OctetBlock and OctetPanel have this same eight-field layout, yet all four
		/// are separate types with no conversion between them. An instance of one cannot be passed
		/// where another is expected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value8;

		/// <summary>
		/// Each public getter carries SettingProfile05 while its backing field does not. A new
		/// ValueN added here needs the same attribute to match its siblings for any code that
		/// reflects over these properties.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		[SettingProfile05]
		public virtual double Value8 => _value8;

		/// <summary>
		/// Eight positional doubles, the most any constructor here takes. Named arguments such as
		/// value6: at call sites make a misordered call visible.
		/// </summary>
		public OctetRecord(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
		{
			// A readonly field can be assigned only in a constructor or an initializer. This block
			// is therefore the single point where an OctetRecord's numbers are set.
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
			_value8 = value8;
		}
	}
	public partial class OctetSeries : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// Same debugger hiding as the other classes; the value stays reachable through Value1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value8;

		/// <summary>
		/// Returns the field with no computation, so repeated reads give the same number unless a
		/// subclass overrides the getter.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		[SettingProfile05]
		public virtual double Value8 => _value8;

		/// <summary>
		/// Before these assignments run, the parameterless EntityBase constructor runs implicitly,
		/// so base-class setup finishes before any _valueN is written.
		/// </summary>
		public OctetSeries(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
			_value8 = value8;
		}
	}
	public partial class OctetBlock : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// The eight fields of OctetBlock are set once and never rewritten.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value8;

		/// <summary>
		/// A direct read of _value1 and a read of Value1 agree only while no subclass overrides
		/// this getter. Code inside the class that must honour overrides should go through the
		/// property.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		[SettingProfile05]
		public virtual double Value8 => _value8;

		/// <summary>
		/// To change one number of an OctetBlock, build a new instance with all eight values; there
		/// is no setter and no copy-with-change helper.
		/// </summary>
		public OctetBlock(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
			_value8 = value8;
		}
	}
	public partial class SeptetRecord : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// This class has seven fields, not eight. Code that handles several of these types must
		/// not assume a common count.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		/// <summary>
		/// Value1 to Value7 exist here. There is no Value8, unlike the octet classes.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		/// <summary>
		/// Positional like the others: new SeptetRecord(0, 1, 2, 3, 4, 5, 6) leaves Value1 == 0 and
		/// Value7 == 6.
		/// </summary>
		public SeptetRecord(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
		}
	}
	public partial class SeptetSeries : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// SeptetSeries has the same seven-field shape as SeptetRecord but is a distinct type.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		/// <summary>
		/// Each of the seven getters here is virtual and returns its field unchanged.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		/// <summary>
		/// Seven doubles in, each stored without checks. Passing double.NaN gives a property that
		/// compares unequal to itself, as NaN does in C#.
		/// </summary>
		public SeptetSeries(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
		}
	}
	public partial class OctetPanel : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// OctetPanel is the fourth eight-value type in this file and repeats the OctetRecord
		/// layout field for field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value7;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value8;

		/// <summary>
		/// Marked with SettingProfile05 like every other ValueN property in these classes.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		[SettingProfile05]
		public virtual double Value7 => _value7;

		[SettingProfile05]
		public virtual double Value8 => _value8;

		/// <summary>
		/// The eighth parameter lands in _value8, so a call that passes only seven values does not
		/// compile; no default values are declared.
		/// </summary>
		public OctetPanel(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
			_value7 = value7;
			_value8 = value8;
		}
	}
	public partial class SextetRecord : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// SextetRecord holds six doubles, the same count as SextetSeries and SextetBlock.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		/// <summary>
		/// Value1 through Value6 cover every field of this class.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		/// <summary>
		/// Takes six positional doubles. For example, new SextetRecord(10, 20, 30, 40, 50, 60)
		/// gives Value4 == 40.
		/// </summary>
		public SextetRecord(double value1, double value2, double value3, double value4, double value5, double value6)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
		}
	}
	public partial class SextetSeries : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// The six readonly fields of SextetSeries are fixed once the constructor body ends.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		/// <summary>
		/// A derived class may override this getter; the base version simply returns _value1.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		/// <summary>
		/// The parameterless EntityBase constructor runs implicitly first, then these six
		/// assignments in written order. No assignment depends on another, so their order does not
		/// affect the result.
		/// </summary>
		public SextetSeries(double value1, double value2, double value3, double value4, double value5, double value6)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			_value6 = value6;
		}
	}
	public partial class SextetBlock : EntityBase, IExtent, IEntity, IRecord, IDescribed
	{
		/// <summary>
		/// SextetBlock repeats the six-field layout of SextetRecord and SextetSeries as a separate
		/// type.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double _value6;

		/// <summary>
		/// Six virtual get-only properties, one per field, each tagged SettingProfile05.
		/// </summary>
		[SettingProfile05]
		public virtual double Value1 => _value1;

		[SettingProfile05]
		public virtual double Value2 => _value2;

		[SettingProfile05]
		public virtual double Value3 => _value3;

		[SettingProfile05]
		public virtual double Value4 => _value4;

		[SettingProfile05]
		public virtual double Value5 => _value5;

		[SettingProfile05]
		public virtual double Value6 => _value6;

		/// <summary>
		/// The last constructor in the file. Like every other constructor here, it stores each
		/// argument in the field of the same position and does nothing else.
		/// </summary>
		public SextetBlock(double value1, double value2, double value3, double value4, double value5, double value6)
		{
			_value1 = value1;
			_value2 = value2;
			_value3 = value3;
			_value4 = value4;
			_value5 = value5;
			// After this final assignment all six values are fixed for the lifetime of the
			// instance.
			_value6 = value6;
		}
	}
}
