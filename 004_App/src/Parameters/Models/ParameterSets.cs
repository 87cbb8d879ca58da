/*
 * Defines two flat data models, each holding a text name, a fixed row of double values and four
 * InstrumentRef slots. Every value is reached through a virtual property that reads or writes its
 * private backing field directly. Both classes derive from ModelBase, list the same interfaces and
 * override a string member of the base with a locally stored value. Attributes on the properties
 * mark them in contiguous runs, and that marker is the only per-member metadata the classes carry.
 * No member validates, converts, raises notifications or depends on another member's state, so
 * fields can be set in any order.
 */
#region Namespaces
using System.Diagnostics;
using App.Items;
using Portfolio;
using x1fdc9f931fe6afce;
using ShapeModels;
using ModelBases;
#endregion

namespace Parameters.Models
{
    /// <summary>
    /// Holds a title, thirty doubles and four InstrumentRef values as independent slots. Doubles
    /// start at 0.0 and the title starts as null until assigned. The virtual accessors let derived
    /// types override any single slot without touching the rest.
    /// </summary>
    public class ParameterSet : ModelBase, IScheduleSource, ISnapshot, IPriceable, IDescribed, IIdentified, IPersistable, ComponentHost, IBindable, ICopyable
    {
        /// <summary>
        /// Every backing field is hidden from the debugger with DebuggerBrowsableState.Never, so
        /// watch windows list only the properties. Otherwise each value would appear twice, once as
        /// field and once as property.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )] private string title;		
		/// <summary>
		/// Level01 to Level03 are declared ahead of the InstrumentRef fields, and Level04 onward
		/// follow them. The field order mirrors the property order below.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level01;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level02;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level03;
		/// <summary>
		/// The four InstrumentRef fields sit between the third and fourth doubles. They are exposed
		/// by Primary, Secondary, Tertiary and Quaternary.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef primary;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef secondary;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef tertiary;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef quaternary;
		/// <summary>
		/// The remaining doubles, Level04 to Level30, are plain storage with no range or NaN
		/// checks; any double value, including negatives, is accepted as written.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level04;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level05;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level06;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level07;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level08;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level09;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level10;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level11;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level12;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level13;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level14;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level15;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level16;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level17;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level18;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level19;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level20;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level21;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level22;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level23;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level24;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level25;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level26;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level27;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level28;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level29;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double level30;
		/// <summary>
		/// Overrides the base class's Title with this instance's own field. Reads and writes bypass
		/// any storage the base may have, and a null assignment is stored as is.
		/// </summary>
		public override string Title { get => title; set => title = value; }
        /// <summary>
        /// Level01 and Level02 are the only properties here marked ItemFifteen.
        /// </summary>
        [ ItemFifteen ]
public virtual double Level01 { get => level01; set => level01 = value; }
        [ ItemFifteen ]
public virtual double Level02 { get => level02; set => level02 = value; }
        /// <summary>
        /// ExtendedName marks two members of different types: this double and the Tertiary
        /// reference.
        /// </summary>
        [ ExtendedName ]
public virtual double Level03 { get => level03; set => level03 = value; }
        /// <summary>
        /// Group is applied to this reference and to the doubles Level04 through Level11, so one
        /// attribute spans both value types.
        /// </summary>
        [ Group ]
public virtual InstrumentRef Primary { get => primary; set => primary = value; }
        /// <summary>
        /// Secondary shares the ExtendedStep marker with Level12 through Level17.
        /// </summary>
        [ ExtendedStep ]
public virtual InstrumentRef Secondary { get => secondary; set => secondary = value; }
        [ ExtendedName ]
public virtual InstrumentRef Tertiary { get => tertiary; set => tertiary = value; }
        /// <summary>
        /// Quaternary is the only member in this class marked Sentinel.
        /// </summary>
        [ Sentinel ]
public virtual InstrumentRef Quaternary { get => quaternary; set => quaternary = value; }
        /// <summary>
        /// Start of the Group run of doubles, Level04 through Level11. Each setter stores the value
        /// directly without comparing it to the old one.
        /// </summary>
        [ Group ]
public virtual double Level04 { get => level04; set => level04 = value; }
        [ Group ]
public virtual double Level05 { get => level05; set => level05 = value; }
        [ Group ]
public virtual double Level06 { get => level06; set => level06 = value; }
        [ Group ]
public virtual double Level07 { get => level07; set => level07 = value; }
        [ Group ]
public virtual double Level08 { get => level08; set => level08 = value; }
        [ Group ]
public virtual double Level09 { get => level09; set => level09 = value; }
        [ Group ]
public virtual double Level10 { get => level10; set => level10 = value; }
        [ Group ]
public virtual double Level11 { get => level11; set => level11 = value; }
        /// <summary>
        /// Level12 through Level17 form the ExtendedStep run of doubles.
        /// </summary>
        [ ExtendedStep ]
public virtual double Level12 { get => level12; set => level12 = value; }
        [ ExtendedStep ]
public virtual double Level13 { get => level13; set => level13 = value; }
        [ ExtendedStep ]
public virtual double Level14 { get => level14; set => level14 = value; }
        [ ExtendedStep ]
public virtual double Level15 { get => level15; set => level15 = value; }
        [ ExtendedStep ]
public virtual double Level16 { get => level16; set => level16 = value; }
        [ ExtendedStep ]
public virtual double Level17 { get => level17; set => level17 = value; }
        /// <summary>
        /// The attributed members from Level18 to the end of the class carry ExtendedSpan.
        /// </summary>
        [ ExtendedSpan ]
public virtual double Level18 { get => level18; set => level18 = value; }
        [ ExtendedSpan ]
public virtual double Level19 { get => level19; set => level19 = value; }
        [ ExtendedSpan ]
public virtual double Level20 { get => level20; set => level20 = value; }
public virtual double Level21 { get => level21; set => level21 = value; }
        [ ExtendedSpan ]
public virtual double Level22 { get => level22; set => level22 = value; }
        [ ExtendedSpan ]
public virtual double Level23 { get => level23; set => level23 = value; }
        [ ExtendedSpan ]
public virtual double Level24 { get => level24; set => level24 = value; }
        [ ExtendedSpan ]
public virtual double Level25 { get => level25; set => level25 = value; }
        [ ExtendedSpan ]
public virtual double Level26 { get => level26; set => level26 = value; }
        [ ExtendedSpan ]
public virtual double Level27 { get => level27; set => level27 = value; }
        [ ExtendedSpan ]
public virtual double Level28 { get => level28; set => level28 = value; }
        [ ExtendedSpan ]
public virtual double Level29 { get => level29; set => level29 = value; }
        [ ExtendedSpan ]
public virtual double Level30 { get => level30; set => level30 = value; }
    }

    /// <summary>
    /// Same shape as ParameterSet, but with twenty-eight doubles instead of thirty and with the
    /// names Label, OffsetNN and MarkerNN. The two classes share no base type beyond ModelBase and
    /// the listed interfaces, so neither converts into the other. Copying between them means
    /// assigning each property by hand.
    /// </summary>
    public class ExtendedParameterSet : ModelBase, IScheduleSource, ISnapshot, IPriceable, IDescribed, IIdentified, IPersistable, ComponentHost, IBindable, ICopyable
    {
        /// <summary>
        /// The backing fields follow the same DebuggerBrowsable rule as ParameterSet, so the
        /// debugger shows only properties.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )] private string label;		
		/// <summary>
		/// Offset01 to Offset03 come before the marker fields and Offset04 to Offset28 after them,
		/// mirroring ParameterSet's layout.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset01;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset02;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset03;
		/// <summary>
		/// Four InstrumentRef slots, Marker01 to Marker04, play the positional role that Primary to
		/// Quaternary play in ParameterSet.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef marker01;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef marker02;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef marker03;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private InstrumentRef marker04;
		/// <summary>
		/// Offset04 to Offset28 are twenty-five doubles, where ParameterSet has twenty-seven after
		/// its references. The difference falls in the Group run, which is two members shorter
		/// here.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset04;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset05;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset06;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset07;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset08;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset09;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset10;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset11;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset12;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset13;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset14;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset15;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset16;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset17;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset18;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset19;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset20;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset21;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset22;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset23;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset24;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset25;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset26;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset27;
		[DebuggerBrowsable( DebuggerBrowsableState.Never )] private double offset28;
		/// <summary>
		/// Overrides the base class's Label with a local field. The override keeps the value on
		/// this instance, and null is stored without checks.
		/// </summary>
		public override string Label { get => label; set => label = value; }
        /// <summary>
        /// Offset01 and Offset02 carry ItemFifteen, matching Level01 and Level02 one to one.
        /// </summary>
        [ ItemFifteen ]
public virtual double Offset01 { get => offset01; set => offset01 = value; }
        [ ItemFifteen ]
public virtual double Offset02 { get => offset02; set => offset02 = value; }
        /// <summary>
        /// As in ParameterSet, ExtendedName marks the third double and the third reference.
        /// </summary>
        [ ExtendedName ]
public virtual double Offset03 { get => offset03; set => offset03 = value; }
        /// <summary>
        /// Group covers Marker01 and the doubles Offset04 through Offset09: six doubles here
        /// against eight in ParameterSet.
        /// </summary>
        [ Group ]
public virtual InstrumentRef Marker01 { get => marker01; set => marker01 = value; }
        [ ExtendedStep ]
public virtual InstrumentRef Marker02 { get => marker02; set => marker02 = value; }
        [ ExtendedName ]
public virtual InstrumentRef Marker03 { get => marker03; set => marker03 = value; }
        /// <summary>
        /// Marker04 is the only member in this class marked Sentinel.
        /// </summary>
        [ Sentinel ]
public virtual InstrumentRef Marker04 { get => marker04; set => marker04 = value; }
        [ Group ]
public virtual double Offset04 { get => offset04; set => offset04 = value; }
        [ Group ]
public virtual double Offset05 { get => offset05; set => offset05 = value; }
        [ Group ]
public virtual double Offset06 { get => offset06; set => offset06 = value; }
        [ Group ]
public virtual double Offset07 { get => offset07; set => offset07 = value; }
        [ Group ]
public virtual double Offset08 { get => offset08; set => offset08 = value; }
        [ Group ]
public virtual double Offset09 { get => offset09; set => offset09 = value; }
        /// <summary>
        /// ExtendedStep covers Offset10 through Offset15, a run of six like Level12 through
        /// Level17. Because the Group run is shorter, the numbering is shifted by two against
        /// ParameterSet.
        /// </summary>
        [ ExtendedStep ]
public virtual double Offset10 { get => offset10; set => offset10 = value; }
        [ ExtendedStep ]
public virtual double Offset11 { get => offset11; set => offset11 = value; }
        [ ExtendedStep ]
public virtual double Offset12 { get => offset12; set => offset12 = value; }
        [ ExtendedStep ]
public virtual double Offset13 { get => offset13; set => offset13 = value; }
        [ ExtendedStep ]
public virtual double Offset14 { get => offset14; set => offset14 = value; }
        [ ExtendedStep ]
public virtual double Offset15 { get => offset15; set => offset15 = value; }
        /// <summary>
        /// The attributed members from Offset16 to the end of the class carry ExtendedSpan. This
        /// run starts two numbers lower than ParameterSet's Level18 for the same reason.
        /// </summary>
        [ ExtendedSpan ]
public virtual double Offset16 { get => offset16; set => offset16 = value; }
        [ ExtendedSpan ]
public virtual double Offset17 { get => offset17; set => offset17 = value; }
        [ ExtendedSpan ]
public virtual double Offset18 { get => offset18; set => offset18 = value; }
public virtual double Offset19 { get => offset19; set => offset19 = value; }
        [ ExtendedSpan ]
public virtual double Offset20 { get => offset20; set => offset20 = value; }
        [ ExtendedSpan ]
public virtual double Offset21 { get => offset21; set => offset21 = value; }
        [ ExtendedSpan ]
public virtual double Offset22 { get => offset22; set => offset22 = value; }
        [ ExtendedSpan ]
public virtual double Offset23 { get => offset23; set => offset23 = value; }
        [ ExtendedSpan ]
public virtual double Offset24 { get => offset24; set => offset24 = value; }
        [ ExtendedSpan ]
public virtual double Offset25 { get => offset25; set => offset25 = value; }
        [ ExtendedSpan ]
public virtual double Offset26 { get => offset26; set => offset26 = value; }
        [ ExtendedSpan ]
public virtual double Offset27 { get => offset27; set => offset27 = value; }
        /// <summary>
        /// Offset28 is the last slot. The class ends here, with no constructor, so every value
        /// keeps its default until a caller assigns it.
        /// </summary>
        [ ExtendedSpan ]
public virtual double Offset28 { get => offset28; set => offset28 = value; }
    }
}
