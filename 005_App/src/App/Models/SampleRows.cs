/*
 * Defines five data records, each a RecordBase subclass that implements the same group of
 * interfaces and exposes its values as get/set properties over private fields. No member computes,
 * checks or links values: every getter returns its own field and every setter overwrites it.
 * Values such as NaN, negatives or a maximum below a minimum are therefore stored exactly as
 * given. Each property carries one tag from PropertyTags, and each class has a single string
 * property that overrides a RecordBase member. The classes share no state, and their setters may
 * be called in any order.
 */
using System.Diagnostics;
using Core;
using Geometry;
using App.Bounds;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace App.Models
{
	/// <summary>
	/// Holds a title and five double statistics. Nothing ties Minimum, Maximum, Average, Median and
	/// Deviation together, so setting Minimum to 5 and Maximum to 2 keeps both values as they are,
	/// and Average is never derived from the others.
	/// </summary>
	public class SampleRow : RecordBase, IColumn, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
	{
		/// <summary>
		/// DebuggerBrowsable with Never hides this backing field from debugger variable windows, so
		/// only the property shows there. The same attribute on every field in this file has the
		/// same effect.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _title;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimum;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _maximum;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _average;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _median;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _deviation;

		/// <summary>
		/// Overrides a RecordBase member and returns the field directly. It stays null until
		/// something assigns it, because the constructor sets nothing.
		/// </summary>
		public override string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		/// <summary>
		/// Because the property is virtual, a derived type may replace the getter or setter, so a
		/// caller reading Minimum cannot assume the value comes straight from _minimum.
		/// </summary>
		[Key]
		public virtual double Minimum
		{
			get
			{
				return _minimum;
			}
			set
			{
				_minimum = value;
			}
		}

		/// <summary>
		/// The setter stores any double unchanged, including NaN or infinity. The tag above it does
		/// not alter what the accessors do.
		/// </summary>
		[ReadOnly]
		public virtual double Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				_maximum = value;
			}
		}

		[ReadOnly]
		public virtual double Average
		{
			get
			{
				return _average;
			}
			set
			{
				_average = value;
			}
		}

		[Index]
		public virtual double Median
		{
			get
			{
				return _median;
			}
			set
			{
				_median = value;
			}
		}

		[Range]
		public virtual double Deviation
		{
			get
			{
				return _deviation;
			}
			set
			{
				_deviation = value;
			}
		}

		/// <summary>
		/// The empty constructor leaves every double at 0 and the title at null, so a new row reads
		/// Minimum 0 and Maximum 0 until its setters run.
		/// </summary>
		public SampleRow()
		{
		}
	}

	/// <summary>
	/// Same shape as SampleRow, with a label and seven doubles. Start, End and Step are stored
	/// separately, so End below Start or a Step of 0 is accepted and no count of steps is computed.
	/// </summary>
	public class SampleRowExtended : RecordBase, IColumn, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _label;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _start;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _end;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _step;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _offset;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _weight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _bias;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _tolerance;

		/// <summary>
		/// Overrides a RecordBase member with a plain field read and write, and it is null until
		/// assigned.
		/// </summary>
		public override string Label
		{
			get
			{
				return _label;
			}
            set
            {
                _label = value;
			}
		}

		[Key]
		public virtual double Start
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
			}
		}

		[ReadOnly]
		public virtual double End
		{
			get
			{
				return _end;
			}
            set
            {
                _end = value;
			}
		}

		[ReadOnly]
		public virtual double Step
		{
			get
			{
				return _step;
			}
            set
            {
                _step = value;
			}
		}

		/// <summary>
		/// Offset is kept apart from Start, so no shifted start is derived: Start 3 with Offset 2
		/// still reads 3.
		/// </summary>
		[Index]
		public virtual double Offset
		{
			get
			{
				return _offset;
			}
            set
            {
                _offset = value;
			}
		}

		[Range]
		public virtual double Weight
		{
			get
			{
				return _weight;
			}
            set
            {
                _weight = value;
			}
		}

		/// <summary>
		/// Bias and Tolerance both carry Hidden, but as attributes the tags leave the accessors'
		/// behaviour unchanged, and any value is stored.
		/// </summary>
		[Hidden]
		public virtual double Bias
		{
			get
			{
				return _bias;
			}
            set
            {
                _bias = value;
			}
		}

		[Hidden]
		public virtual double Tolerance
		{
			get
			{
				return _tolerance;
			}
			set
			{
				_tolerance = value;
			}
		}

		/// <summary>
		/// The constructor assigns nothing, so all seven doubles begin at 0 and the label at null.
		/// </summary>
		public SampleRowExtended()
		{
		}
	}

	/// <summary>
	/// Stores a code and five doubles, each held on its own. No total is derived, so Amount 100
	/// with Discount 10 and Tax 5 still reads Amount 100.
	/// </summary>
	public class StatsRow : RecordBase, IColumn, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _code;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _amount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _discount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _tax;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _fee;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _rate;

		/// <summary>
		/// Overrides a RecordBase member. It returns null until set, and setting null is allowed.
		/// </summary>
		public override string Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		[Key]
		public virtual double Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				_amount = value;
			}
		}

		[ReadOnly]
		public virtual double Discount
		{
			get
			{
				return _discount;
			}
			set
			{
				_discount = value;
			}
		}

		[ReadOnly]
		public virtual double Tax
		{
			get
			{
				return _tax;
			}
			set
			{
				_tax = value;
			}
		}

		[Index]
		public virtual double Fee
		{
			get
			{
				return _fee;
			}
			set
			{
				_fee = value;
			}
		}

		/// <summary>
		/// Rate is not applied to Amount anywhere in this class, so changing one never updates the
		/// other.
		/// </summary>
		[Range]
		public virtual double Rate
		{
			get
			{
				return _rate;
			}
			set
			{
				_rate = value;
			}
		}

		public StatsRow()
		{
		}
	}

	/// <summary>
	/// Unlike the three classes above, this one implements IFrame in place of IColumn. It holds
	/// four Vector3 values beside a name and two doubles.
	/// </summary>
	public class RangeRow : RecordBase, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _quantity;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _cost;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _owner;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _parent;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _manager;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _supervisor;

		public override string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[Key]
		public virtual double Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
				_quantity = value;
			}
		}

		[ReadOnly]
		public virtual double Cost
		{
			get
			{
				return _cost;
			}
			set
			{
				_cost = value;
			}
		}

		/// <summary>
		/// Owner, Parent, Manager and Supervisor each have a separate Vector3 field, so setting one
		/// never changes another.
		/// </summary>
		[Range]
		public virtual Vector3 Owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = value;
			}
		}

		[ReadOnly]
		public virtual Vector3 Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		[Index]
		public virtual Vector3 Manager
		{
			get
			{
				return _manager;
			}
			set
			{
				_manager = value;
			}
		}

		[Format]
		public virtual Vector3 Supervisor
		{
			get
			{
				return _supervisor;
			}
			set
			{
				_supervisor = value;
			}
		}

		/// <summary>
		/// The empty constructor leaves both doubles at 0, the name at null, and each Vector3 field
		/// at its type's default value.
		/// </summary>
		public RangeRow()
		{
		}
	}

	/// <summary>
	/// The largest record here implements both ISlab and IFrame. It holds an identifier, four
	/// Vector3 values and eighteen doubles, all independent of one another.
	/// </summary>
	public class DetailRow : RecordBase, ISlab, IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _identifier;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _width;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _height;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _depth;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _primary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _secondary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _tertiary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 _quaternary;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _latitude;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _longitude;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _altitude;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _heading;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _pitch;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _roll;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _yaw;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _speed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _accel;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _brake;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _torque;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _power;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _efficiency;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _load;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _capacity;

		public override string Identifier
		{
			get
			{
				return _identifier;
			}
			set
			{
				_identifier = value;
			}
		}

		/// <summary>
		/// Width and Height both carry Key, which makes this the only class in the file with two
		/// Key-tagged properties. No area or volume is derived from them and Depth.
		/// </summary>
		[Key]
		public virtual double Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		[Key]
		public virtual double Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}

		[ReadOnly]
		public virtual double Depth
		{
			get
			{
				return _depth;
			}
			set
			{
				_depth = value;
			}
		}

		/// <summary>
		/// Primary through Quaternary are four unrelated Vector3 fields. Assigning Primary never
		/// updates Secondary, Tertiary or Quaternary.
		/// </summary>
		[Range]
		public virtual Vector3 Primary
		{
			get
			{
				return _primary;
			}
			set
			{
				_primary = value;
			}
		}

		[Format]
		public virtual Vector3 Secondary
		{
			get
			{
				return _secondary;
			}
			set
			{
				_secondary = value;
			}
		}

		[ReadOnly]
		public virtual Vector3 Tertiary
		{
			get
			{
				return _tertiary;
			}
			set
			{
				_tertiary = value;
			}
		}

		[Index]
		public virtual Vector3 Quaternary
		{
			get
			{
				return _quaternary;
			}
			set
			{
				_quaternary = value;
			}
		}

		/// <summary>
		/// Latitude, Longitude, Altitude and Heading are raw doubles with no range check or
		/// wrapping, so a heading of 370 stays 370 rather than becoming 10.
		/// </summary>
		[Range]
		public virtual double Latitude
		{
			get
			{
				return _latitude;
			}
			set
			{
				_latitude = value;
			}
		}

		[Range]
		public virtual double Longitude
		{
			get
			{
				return _longitude;
			}
			set
			{
				_longitude = value;
			}
		}

		[Range]
		public virtual double Altitude
		{
			get
			{
				return _altitude;
			}
			set
			{
				_altitude = value;
			}
		}

		[Range]
		public virtual double Heading
		{
			get
			{
				return _heading;
			}
			set
			{
				_heading = value;
			}
		}

		/// <summary>
		/// Pitch, Roll, Yaw and Speed share the Format tag but are stored independently. No
		/// orientation is built from the three angles.
		/// </summary>
		[Format]
		public virtual double Pitch
		{
			get
			{
				return _pitch;
			}
			set
			{
				_pitch = value;
			}
		}

		[Format]
		public virtual double Roll
		{
			get
			{
				return _roll;
			}
			set
			{
				_roll = value;
			}
		}

		[Format]
		public virtual double Yaw
		{
			get
			{
				return _yaw;
			}
			set
			{
				_yaw = value;
			}
		}

		[Format]
		public virtual double Speed
		{
			get
			{
				return _speed;
			}
			set
			{
				_speed = value;
			}
		}

		/// <summary>
		/// Accel through Capacity are seven properties tagged Hidden. Efficiency is not computed
		/// from Power or Load, so it keeps whatever value was last assigned.
		/// </summary>
		[Hidden]
		public virtual double Accel
		{
			get
			{
				return _accel;
			}
			set
			{
				_accel = value;
			}
		}

		[Hidden]
		public virtual double Brake
		{
			get
			{
				return _brake;
			}
			set
			{
				_brake = value;
			}
		}

		[Hidden]
		public virtual double Torque
		{
			get
			{
				return _torque;
			}
			set
			{
				_torque = value;
			}
		}

		[Hidden]
		public virtual double Power
		{
			get
			{
				return _power;
			}
			set
			{
				_power = value;
			}
		}

		[Hidden]
		public virtual double Efficiency
		{
			get
			{
				return _efficiency;
			}
			set
			{
				_efficiency = value;
			}
		}

		[Hidden]
		public virtual double Load
		{
			get
			{
				return _load;
			}
			set
			{
				_load = value;
			}
		}

		[Hidden]
		public virtual double Capacity
		{
			get
			{
				return _capacity;
			}
			set
			{
				_capacity = value;
			}
		}

		/// <summary>
		/// The constructor assigns nothing, so every double starts at 0, the identifier at null,
		/// and the Vector3 fields at their default.
		/// </summary>
		public DetailRow()
		{
		}
	}
}
