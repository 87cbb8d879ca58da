/*
 * Defines immutable records of four, five, six or eight doubles, plus LabeledTriple, which pairs a
 * Curve2 handle with an offset and a scale. Each value sits in a readonly field that only the
 * constructor writes, and a virtual getter with no setter reads it back. Constructors take values
 * by position: the first argument goes to Value1, the second to Value2, and so on, whatever order
 * the fields are declared in. No argument is checked, so NaN, infinities and negative values pass
 * through unchanged.
 */
using System.Xml.Serialization;
using App.Contracts3;
using App.Settings2;
using System.Diagnostics;
using Geometry;

#pragma warning disable 1591

namespace App.Metrics {
	public partial class Sextet : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// Declared ahead of value2, but declaration order does not decide which argument fills it;
		/// the constructor puts the third argument, c, here.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		/// <summary>
		/// The getter is virtual, so a subclass may return something other than the stored field,
		/// and callers get that override.
		/// </summary>
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		/// <summary>
		/// Each argument goes to the field with the matching number: new Sextet(1, 2, 3, 4, 5, 6)
		/// gives Value1 = 1 through Value6 = 6. The fields are readonly, so no other code writes
		/// them.
		/// </summary>
		public Sextet(double a, double b, double c, double d, double e, double f) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
		}
	}
	
	public partial class Octet : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		/// <summary>
		/// The odd-numbered fields are declared first, then the even-numbered ones. The constructor
		/// still fills them by number, so this field gets the third argument.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value7;
		
		[SettingProfile05()]
		public virtual double Value7 {
			get {
				return this.value7;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		/// <summary>
		/// Declared last and filled from h, the eighth argument.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value8;
		
		[SettingProfile05()]
		public virtual double Value8 {
			get {
				return this.value8;
			}
		}
		
		/// <summary>
		/// Takes eight values by position: new Octet(0, 1, 2, 3, 4, 5, 6, 7) reads back Value2 = 1
		/// and Value8 = 7, whatever the order of the field declarations.
		/// </summary>
		public Octet(double a, double b, double c, double d, double e, double f, double g, double h) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
			this.value7 = g;
			this.value8 = h;
		}
	}
	
	public partial class SextetTwo : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// Here the declaration order matches the argument order, unlike Sextet, but the values
		/// behave the same way.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		/// <summary>
		/// Uses the same positional mapping as Sextet. The two types hold the same kind of data but
		/// are distinct classes, so one cannot be passed where the other is expected.
		/// </summary>
		public SextetTwo(double a, double b, double c, double d, double e, double f) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
		}
	}
	
	public partial class OctetTwo : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// Uses the same odd-then-even declaration layout as Octet.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value7;
		
		[SettingProfile05()]
		public virtual double Value7 {
			get {
				return this.value7;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value8;
		
		[SettingProfile05()]
		public virtual double Value8 {
			get {
				return this.value8;
			}
		}
		
		/// <summary>
		/// Mirrors Octet: h is stored in value8 and read back through Value8.
		/// </summary>
		public OctetTwo(double a, double b, double c, double d, double e, double f, double g, double h) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
			this.value7 = g;
			this.value8 = h;
		}
	}
	
	public partial class SextetThree : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// The odd-numbered fields are declared before the even-numbered ones, as in Octet.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		/// <summary>
		/// Positional like Sextet: new SextetThree(a, b, c, d, e, f) exposes a as Value1 and f as
		/// Value6.
		/// </summary>
		public SextetThree(double a, double b, double c, double d, double e, double f) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
		}
	}
	
	public partial class Quartet : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// Declared first but filled from the third constructor argument, c.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		/// <summary>
		/// new Quartet(1, 2, 3, 4) reads back Value1 = 1 and Value3 = 3, even though value3 is the
		/// first field declared.
		/// </summary>
		public Quartet(double a, double b, double c, double d) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
		}
	}
	
	public partial class Quintet : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// value3 and value5 are declared before the others but come from the third and fifth
		/// arguments.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		/// <summary>
		/// Filled from the first argument, a, though three fields are declared after it and two
		/// before it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		/// <summary>
		/// Takes five values by position, with e going to value5.
		/// </summary>
		public Quintet(double a, double b, double c, double d, double e) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
		}
	}
	
	public partial class SextetFour : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// The fields here are declared in the order 4, 6, 2, 3, 5, 1. Only the constructor decides
		/// which argument lands in which field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value4;
		
		[SettingProfile05()]
		public virtual double Value4 {
			get {
				return this.value4;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value6;
		
		[SettingProfile05()]
		public virtual double Value6 {
			get {
				return this.value6;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value2;
		
		[SettingProfile05()]
		public virtual double Value2 {
			get {
				return this.value2;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value3;
		
		[SettingProfile05()]
		public virtual double Value3 {
			get {
				return this.value3;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value5;
		
		[SettingProfile05()]
		public virtual double Value5 {
			get {
				return this.value5;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double value1;
		
		[SettingProfile05()]
		public virtual double Value1 {
			get {
				return this.value1;
			}
		}
		
		/// <summary>
		/// new SextetFour(1, 2, 3, 4, 5, 6) gives Value1 = 1 and Value4 = 4. The values follow
		/// argument position, not the 4, 6, 2, 3, 5, 1 declaration order.
		/// </summary>
		public SextetFour(double a, double b, double c, double d, double e, double f) {
			this.value1 = a;
			this.value2 = b;
			this.value3 = c;
			this.value4 = d;
			this.value5 = e;
			this.value6 = f;
		}
	}
	
	public partial class LabeledTriple : EntityBase, Forces.IExtent, IEntity, IRecord, IDescribed {
		
		/// <summary>
		/// Stored exactly as passed to the constructor, with no check.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Curve2 handle;
		
		public virtual Curve2 Handle {
			get {
				return this.handle;
			}
		}
		
		/// <summary>
		/// Filled from the third constructor argument, not the second.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double offset;
		
		[SettingProfile05()]
		public virtual double Offset {
			get {
				return this.offset;
			}
		}
		
		/// <summary>
		/// Filled from the second constructor argument.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly double scale;
		
		[SettingProfile05()]
		public virtual double Scale {
			get {
				return this.scale;
			}
		}
		
		/// <summary>
		/// The arguments come in the order handle, scale, offset, while the fields and getters list
		/// offset before scale: new LabeledTriple(h, 2.0, 5.0) gives Scale 2.0 and Offset 5.0. Both
		/// are doubles, so swapping the last two arguments at a call site still compiles and gives
		/// no error.
		/// </summary>
		public LabeledTriple(Curve2 a, double b, double c) {
			this.handle = a;
			this.scale = b;
			this.offset = c;
		}
	}
}
