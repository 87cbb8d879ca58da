/*
 * Immutable value holders that differ only in how many double values they carry, whether they
 * carry one or two boolean flags, and which ProfileKind they report; every variant also holds a
 * list of Geometry.Shapes.Detail items. Each class takes all of its data in one constructor,
 * stores it in readonly fields and exposes it through get-only virtual properties, so nothing
 * changes after construction. The constructors do no range or NaN checks: a double is stored
 * exactly as passed. Each constructor copies the incoming Detail sequence into a new list, so the
 * object holds its own snapshot. ProfileFiveValues, ProfileSixValues and ProfileNineValues all
 * report ProfileKind.Standard, so a Kind check alone cannot tell those three apart.
 */
#nullable enable

namespace App.Profiles {
  
  /// <summary>
  /// Holds six doubles, two flags and a Detail list, and reports ProfileKind.WithFlags;
  /// ProfileSevenValues has the same shape minus FlagTwo, and ProfileSixValues has the same shape
  /// minus both flags.
  /// </summary>
  public class ProfileWithFlags : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    /// <summary>
    /// Backing field for Primary; like every field here it is hidden from the debugger, so a watch
    /// window shows the public property rather than showing each value twice.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double senary;
    
    /// <summary>
    /// Backing fields for the two flags; they default to nothing, because the constructor requires
    /// both and stores them as given.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly bool flagOne;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly bool flagTwo;
    
    /// <summary>
    /// Holds the snapshot built in the constructor, not the caller's sequence, so later changes to
    /// the caller's source never reach this object.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Fixed per class rather than passed in; C# runs field initializers before the base() call, so
    /// this value is already set while the base constructor is running.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.WithFlags;
    
    
    /// <summary>
    /// Always returns ProfileKind.WithFlags unless a subclass overrides this virtual getter.
    /// </summary>
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    
    /// <summary>
    /// Returns the first constructor argument unchanged; the double properties below follow the
    /// same pattern for the later arguments, in the same order.
    /// </summary>
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Senary  {
      
      get {
        return this.senary;
      }
    }
    
    /// <summary>
    /// Returns the flagOne argument as given; there is no setter, so the value is fixed for the
    /// object's lifetime.
    /// </summary>
    public virtual bool FlagOne  {
      
      get {
        return this.flagOne;
      }
    }
    
    public virtual bool FlagTwo  {
      
      get {
        return this.flagTwo;
      }
    }
    
    /// <summary>
    /// Returns the same ReadOnlyCollection instance on every call; callers can read and enumerate
    /// it but cannot add, remove or replace items through it.
    /// </summary>
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    
    /// <summary>
    /// Takes the arguments in the same order as the properties: six doubles, then flagOne, then
    /// flagTwo, then points. Because every double has the same type, passing two values in the
    /// wrong order still compiles, so it is worth checking the argument order at each call site.
    /// </summary>
    public ProfileWithFlags(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, bool flagOne, bool flagTwo, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.quinary = quinary;
      this.senary = senary;
      this.flagOne = flagOne;
      this.flagTwo = flagTwo;
      // ToList enumerates points once, right away, so a lazy query runs here and not when Points
      // is read. For example, passing a two-item array gives Points.Count 2, and changing the
      // array afterwards leaves Points as it was; a null points makes ToList throw
      // ArgumentNullException, and an empty sequence gives an empty collection.
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds five doubles and a Detail list with no flags; its Kind is ProfileKind.Standard, which is
  /// shared with ProfileSixValues and ProfileNineValues.
  /// </summary>
  public class ProfileFiveValues : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Standard is the kind shared by the five-, six- and nine-value classes; code that needs to
    /// know how many values an instance carries must check the runtime type, because this value
    /// does not say.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.Standard;
    
    /// <summary>
    /// Returns ProfileKind.Standard; this getter is virtual, so a subclass can report a different
    /// kind.
    /// </summary>
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// Takes the five doubles in property order, then points; the base constructor runs first, then
    /// the fields are assigned.
    /// </summary>
    public ProfileFiveValues(double primary, double secondary, double tertiary, double quaternary, double quinary, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.quinary = quinary;
      // Takes a snapshot in the same way as every other constructor here: one enumeration into a
      // new list wrapped as read-only.
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds six doubles, one flag and a Detail list, and reports its own kind,
  /// ProfileKind.SevenValues; compared with ProfileWithFlags, it has no FlagTwo.
  /// </summary>
  public class ProfileSevenValues : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double senary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly bool flagOne;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// SevenValues belongs only to this class among the ones shown here, so unlike Standard, this
    /// kind does identify the shape.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.SevenValues;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Senary  {
      
      get {
        return this.senary;
      }
    }
    
    /// <summary>
    /// Returns the flagOne argument as given; this class has no second flag property.
    /// </summary>
    public virtual bool FlagOne  {
      
      get {
        return this.flagOne;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// Takes six doubles, then flagOne, then points; every value is stored as passed, with no
    /// checks.
    /// </summary>
    public ProfileSevenValues(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, bool flagOne, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.quinary = quinary;
      this.senary = senary;
      this.flagOne = flagOne;
      // Enumerates points once into a private list, so the stored collection is not affected by
      // later changes to the source.
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds one double and a Detail list, and reports ProfileKind.SingleValue.
  /// </summary>
  public class ProfileSingleValue : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Like every kind field in this document, this one is set by an initializer and is never
    /// reassigned.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.SingleValue;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    /// <summary>
    /// Returns the only double this class carries, exactly as it was passed in.
    /// </summary>
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// Takes the single value first and the points second; a null points throws
    /// ArgumentNullException from ToList before the object is fully built.
    /// </summary>
    public ProfileSingleValue(double primary, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds six doubles and a Detail list with no flags; its fields match ProfileWithFlags without
  /// flagOne and flagTwo, but its kind is Standard.
  /// </summary>
  public class ProfileSixValues : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double senary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Has the same kind as the five- and nine-value classes, even though this class has a Senary
    /// property that ProfileFiveValues does not.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.Standard;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    /// <summary>
    /// Returns the sixth double; this property exists here, in ProfileWithFlags and
    /// ProfileSevenValues, and in the eight- and nine-value classes.
    /// </summary>
    [Geometry.Metadata.ValueSet05]
    public virtual double Senary  {
      
      get {
        return this.senary;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// Takes six doubles, then points, in property order, and stores each one without change.
    /// </summary>
    public ProfileSixValues(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.quinary = quinary;
      this.senary = senary;
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds seven doubles (Primary through Septenary) and a Detail list, and reports
  /// ProfileKind.EightValues.
  /// </summary>
  public class ProfileEightValues : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double senary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double septenary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Only this class among those shown sets EightValues as its kind.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.EightValues;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Senary  {
      
      get {
        return this.senary;
      }
    }
    
    /// <summary>
    /// Returns the seventh double, the last one this class takes.
    /// </summary>
    [Geometry.Metadata.ValueSet05]
    public virtual double Septenary  {
      
      get {
        return this.septenary;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    
    /// <summary>
    /// The assignments write to separate readonly fields, so their order does not matter; each
    /// argument ends up in the field with the same name.
    /// </summary>
    public ProfileEightValues(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, double septenary, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.senary = senary;
      this.quinary = quinary;
      this.septenary = septenary;
      // Builds the private snapshot of points in the same way as the other constructors, so the
      // same rules hold for null, empty and lazy input.
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds only a Detail list and reports ProfileKind.ListOnly; it has no double or flag
  /// properties.
  /// </summary>
  public class ProfileListOnly : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// ListOnly identifies this shape only among the classes shown here.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.ListOnly;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    /// <summary>
    /// Returns the read-only snapshot, which is the whole payload of this class; it is empty when
    /// the constructor was given an empty sequence.
    /// </summary>
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// The only argument is the Detail sequence; it is enumerated once, right away, and a null
    /// value throws ArgumentNullException.
    /// </summary>
    public ProfileListOnly(System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
  
  /// <summary>
  /// Holds nine doubles (Primary through Nonary) and a Detail list, and reports
  /// ProfileKind.Standard.
  /// </summary>
  public class ProfileNineValues : ModelBases.DataEntityBase, Exposure, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed {
    
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double primary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double secondary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double tertiary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quaternary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double quinary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double senary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double septenary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double octonary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly double nonary;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> points;
    
    
    /// <summary>
    /// Shared with the five- and six-value classes, so Kind alone does not show that Octonary and
    /// Nonary are available.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ProfileKind kind = ProfileKind.Standard;
    
    public virtual ProfileKind Kind  {
      
      get {
        return this.kind;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Primary  {
      
      get {
        return this.primary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Secondary  {
      
      get {
        return this.secondary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Tertiary  {
      
      get {
        return this.tertiary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quaternary  {
      
      get {
        return this.quaternary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Quinary  {
      
      get {
        return this.quinary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Senary  {
      
      get {
        return this.senary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Septenary  {
      
      get {
        return this.septenary;
      }
    }
    
    [Geometry.Metadata.ValueSet05]
    public virtual double Octonary  {
      
      get {
        return this.octonary;
      }
    }
    
    /// <summary>
    /// Returns the ninth double, the last one this class takes.
    /// </summary>
    [Geometry.Metadata.ValueSet05]
    public virtual double Nonary  {
      
      get {
        return this.nonary;
      }
    }
    
    public virtual System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail> Points  {
      
      get {
        return this.points;
      }
    }
    
    /// <summary>
    /// Takes nine doubles in property order, then points; with this many parameters of the same
    /// type, the position of each argument alone decides which property it fills.
    /// </summary>
    public ProfileNineValues(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, double septenary, double octonary, double nonary, System.Collections.Generic.IEnumerable<Geometry.Shapes.Detail> points) : 
            base() {
      this.primary = primary;
      this.secondary = secondary;
      this.tertiary = tertiary;
      this.quaternary = quaternary;
      this.quinary = quinary;
      this.senary = senary;
      this.septenary = septenary;
      this.octonary = octonary;
      this.nonary = nonary;
      // Copies points into a new list before wrapping it, so this instance does not share storage
      // with the caller's collection.
      this.points = new System.Collections.ObjectModel.ReadOnlyCollection<Geometry.Shapes.Detail>(System.Linq.Enumerable.ToList<Geometry.Shapes.Detail>(points));
    }
  }
}
