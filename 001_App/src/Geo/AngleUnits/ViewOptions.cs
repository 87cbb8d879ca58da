/*
 * Defines settings and record classes for views, processing, ports, devices, templates and user
 * profiles. Most of them hold virtual properties over private backing fields, with defaults set by
 * field initializers. Their setters store the value as given, with no validation and no change
 * notification, so any checks belong to callers. ConfigRoot and NestedOptions create their child
 * settings objects when they are constructed, so a new root already has every child in place.
 * NamedEntry, ResultSet and ItemSet instead take their data through a constructor and expose
 * read-only copies. Several string defaults come from Resources.StringTable calls, which run once
 * for each new instance.
 */
using System.Collections.Generic;
using Geo.AngleUnits;
using Preferences;
using System.Linq;
using Options;
using System.Collections;
using App.Contracts3;
using Shared.Codes;
using Models5;
using App.Binding;
using App.Metrics2;
using App.Graph;
using System.ComponentModel;
using App.Records;
using System.Windows.Data;
using Geometry;
using ChartModel;
using System.Text.RegularExpressions;

namespace Geo.AngleUnits
{
    /// <summary>
    /// Five independent view settings. The four bools start false by the language default, and
    /// Theme is set explicitly to Priority.Normal. Setters only assign, so other objects do not
    /// learn of a change unless the caller tells them.
    /// </summary>
    public class ViewOptions : App.Contracts3.IRecord
    {
        #region Properties

        private bool _isCompact;
        public virtual bool IsCompact
        {
            get => _isCompact;
            set => _isCompact = value;
        }
        private bool _showGrid;
        public virtual bool ShowGrid
        {
            get => _showGrid;
            set => _showGrid = value;
        }
        private bool _showLabels;
        public virtual bool ShowLabels
        {
            get => _showLabels;
            set => _showLabels = value;
        }
        /// <summary>
        /// Theme's type is Priority, so it takes the same enum values as ViewLimits.Mode.
        /// </summary>
        private Shared.Codes.Priority _theme = Shared.Codes.Priority.Normal;
        public virtual Shared.Codes.Priority Theme
        {
            get => _theme;
            set => _theme = value;
        }
        private bool _showTooltips;
        public virtual bool ShowTooltips
        {
            get => _showTooltips;
            set => _showTooltips = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Same pattern as ViewOptions: Mode starts at Priority.Normal, and IsLocked and AllowResize
    /// start false.
    /// </summary>
    public class ViewLimits : App.Contracts3.IRecord
    {
        #region Properties

        private bool _isLocked;
        public virtual bool IsLocked
        {
            get => _isLocked;
            set => _isLocked = value;
        }
        private Shared.Codes.Priority _mode = Shared.Codes.Priority.Normal;
        public virtual Shared.Codes.Priority Mode
        {
            get => _mode;
            set => _mode = value;
        }
        private bool _allowResize;
        public virtual bool AllowResize
        {
            get => _allowResize;
            set => _allowResize = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Derives from QueryConfig and overrides its Weight; the other members are settings of its
    /// own.
    /// </summary>
    public class ProcessingOptions : App.Contracts3.QueryConfig
    {
        #region Properties

        /// <summary>
        /// The initial list already holds one entry from DefaultIncludePath(), called for each new
        /// instance, so a new ProcessingOptions never starts with an empty include list. To replace
        /// that default, a caller must clear or reassign the list, not just add to it.
        /// </summary>
        private List<string> _includePaths = new List<string>()
            {
                Resources.StringTable.DefaultIncludePath()
            };

        /// <summary>
        /// The getter returns the live list, so Add or Remove by a caller changes this object's
        /// state directly. The setter accepts any list, including null, and later readers then get
        /// null.
        /// </summary>
        public virtual List<string> IncludePaths
        {
            get => _includePaths;
            set => _includePaths = value;
        }
        /// <summary>
        /// Unlike IncludePaths, this list starts empty.
        /// </summary>
        private List<string> _excludePaths = new List<string>();
        public virtual List<string> ExcludePaths
        {
            get => _excludePaths;
            set => _excludePaths = value;
        }
        /// <summary>
        /// Handlers and Filters are sets, so adding an element that is already present, by the
        /// element type's own equality, leaves the set unchanged and Add returns false.
        /// </summary>
        private HashSet<App.Contracts3.PrecisionOptions> _handlers = new HashSet<App.Contracts3.PrecisionOptions>();
        public virtual HashSet<App.Contracts3.PrecisionOptions> Handlers
        {
            get => _handlers;
            set => _handlers = value;
        }
        private HashSet<App.Contracts3.LimitOptions> _filters = new HashSet<App.Contracts3.LimitOptions>();
        public virtual HashSet<App.Contracts3.LimitOptions> Filters
        {
            get => _filters;
            set => _filters = value;
        }
        /// <summary>
        /// Cache, logging, retry and validation all start true, so a caller turns them off by
        /// setting false explicitly.
        /// </summary>
        private bool _enableCache = true;
        public virtual bool EnableCache
        {
            get => _enableCache;
            set => _enableCache = value;
        }
        private bool _enableLogging = true;
        public virtual bool EnableLogging
        {
            get => _enableLogging;
            set => _enableLogging = value;
        }
        private bool _enableRetry = true;
        public virtual bool EnableRetry
        {
            get => _enableRetry;
            set => _enableRetry = value;
        }
        /// <summary>
        /// This override uses its own backing field, so reads and writes through a QueryConfig
        /// reference land here and the base accessors are not called.
        /// </summary>
        private double _weight = 0.000001;
        public override double Weight
        {
            get => _weight;
            set => _weight = value;
        }
        private bool _enableValidation = true;
        public virtual bool EnableValidation
        {
            get => _enableValidation;
            set => _enableValidation = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Adds one flag to ToggleState. IsActive2 starts true, while most flags in the sibling toggle
    /// classes start false.
    /// </summary>
    public class FlagOptions : App.Binding.ToggleState
    {
        #region Properties

        private bool _isActive2 = true;
        public virtual bool IsActive2
        {
            get => _isActive2;
            set => _isActive2 = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Groups a style code, three flags and two child settings objects.
    /// </summary>
    public class NestedOptions : App.Binding.ToggleState
    {
        #region Properties

        private Shared.Codes.CodeB _style;
        public virtual Shared.Codes.CodeB Style
        {
            get => _style;
            set => _style = value;
        }
        private bool _isVisible2;
        public virtual bool IsVisible2
        {
            get => _isVisible2;
            set => _isVisible2 = value;
        }
        private bool _isEnabled = true;
        public virtual bool IsEnabled
        {
            get => _isEnabled;
            set => _isEnabled = value;
        }
        /// <summary>
        /// Each NestedOptions creates its own ViewOptions, so two instances never share one by
        /// default. If a caller assigns the same ViewOptions to two owners, later edits show
        /// through both. After null is assigned, reading View.IsCompact throws
        /// NullReferenceException.
        /// </summary>
        private ViewOptions _view = new ViewOptions();
        public virtual ViewOptions View
        {
            get => _view;
            set => _view = value;
        }
        /// <summary>
        /// Limits follows the same ownership rule as View. IsLocked exists both here and on
        /// ViewLimits; these are separate fields, and nothing here keeps them in step.
        /// </summary>
        private ViewLimits _limits = new ViewLimits();
        public virtual ViewLimits Limits
        {
            get => _limits;
            set => _limits = value;
        }
        private bool _isLocked;
        public virtual bool IsLocked
        {
            get => _isLocked;
            set => _isLocked = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// IsOn and IsHidden start false, and IsDefault starts true.
    /// </summary>
    public class ToggleOptions : App.Binding.ToggleState
    {
        #region Properties

        private bool _isOn;
        public virtual bool IsOn
        {
            get => _isOn;
            set => _isOn = value;
        }
        private bool _isDefault = true;
        public virtual bool IsDefault
        {
            get => _isDefault;
            set => _isDefault = value;
        }
        private bool _isHidden;
        public virtual bool IsHidden
        {
            get => _isHidden;
            set => _isHidden = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// All three flags are false on construction.
    /// </summary>
    public class SwitchOptions : App.Binding.ToggleState
    {
        #region Properties

        private bool _isRequired;
        public virtual bool IsRequired
        {
            get => _isRequired;
            set => _isRequired = value;
        }
        private bool _isReadOnly;
        public virtual bool IsReadOnly
        {
            get => _isReadOnly;
            set => _isReadOnly = value;
        }
        private bool _isSecure;
        public virtual bool IsSecure
        {
            get => _isSecure;
            set => _isSecure = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Offset starts at -1 rather than 0. A reader that tests for a negative value can tell a
    /// never-assigned instance from one set to 0, as long as no caller stores a negative offset
    /// itself.
    /// </summary>
    public class OffsetSettings : App.Contracts3.EntityBase
    {
        #region Properties

        private long _offset = -1;
        public virtual long Offset
        {
            get => _offset;
            set => _offset = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Wraps a mutable list of NamedEntry. The entries cannot be changed after construction, so
    /// editing one means replacing it in the list.
    /// </summary>
    public class EntryList : App.Contracts3.EntityBase
    {
        #region Properties

        private List<NamedEntry> _entries = new List<NamedEntry>();
        public virtual List<NamedEntry> Entries
        {
            get => _entries;
            set => _entries = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Every value is fixed by the single constructor; no member here has a setter.
    /// </summary>
    public class NamedEntry : App.Contracts3.EntityBase, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        #region Properties

        /// <summary>
        /// These initializers run before the constructor body, which overwrites them with whatever
        /// arguments are passed, including null.
        /// </summary>
        private readonly string _title = string.Empty;

        private readonly string _key = string.Empty;

        public virtual string Title => _title;
        public virtual string Key => _key;
        #endregion
        #region Properties

        private readonly string _description = string.Empty;
        public virtual string Description8 => _description;
        #endregion
        #region Constructor
        #region Constructor

        /// <summary>
        /// Title, key and description are stored as given, with no null check. Tags are copied with
        /// ToList, so a later change to the caller's sequence does not show in Tags7. For example,
        /// if a caller passes a list holding two strings and then adds a third, Tags7 still holds
        /// two. Passing null for tags makes ToList throw ArgumentNullException.
        /// </summary>
        public NamedEntry(string title, string key, string description, IEnumerable<string> tags)
        {
            _title = title;
            _key = key;
            _description = description;
            _tags = tags.ToList().AsReadOnly();
        }

        #endregion
        #region Properties

        /// <summary>
        /// This field is declared after the constructor but assigned inside it. Being readonly, it
        /// cannot be swapped later, and the ReadOnlyCollection wrapper rejects Add and Remove.
        /// </summary>
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<string> _tags;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<string> Tags7 => _tags;
        #endregion
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Bundles three read-only collections that are supplied once through the constructor.
    /// </summary>
    public class ResultSet : App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        #region Properties

        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Curve2> _primary;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Curve2> Primary => _primary;
        #endregion
        #region Properties

        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Element2> _secondary;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Element2> Secondary => _secondary;
        #endregion
        #region Constructor
        #region Constructor

        private readonly System.Collections.ObjectModel.ReadOnlyCollection<PointIndexSet> _tertiary;
        /// <summary>
        /// Each argument is handled the same way: null stays null, and anything else is copied into
        /// a new list and wrapped. So null and empty input differ: null leaves Primary null, while
        /// an empty array gives Primary.Count == 0. Readers must therefore check for null before
        /// iterating.
        /// </summary>
        public ResultSet(IEnumerable<Curve2> primary, IEnumerable<Element2> secondary, IEnumerable<PointIndexSet> tertiary)
        {
            _primary = primary == null ? null : primary.ToList().AsReadOnly();
            _secondary = secondary == null ? null : secondary.ToList().AsReadOnly();
            _tertiary = tertiary == null ? null : tertiary.ToList().AsReadOnly();
        }

        #endregion
        #region Properties
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<PointIndexSet> Tertiary => _tertiary;
        #endregion
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Exposes the same data in two ways: through seven public properties and through the INoted
    /// interface.
    /// </summary>
    public class ValueHolder : App.Metrics2.INoted, App.Contracts3.IRecord
    {
        #region Properties
        /// <summary>
        /// These explicit implementations forward to the public properties, so both views share
        /// storage: setting INoted.Data writes Value, and reading INoted.Extra returns
        /// DefaultValue. They are reachable only through an INoted reference. Group and Kind have
        /// no INoted counterpart.
        /// </summary>
        string App.Metrics2.INoted.Text { get => Name; set => Name = value; }
        string App.Metrics2.INoted.Caption { get => Label; set => Label = value; }
        object App.Metrics2.INoted.Data { get => Value; set => Value = value; }
        object App.Metrics2.INoted.Extra { get => DefaultValue; set => DefaultValue = value; }
        string App.Metrics2.INoted.Hint { get => Category; set => Category = value; }


        private string _name;
        public virtual string Name
        {
            get => _name;
            set => _name = value;
        }
        private string _label;
        public virtual string Label
        {
            get => _label;
            set => _label = value;
        }
        /// <summary>
        /// Value and DefaultValue are typed object, so value types are boxed when assigned and must
        /// be cast back when read.
        /// </summary>
        private object _value;
        public virtual object Value
        {
            get => _value;
            set => _value = value;
        }
        private object _defaultValue;
        public virtual object DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }
        private string _category;
        public virtual string Category
        {
            get => _category;
            set => _category = value;
        }
        private string _group;
        public virtual string Group
        {
            get => _group;
            set => _group = value;
        }
        /// <summary>
        /// Kind starts at the Severity enum's zero value, because it has no initializer.
        /// </summary>
        private Shared.Codes.Severity _kind;
        public virtual Shared.Codes.Severity Kind
        {
            get => _kind;
            set => _kind = value;
        }
        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Handles its one collection with the same null-keeping copy that ResultSet uses.
    /// </summary>
    public class ItemSet : App.Contracts3.Attribute2, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        #region Properties

        private readonly System.Collections.ObjectModel.ReadOnlyCollection<SeriesCollection> _items;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<SeriesCollection> Items => _items;
        #endregion
        #region Constructor
        /// <summary>
        /// Passing null leaves Items null. Any other sequence is copied at once, so the caller's
        /// later changes to it do not show here.
        /// </summary>
        public ItemSet(IEnumerable<SeriesCollection> items) => _items = items == null ? null : items.ToList().AsReadOnly();

        #endregion
    }
}
namespace Geo.AngleUnits
{
    /// <summary>
    /// Declares no members; everything it has comes from the types it lists.
    /// </summary>
    public class EmptyRecord : App.Contracts3.EntityBase, App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
    }
}
namespace Options
{
    /// <summary>
    /// Holds two port numbers and a retry count. SecondPort starts one above FirstPort but is a
    /// separate field, so changing FirstPort does not move it. No range check is done against 0 to
    /// 65535.
    /// </summary>
    public class PortSettings : App.Contracts3.EntityBase
    {
        #region Properties

        private int _firstPort = 14128;
        public virtual int FirstPort
        {
            get => _firstPort;
            set => _firstPort = value;
        }
        private int _secondPort = 14129;
        public virtual int SecondPort
        {
            get => _secondPort;
            set => _secondPort = value;
        }
        private int _retries = 10;
        public virtual int Retries
        {
            get => _retries;
            set => _retries = value;
        }
        #endregion
    }
}
namespace Options
{
    /// <summary>
    /// Owns its own EntryList from construction. IsOnline and IsReady both start true.
    /// </summary>
    public class DeviceState : App.Contracts3.EntityBase
    {
        #region Properties

        private Geo.AngleUnits.EntryList _settings = new Geo.AngleUnits.EntryList();
        public virtual Geo.AngleUnits.EntryList Settings
        {
            get => _settings;
            set => _settings = value;
        }
        private bool _isOnline = true;
        public virtual bool IsOnline
        {
            get => _isOnline;
            set => _isOnline = value;
        }
        private bool _isReady = true;
        public virtual bool IsReady
        {
            get => _isReady;
            set => _isReady = value;
        }
        #endregion
    }
}
namespace Options
{
    /// <summary>
    /// Header and Footer take their defaults from StringTable calls made per instance. Rules and
    /// Mappings start as empty lists that callers fill and edit in place.
    /// </summary>
    public class TemplateSettings : App.Contracts3.EntityBase
    {
        #region Properties

        private string _header = Resources.StringTable.DefaultHeader();
        public virtual string Header
        {
            get => _header;
            set => _header = value;
        }
        private string _footer = Resources.StringTable.DefaultFooter();
        public virtual string Footer
        {
            get => _footer;
            set => _footer = value;
        }
        private List<App.Records.TypeEntries> _rules = new List<App.Records.TypeEntries>();
        public virtual List<App.Records.TypeEntries> Rules
        {
            get => _rules;
            set => _rules = value;
        }
        private List<App.Records.TypeBinding> _mappings = new List<App.Records.TypeBinding>();
        public virtual List<App.Records.TypeBinding> Mappings
        {
            get => _mappings;
            set => _mappings = value;
        }
        #endregion
    }
}
namespace Options
{
    /// <summary>
    /// Top of the Options object graph. Creating one also creates PortSettings, DeviceState with
    /// its EntryList, and TemplateSettings, so every child path under a new root is non-null until
    /// a setter replaces a child.
    /// </summary>
    public class ConfigRoot : App.Contracts3.EntityBase
    {
        #region Properties

        private PortSettings _ports = new PortSettings();
        public virtual PortSettings Ports
        {
            get => _ports;
            set => _ports = value;
        }
        private DeviceState _deviceState = new DeviceState();
        public virtual DeviceState DeviceState
        {
            get => _deviceState;
            set => _deviceState = value;
        }
        private TemplateSettings _templates = new TemplateSettings();
        public virtual TemplateSettings Templates
        {
            get => _templates;
            set => _templates = value;
        }
        /// <summary>
        /// Ratio and Scale start at the same value but are separate fields. Their attributes only
        /// add metadata; they do not change what get and set do.
        /// </summary>
        private double _ratio = 1.0E-06;
        [App.Settings2.SettingProfile05]
        public virtual double Ratio
        {
            get => _ratio;
            set => _ratio = value;
        }
        private double _scale = 1.0E-06;
        [App.Settings2.TitleEntry]
        public virtual double Scale
        {
            get => _scale;
            set => _scale = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Declares no members; everything comes from ConfigBase, and only the type name sets it apart
    /// from SecondaryHandler and PrimaryHandler.
    /// </summary>
    public class TertiaryHandler : Models5.ConfigBase, App.Contracts3.IRecord
    {
    }
}
namespace Preferences
{
    /// <summary>
    /// Declares no members, like TertiaryHandler.
    /// </summary>
    public class SecondaryHandler : Models5.ConfigBase, App.Contracts3.IRecord
    {
    }
}
namespace Preferences
{
    /// <summary>
    /// Declares no members, like TertiaryHandler.
    /// </summary>
    public class PrimaryHandler : Models5.ConfigBase, App.Contracts3.IRecord
    {
    }
}
namespace Preferences
{
    /// <summary>
    /// Resource has no initializer, so it is null until assigned.
    /// </summary>
    public class ResourceHolder : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private App.Graph.FilterItem _resource;
        public virtual App.Graph.FilterItem Resource
        {
            get => _resource;
            set => _resource = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// UserName's default comes from StringTable.Text010(), called for each new instance. IsActive
    /// starts true.
    /// </summary>
    public class UserProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _userName = Resources.StringTable.Text010();
        public virtual string UserName
        {
            get => _userName;
            set => _userName = value;
        }
        private bool _isActive = true;
        public virtual bool IsActive
        {
            get => _isActive;
            set => _isActive = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Uses the same Text010() default source as the other string profiles in this namespace.
    /// </summary>
    public class PasswordProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _password = Resources.StringTable.Text010();
        public virtual string Password
        {
            get => _password;
            set => _password = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// The live list is handed out through the getter. Unlike the HashSets in ProcessingOptions, it
    /// keeps duplicates and insertion order.
    /// </summary>
    public class IdList : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private List<long> _ids = new List<long>();
        public virtual List<long> Ids
        {
            get => _ids;
            set => _ids = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Email and Phone both start from Text010(), so a new instance has the same initial text in
    /// both. IsVerified starts true.
    /// </summary>
    public class AccountProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _email = Resources.StringTable.Text010();
        public virtual string Email
        {
            get => _email;
            set => _email = value;
        }
        private string _phone = Resources.StringTable.Text010();
        public virtual string Phone
        {
            get => _phone;
            set => _phone = value;
        }
        private bool _isVerified = true;
        public virtual bool IsVerified
        {
            get => _isVerified;
            set => _isVerified = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Timestamp starts at -1, the same initial value used by OffsetSettings, CountHolder and
    /// IdHolder.
    /// </summary>
    public class TimestampHolder : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private long _timestamp = -1;
        public virtual long Timestamp
        {
            get => _timestamp;
            set => _timestamp = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Address starts from Text010(), and IsPrimary starts true.
    /// </summary>
    public class AddressProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _address = Resources.StringTable.Text010();
        public virtual string Address
        {
            get => _address;
            set => _address = value;
        }
        private bool _isPrimary = true;
        public virtual bool IsPrimary
        {
            get => _isPrimary;
            set => _isPrimary = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Note starts from Text010(), and IsPinned starts false.
    /// </summary>
    public class NoteProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _note = Resources.StringTable.Text010();
        public virtual string Note
        {
            get => _note;
            set => _note = value;
        }
        private bool _isPinned;
        public virtual bool IsPinned
        {
            get => _isPinned;
            set => _isPinned = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Holds a single string with the Text010() default.
    /// </summary>
    public class NicknameProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _nickname = Resources.StringTable.Text010();
        public virtual string Nickname
        {
            get => _nickname;
            set => _nickname = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Holds a single string with the Text010() default.
    /// </summary>
    public class CodeProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private string _code = Resources.StringTable.Text010();
        public virtual string Code
        {
            get => _code;
            set => _code = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// A mutable list that is shared through its getter. It accepts duplicate strings and keeps
    /// them in the order they were added.
    /// </summary>
    public class TagList : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private List<string> _tags = new List<string>();
        public virtual List<string> Tags
        {
            get => _tags;
            set => _tags = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// IsFlagged starts false, by the language default.
    /// </summary>
    public class FlagHolder : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private bool _isFlagged;
        public virtual bool IsFlagged
        {
            get => _isFlagged;
            set => _isFlagged = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Count starts at -1, not 0, so an instance that was never assigned differs from a zero count.
    /// </summary>
    public class CountHolder : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private long _count = -1;
        public virtual long Count
        {
            get => _count;
            set => _count = value;
        }
        #endregion
    }
}
namespace Preferences
{
    /// <summary>
    /// Declares no members; everything comes from ConfigBase.
    /// </summary>
    public class EmptyProfile : Models5.ConfigBase, App.Contracts3.IRecord
    {
    }
}
namespace Preferences
{
    /// <summary>
    /// Id starts at -1, the same initial value as the other long holders in this namespace.
    /// </summary>
    public class IdHolder : Models5.ConfigBase, App.Contracts3.IRecord
    {
        #region Properties

        private long _id = -1;
        public virtual long Id
        {
            get => _id;
            set => _id = value;
        }
        #endregion
    }
}
