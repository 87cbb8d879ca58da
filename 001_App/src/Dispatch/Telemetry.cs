/*
 * Defines six data-holding entity classes: Sample, Telemetry, Frame2, Marker, Route and Profile.
 * Each is a set of virtual get/set properties over private fields, with no logic of its own. Every
 * field is marked DebuggerBrowsable Never, so debugger views show only the public properties, and
 * no setter checks or changes the value it stores. Numbers start at 0 and flags at false. Most
 * reference members start as fresh per-instance objects (a new Wrapper, List, Range2 or Vector3)
 * or as text from StringTable.Text010(). Route collects ISample items in its Stops list, and
 * Profile embeds the Range2 and Vector3 records declared in Records2.
 */
using System.Collections.Generic;
using System.Diagnostics;

using App.Codes;
using App.Contracts3;
using App.Settings2;
using Core.Models;
using Geometry.Spline;
using Measurements;
using Records2;
using Records4;
using Resources;

namespace Dispatch
{
    /// <summary>
    /// Sample pairs a Wrapper origin with three numeric values (weight, duration and scale) and an
    /// optional CurveSegment, each stored exactly as set.
    /// </summary>
    public class Sample : EntityBase, IComponent, IDescribable, IRecord
    {
        /// <summary>
        /// Created per instance, so two Samples share one Wrapper only if a caller assigns the same
        /// object to both through Origin14.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_origin = new Wrapper();
        public virtual Wrapper Origin14 { get => wrapper_origin; set => wrapper_origin = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_weight = 0;
        [TitleEntry]
        public virtual double Weight { get => double_weight; set => double_weight = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_duration = 0;
        [TripleSignedAttribute]
        public virtual double Duration { get => double_duration; set => double_duration = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_scale = 0;
        [SettingProfile24]
        public virtual double Scale { get => double_scale; set => double_scale = value; }

        /// <summary>
        /// Source starts null, unlike the Wrapper members in this file, so code that reads Source
        /// must expect no segment until one is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSegment curveSegment_source = null;
        public virtual CurveSegment Source { get => curveSegment_source; set => curveSegment_source = value; }
    }

    /// <summary>
    /// Telemetry holds thirteen double readings, each exposed by a property whose backing field is
    /// declared further down. To find where a reading is stored, follow its accessor rather than
    /// matching the property name to a field name.
    /// </summary>
    public class Telemetry : EntityBase, IDoubleBlockExtended, IEntity, IRecord, IDescribed
    {
        /// <summary>
        /// Each property reads and writes exactly one private field, and no two properties share a
        /// field, so setting one reading never changes another.
        /// </summary>
        public virtual double Speed { get => double_wall_thickness_m; set => double_wall_thickness_m = value; }

        public virtual double Heading { get => double_window_thickness_m; set => double_window_thickness_m = value; }

        public virtual double Pitch { get => double_rate_ratio_fit_leaf_power; set => double_rate_ratio_fit_leaf_power = value; }

        public virtual double Roll { get => double_area_ratio_fit_leaf_power; set => double_area_ratio_fit_leaf_power = value; }

        public virtual double Altitude { get => double_wall_layer_length_m; set => double_wall_layer_length_m = value; }

        public virtual double Latitude { get => double_area_m2; set => double_area_m2 = value; }

        public virtual double Longitude { get => double_length_toilet_m; set => double_length_toilet_m = value; }

        public virtual double Bearing { get => double_cleficient_of_area_length; set => double_cleficient_of_area_length = value; }

        public virtual double Distance { get => double_bearing_intevel_m; set => double_bearing_intevel_m = value; }

        public virtual double Elevation { get => double_radian_aim_angle; set => double_radian_aim_angle = value; }

        public virtual double Pressure { get => double_cleficient_of_angle; set => double_cleficient_of_angle = value; }

        public virtual double Voltage { get => double_radian_toilet_rotation; set => double_radian_toilet_rotation = value; }

        public virtual double Current { get => double_amount_entrance; set => double_amount_entrance = value; }

        /// <summary>
        /// The explicit = 0 initializers equal the default for double, so a new Telemetry reports 0
        /// for every reading until a caller sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_wall_thickness_m = 0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_window_thickness_m = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_rate_ratio_fit_leaf_power = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_ratio_fit_leaf_power = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_wall_layer_length_m = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_m2 = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_length_toilet_m = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_cleficient_of_area_length = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_bearing_intevel_m = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_radian_aim_angle = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_cleficient_of_angle = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_radian_toilet_rotation = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_amount_entrance = 0;

    }

    /// <summary>
    /// Frame2 holds an anchor Wrapper, an angle, an alignment choice, two flags and an opacity
    /// value, all stored without range or consistency checks.
    /// </summary>
    public class Frame2 : EntityBase, IComponent, IDescribable, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_center = new Wrapper();
        public virtual Wrapper Anchor { get => wrapper_center; set => wrapper_center = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area = 0;
        [TitleEntry]
        public virtual double Angle { get => double_area; set => double_area = value; }

        /// <summary>
        /// New frames start with AlignmentKind.HalfIncludeSuport. As C# enums allow, the setter
        /// accepts any AlignmentKind value, including one outside the declared members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AlignmentKind enFlow = AlignmentKind.HalfIncludeSuport;
        public virtual AlignmentKind Alignment { get => enFlow; set => enFlow = value; }

        /// <summary>
        /// Both flags start false, so a new frame reports IsVisible and IsLocked as false until a
        /// caller sets them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool bln_out_side = false;
        public virtual bool IsVisible { get => bln_out_side; set => bln_out_side = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool bln_bath_space = false;
        public virtual bool IsLocked { get => bln_bath_space; set => bln_bath_space = value; }

        /// <summary>
        /// Opacity starts at 0, and the setter stores any double as given, including negatives or
        /// NaN.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_width = 0;
        public virtual double Opacity { get => double_width; set => double_width = value; }
    }

    /// <summary>
    /// Marker stores a Wrapper center, a radius and a ShapeKind. Radius carries the TitleEntry
    /// attribute, as Weight, Angle, Length, Score and Temperature do in their own classes.
    /// </summary>
    public class Marker : EntityBase, IComponent, IDescribable, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_center = new Wrapper();
        public virtual Wrapper Center { get => wrapper_center; set => wrapper_center = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area = 0;
        [TitleEntry]
        public virtual double Radius { get => double_area; set => double_area = value; }

        /// <summary>
        /// Every new marker starts with ShapeKind.Default until Shape is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeKind enMovToward = ShapeKind.Default;
        public virtual ShapeKind Shape { get => enMovToward; set => enMovToward = value; }
    }

    /// <summary>
    /// Route keeps a Wrapper start, numeric length, cost, delay and limit values, a description
    /// string and an ordered list of ISample stops.
    /// </summary>
    public class Route : EntityBase, IComponent, IDescribable, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_center = new Wrapper();
        public virtual Wrapper Start { get => wrapper_center; set => wrapper_center = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_m2 = 0;
        [TitleEntry]
        public virtual double Length { get => double_area_m2; set => double_area_m2 = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_rate = 0;
        public virtual double Cost { get => double_rate; set => double_rate = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_m2_interested = 0;
        public virtual double Delay { get => double_area_m2_interested; set => double_area_m2_interested = value; }

        /// <summary>
        /// Filled by calling StringTable.Text010() once as each Route is constructed, so all new
        /// routes start with whatever text that call returns.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string str_name = StringTable.Text010();
        public virtual string Description10 { get => str_name; set => str_name = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_m2_distance_from_border = 0;
        public virtual double Limit { get => double_area_m2_distance_from_border; set => double_area_m2_distance_from_border = value; }

        /// <summary>
        /// Stops starts as an empty list owned by this route. The getter returns that same list, so
        /// callers add or remove stops in place and keep their insertion order. The setter can swap
        /// in another list or null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISample> list_stops = new List<ISample>();
        public virtual List<ISample> Stops { get => list_stops; set => list_stops = value; }


    }

    /// <summary>
    /// Profile groups a Wrapper home, a score, a LevelTier level, a Range2 bounds record and a
    /// Vector3 offset, the last two taken from Records2.
    /// </summary>
    public class Profile : EntityBase, IComponent, IDescribable, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Wrapper wrapper_center = new Wrapper();
        public virtual Wrapper Home { get => wrapper_center; set => wrapper_center = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_area_m2 = 0;
        [TitleEntry]
        public virtual double Score { get => double_area_m2; set => double_area_m2 = value; }

        /// <summary>
        /// Level starts at LevelTier.Default on each new profile.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LevelTier enRoom_usage = LevelTier.Default;
        public virtual LevelTier Level { get => enRoom_usage; set => enRoom_usage = value; }

        /// <summary>
        /// Each Profile builds its own Range2 here and its own Vector3 below. Editing
        /// Bounds.Minimum or Offset.X on one profile therefore leaves other profiles untouched,
        /// unless they were assigned the same object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Range2 range_silent = new Range2();
        public virtual Range2 Bounds { get => range_silent; set => range_silent = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 vector_heal = new Vector3();
        public virtual Vector3 Offset { get => vector_heal; set => vector_heal = value; }

        
    }
}
