/*
 * Declares only contracts and enumerations, spread over several namespaces, with no executable
 * code. ChangeItem joins IChangeSource and App.Core.IValued and adds a settable FieldDescriptor.
 * ITaggedItem and INamedItem layer tags, display names and aliases over the same IValued contract.
 * Every enum here has implicit values that start at 0 and rise by one in declaration order.
 * Inserting or reordering members therefore changes the stored numbers of every later member, and
 * the first member is what default(T) and an unassigned field hold.
 */
using System;
using System.Collections.Generic;

namespace App.Models2
{
	/// <summary>
	/// Implementers must supply the members of both base interfaces as well as Metadata; a type
	/// that meets only one of them cannot be used where a ChangeItem is expected.
	/// </summary>
	public interface ChangeItem : IChangeSource, App.Core.IValued
    {
		/// <summary>
		/// Both accessors are required, so any holder of a ChangeItem may replace the descriptor
		/// after creation.
		/// </summary>
		FieldDescriptor Metadata{get;set;}
    }
}


namespace App.Records
{
    /// <summary>
    /// Twenty-five members, KeyA = 0 through KeyY = 24.
    /// </summary>
    public enum SeriesKey
    {
        KeyA,
        KeyB,
        KeyC,
        KeyD,
        KeyE,
        KeyF,
        KeyG,
        KeyH,
        KeyI,
        KeyJ,
        KeyK,
        KeyL,
        KeyM,
        KeyN,
        KeyO,
        KeyP,
        KeyQ,
        KeyR,
        KeyS,
        KeyT,
        KeyU,
        KeyV,
        KeyW,
        KeyX,
        KeyY,
    }
   
    /// <summary>
    /// Left here is a different type from PaletteEnums.Alignment.Left and ViewModes.EdgeKind.Left,
    /// and converting between them needs an explicit cast that maps by number, not by name. For
    /// example, (EdgeKind)DisplayMode.Right yields Top, since Right is 2 here and 2 is Top in
    /// EdgeKind.
    /// </summary>
    public enum DisplayMode
    {
        Left,
        Middle,
        Right,
        X1,
        X2,
    }
}


namespace DataModels
{
   
    /// <summary>
    /// An interface may only inherit interfaces, so Components.ComponentBase is an interface here
    /// despite its name.
    /// </summary>
    public interface ITaggedItem : Components.IIdentifiable, Components.ComponentBase, App.Core.IValued
    { 
        /// <summary>
        /// The setter lets the whole list be replaced, and a List is mutable, so any caller holding
        /// the same list sees additions made through another reference.
        /// </summary>
        List<String> Tags { get; set; }
    }

    public enum Severity
    {
        Info,
        Warning,
        Error,
        Fatal,
    }

    public enum Priority
    {
        Low,
        Normal,
        High,
        Urgent,
        Critical,
        Deferred,
    }

    public enum Visibility
    {
        Hidden,
        Visible,
    }

    /// <summary>
    /// Pending = 0 is the value of an unassigned Status; Cancelled = 5 and Skipped = 6 follow
    /// Failed = 4.
    /// </summary>
    public enum Status
    {
        Pending,
        Running,
        Paused,
        Done,
        Failed,
        Cancelled,
        Skipped,
    }

}

namespace LicManager.Data.Enums
{
    /// <summary>
    /// Seventeen results numbered 0 to 16, with NoInternet = 0 as the default value. Names shared
    /// with LicenseStatus carry different numbers: TrialExpired is 5 here and 3 in LicenseStatus. A
    /// cast between the two enums therefore lands on a different member, so conversion has to go by
    /// name.
    /// </summary>
    public enum LicenseOperationResult
    {
        NoInternet,
        ConnectionFailed,
        LicenseKeyNotFound,
        WrongRevitVersion,
        LicenseExpired,
        TrialExpired,
        SingleLicenseInUse,
        ComputerChanged,
        AllNetworkLicensesInUse,
        WrongCompanyNetwork,
        Activated,
        ReturnedSuccessfully,
        ReturnFailed,
        InvalidLicenseKey,
        ServerError,
        NetworkLicenseCannotBeTransferred,
        TransferredSuccessfully
    }

    /// <summary>
    /// ValidLicense = 0 is what default(LicenseStatus) returns, while Uninitialized is 2, so a
    /// field that is never assigned reads as ValidLicense.
    /// </summary>
    public enum LicenseStatus
    {
        ValidLicense,
        ValidTrial,
        Uninitialized,
        TrialExpired,
        LicenseKeyNotFound,
        Expired,
        WrongCompanyNetwork,
        WrongRevitVersion,
        AllNetworkLicensesAreInUse,
        SingleLicenseIsInUse,
        ComputerChanged,
        NoInternet,
        ConnectionFailed,
        Unknown,
        NetworkLicenseLost,
        SingleLicenseLost
    }

    public enum BorrowResult
    {
        Activated,
        NoSeatsAvailable,
        Failed
    }
}


namespace PaletteEnums
{
    public enum Direction
    {
        Forward,
        Backward,
    }
    public enum Alignment
    {
        Left,
        Center,
        Right,
    }
    public enum ActivityState
    {
        Idle,
        Busy,
    }


    public enum Mode
    {
        Off,
        On,
    }
    public enum Size
    {
        Small,
        Medium,
        Large,
    }
    public enum Edge
    {
        Top,
        Middle,
        Bottom,
    }
    public enum Palette
    {
        Red,
        Green,
        Blue,
        Cyan,
        Magenta,
        Yellow,
        Black,
        White,
        Gray,
        Orange,
        Purple,
        Brown,
        Pink,
    }

}


namespace ViewModes
{
    public enum EdgeKind
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    public enum ViewFlag
    {
        Hidden,
        Shown,
    }


    public enum ViewLayer
    {
        Normal,
        Compact,
        Wide,
        Tall,
        Full,
        Half,
        Quarter,
        Double,
        Triple,
        Single,
        Dual,
        Paired,
        Solo,
        Grouped,
    }

}



namespace EnumCatalog
{
    public enum Shape
    {
        Circle,
        Square,
        Triangle,
        Hexagon,
        Star,
    }
    public enum Weekday
    {
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday,
    }
    public enum LayoutKind
    {
        Mercury,
        Venus,
        Earth,
        Mars,
        Jupiter,
        Saturn,
        Uranus,
        Neptune,
        Pluto,
    }
    public enum ShapeKind
    {
        Hydrogen,
        Helium,
        Lithium,
        Beryllium,
        Boron,
        Carbon,
        Nitrogen,
        Oxygen,
        Fluorine,
        Neon,
        Sodium,
        Magnesium,
        Aluminum,
        Silicon,
        Phosphorus,
        Sulfur,
        Chlorine,
        Argon,
        Potassium,
    }
    public enum FluidProperties
    {
        Spring,
        Summer,
        Autumn,
        Winter,
        Dry,
        Wet,
    }
    public enum Unit
    {
        Meter,
        Kilogram,
        Second,
        Ampere,
        Kelvin,
        Mole,
        Candela,
        Radian,
        Steradian,
        Hertz,
        Newton,
        Pascal,
        Joule,
        Watt,
        Coulomb,
        Volt,
        Farad,
        Ohm,
        Siemens,
        Weber,
        Tesla,
    }
    public enum Stage
    {
        Draft,
        Review,
        Approved,
        Released,
        Archived,
        Retired,
    }

    public enum ViewMode
    {
        Bronze,
        Silver,
        Gold,
        Platinum,
        Diamond,
        Ruby,
        Emerald,
        Sapphire,
        Onyx,
    }
    public enum Language
    {
        English,
        French,
        German,
        Spanish,
        Italian,
        Dutch,
        Swedish,
        Polish,
        Russian,
        Greek,
        Turkish,
        Arabic,
        Hindi,
        Chinese
    }

    public enum FilterKind
    {
        Piano,
        Violin,
        Viola,
        Cello,
        Bass,
        Flute,
        Oboe,
        Clarinet,
        Bassoon,
        Horn,
        Trumpet,
        Trombone,
        Tuba,
        Harp,
        Guitar,
        Drum,
        Cymbal,
        Organ,
        Synth,
        Accordion,
    }

    public enum ProfileKind
    {
        Apple,
        Pear,
        Plum,
        Cherry,
        Grape,
        Mango,
        Lemon,
        Lime,
        Melon,
        Peach,
    }
}

namespace NamedItems
{
    public interface INamedItem : App.Core.IResettable, App.Core.IValued
    {
        string DisplayName { get; set; }
        /// <summary>
        /// A HashSet keeps each alias once, so adding an alias that is already present leaves the
        /// set unchanged and Add returns false.
        /// </summary>
        System.Collections.Generic.HashSet<string> Aliases { get; set; }
    }
}
namespace App.Models2
{
    public enum ChangeKind
    {
        Start,
        Center,
        End,
        Stretch,
        Fill,
        Wrap,
    }
    public enum EntryKind
    {
        Unknown,
        Empty,
        Leaf,
        Branch,
        Root,
        Group,
        Link,
        Field,
        Label,
        Box,
        Frame,
        Panel,
        Grid,
        Canvas,
    }
    public enum DescriptorKind
    {
        Base,
        Overlay,
        Mask,
    }
}
