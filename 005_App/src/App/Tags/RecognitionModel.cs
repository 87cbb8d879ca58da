/*
 * Plain data holders: option bags, settings with default values, and read-only snapshots of
 * collections. Most classes only pair each property with a backing field and set defaults in field
 * initializers or constructors. CompositeOptions creates its own ViewOptions and ExportOptions,
 * and ListingSettings creates its own TaggedItemList, which holds TaggedItem entries. ResultSet,
 * RecordList and TaggedItem copy the sequences they are given into ReadOnlyCollection wrappers
 * when they are built, so later changes to a source sequence do not show through.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using App.Colors;
using App.Records2;
using App.Strings;
using Constants;
using Containers;
using Core;
using Documents2;
using Geometry;

namespace Constants
{
	/// <summary>
	/// Every flag starts false and Mode starts at ViewMode.Default, so a new instance has every
	/// option turned off.
	/// </summary>
	public class ViewOptions : IDescribable
	{
		public virtual bool EnableCaching { get => enableCaching; set => enableCaching = value; }

		public virtual bool EnableRetry { get => enableRetry; set => enableRetry = value; }

		public virtual bool EnableTrace { get => enableTrace; set => enableTrace = value; }

		public virtual ViewMode Mode { get => mode; set => mode = value; }

		public virtual bool EnableLogging { get => enableLogging; set => enableLogging = value; }

		private bool enableCaching = false;

		private bool enableRetry = false;

		private bool enableTrace = false;

		private ViewMode mode = ViewMode.Default;

		private bool enableLogging = false;
	}
}

namespace Constants
{
	/// <summary>
	/// Level uses the same ViewMode enum as ViewOptions.Mode, and both flags start false.
	/// </summary>
	public class ExportOptions : IDescribable
	{
		public virtual ViewMode Level { get => level; set => level = value; }

		private ViewMode level = ViewMode.Default;

		public virtual bool IsCompact { get => isCompact; set => isCompact = value; }

		private bool isCompact = false;

		public virtual bool IsStrict { get => isStrict; set => isStrict = value; }

		private bool isStrict = false;
	}
}

namespace Configuration4
{
	public class PortSettings : RecordBase
	{
		public virtual int HttpPort { get => httpPort; set => httpPort = value; }

		public virtual int HttpsPort { get => httpsPort; set => httpsPort = value; }

		public virtual int RetryCount { get => retryCount; set => retryCount = value; }

		/// <summary>
		/// Default port numbers and retry count; nothing here checks their range, so zero, negative
		/// or equal ports pass through unchanged.
		/// </summary>
		private int httpPort = 14128;
		private int httpsPort = 14129;	
		private int retryCount = 10;
	}
}

namespace Constants
{
	public partial class ScanSettings : SettingsBase
	{
		/// <summary>
		/// Reads and writes this class's own tolerance field, which the constructor sets to 1E-06.
		/// </summary>
		public override double Tolerance { get => tolerance; set => tolerance = value; }

		public ScanSettings()
		{
			// Names starts with one entry taken from the string table, while Aliases starts empty;
			// the setters accept any list, null included, with no check.
			this.names = new List<string>() { StringTable.CachedString6134() };
			this.aliases = new List<string>();
			// The rule collections are HashSets, so adding a rule equal to one already present
			// leaves a single copy, as decided by the rule type's equality.
			this.codeRules = new HashSet<CodeRule>();
			this.nameRules = new HashSet<NameRule>();
			// All four flags start true, unlike the boolean options in the other classes here,
			// which start false.
			this.allowDuplicates = true;
			this.allowEmpty = true;
			this.isRecursive = true;
			this.isCaseSensitive = true;
			this.tolerance = 1E-06;
		}

		public virtual List<string> Names { get => names; set => names = value; }

		public virtual List<string> Aliases { get => aliases; set => aliases = value; }

		public virtual HashSet<CodeRule> CodeRules { get => codeRules; set => codeRules = value; }

		public virtual HashSet<NameRule> NameRules { get => nameRules; set => nameRules = value; }

		public virtual bool AllowDuplicates { get => allowDuplicates; set => allowDuplicates = value; }

		public virtual bool AllowEmpty { get => allowEmpty; set => allowEmpty = value; }

		public virtual bool IsRecursive { get => isRecursive; set => isRecursive = value; }

		public virtual bool IsCaseSensitive { get => isCaseSensitive; set => isCaseSensitive = value; }

		private List<string> names;

		private List<string> aliases;

		private bool allowDuplicates;

		private bool allowEmpty;

		private bool isRecursive;

		private bool isCaseSensitive;

		private double tolerance;
	}
}

namespace Constants
{
	public class PairToggle : TableModelBase
	{
		public PairToggle()
		{
		}

		public virtual bool IsAvailable { get => isAvailable; set => isAvailable = value; }

		public virtual bool IsSelected { get => isSelected; set => isSelected = value; }

		public virtual bool IsDefault { get => isDefault; set => isDefault = value; }

		private bool isAvailable;

		/// <summary>
		/// isDefault starts true while isAvailable and isSelected start false, so a new toggle
		/// reports default but neither available nor selected.
		/// </summary>
		private bool isDefault = true;

		private bool isSelected;
	}
}

namespace Constants
{
	public class CompositeOptions : TableModelBase
	{
		public CompositeOptions()
		{
		}

		public virtual bool IsVisible { get => isVisible; set => isVisible = value; }

		public virtual ViewOptions Primary { get => primary; set => primary = value; }

		public virtual bool IsReady { get => isReady; set => isReady = value; }

		public virtual ElementKind Source { get => source; set => source = value; }

		public virtual ExportOptions Secondary { get => secondary; set => secondary = value; }

		public virtual bool IsLocked { get => isLocked; set => isLocked = value; }

		private ElementKind source;

		private bool isReady;

		private bool isVisible = true;

		/// <summary>
		/// Each CompositeOptions gets fresh ViewOptions and ExportOptions objects, so two instances
		/// share option objects only if a setter assigns the same one to both.
		/// </summary>
		private ViewOptions primary = new ViewOptions();

		private ExportOptions secondary = new ExportOptions();

		private bool isLocked;
	}
}

namespace Constants
{
	public class TripleFlags : TableModelBase
	{
		public TripleFlags()
		{
		}

		public virtual bool IsExpanded { get => isExpanded; set => isExpanded = value; }

		public virtual bool IsHidden { get => isHidden; set => isHidden = value; }

		public virtual bool IsPinned { get => isPinned; set => isPinned = value; }

		private bool isPinned;

		private bool isHidden;

		private bool isExpanded;
	}
}

namespace Constants
{
	public class DisplayRecord : IRecordHeader, IDescribable
	{
		public virtual string Title2 { get => title2; set => title2 = value; }

		public virtual string Subtitle2 { get => subtitle2; set => subtitle2 = value; }

		public virtual object Metadata { get => metadata; set => metadata = value; }

		/// <summary>
		/// Value and Metadata are plain objects, and nothing here checks Value against Kind.
		/// </summary>
		public virtual object Value { get => itemValue; set => itemValue = value; }

		public virtual string Label { get => label; set => label = value; }

		public virtual string Description { get => description; set => description = value; }

		public virtual ValueKind Kind { get => kind; set => kind = value; }

		private string title2;

		private string subtitle2;

		private object itemValue;

		private object metadata;

		private string label;

		private string description;

		private ValueKind kind;
	}
}

namespace Constants
{
	public class SwitchSetting : TableModelBase
	{
		public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }

		private bool isEnabled = true;
	}
}

namespace Constants
{
	public class VersionMarker : RecordBase
	{
		public virtual long Revision { get => revision; set => revision = value; }

		/// <summary>
		/// Revision starts at -1, not 0, and stays there until something sets it.
		/// </summary>
		private long revision = -1L;
	}
}

namespace Constants
{
	public class ResultSet : IHasKey, IDescribed2, IDescribable
	{
		public virtual ReadOnlyCollection<Curve2> Entries => this.entries;

		public virtual ReadOnlyCollection<Group2> Groups => this.groups;

		public virtual ReadOnlyCollection<Label2> Links => this.links;

		/// <summary>
		/// Each non-null sequence is enumerated once through ToList and wrapped; for example, a
		/// list of three curves that later gains a fourth still shows three in Entries. A null
		/// argument leaves that property null rather than empty, so readers must check each
		/// collection separately.
		/// </summary>
		public ResultSet(IEnumerable<Curve2> entries, IEnumerable<Group2> groups, IEnumerable<Label2> links)
		{
			this.entries = entries == null ? null : new ReadOnlyCollection<Curve2>(entries.ToList());
			this.groups = groups == null ? null : new ReadOnlyCollection<Group2>(groups.ToList());
			this.links = links == null ? null : new ReadOnlyCollection<Label2>(links.ToList());
		}

		private readonly ReadOnlyCollection<Curve2> entries;

		private readonly ReadOnlyCollection<Group2> groups;

		private readonly ReadOnlyCollection<Label2> links;
	}
}

namespace Constants
{
	public class TaggedItemList : RecordBase
	{
		public virtual List<TaggedItem> Items { get => items; set => items = value; }

		private List<TaggedItem> items = new List<TaggedItem>();
	}
}

namespace Constants
{
	public class TaggedItem : RecordBase, IDescribed2, IDescribable
	{
		/// <summary>
		/// Fields are first set to empty strings and then overwritten by the arguments, so a null
		/// title, summary or code still ends up null. A null tags argument makes ToList throw
		/// ArgumentNullException; otherwise the tags are copied once into a read-only list.
		/// </summary>
		public TaggedItem(string title, string summary, string code, IEnumerable<string> tags)
		{
			this.title = string.Empty;
			this.summary = string.Empty;
			this.code = string.Empty;
			this.title = title;
			this.summary = summary;
			this.code = code;
			this.tags = new ReadOnlyCollection<string>(tags.ToList());
		}

		public virtual string Title => title;

		public virtual string Summary => summary;

		public virtual string Code => code;

		public virtual ReadOnlyCollection<string> Tags => tags;

		private readonly string title;

		private readonly string summary;

		private readonly string code;

		private readonly ReadOnlyCollection<string> tags;
	}
}

namespace Configuration4
{
	public class ListingSettings : RecordBase
	{
		public virtual TaggedItemList Catalog { get => catalog; set => catalog = value; }

		public virtual bool IsSorted { get => isSorted; set => isSorted = value; }

		public virtual bool IsPaged { get => isPaged; set => isPaged = value; }

		/// <summary>
		/// Catalog starts as an empty list owned by this instance, and both IsSorted and IsPaged
		/// start true.
		/// </summary>
		private TaggedItemList catalog = new TaggedItemList();
		private bool isSorted = true;
		private bool isPaged = true;
	}
}

namespace Constants
{
	public class RecordList : IHasKey, IDescribed2, IDescribable
	{
		public virtual ReadOnlyCollection<Record> Records => this.records;

		public RecordList(IEnumerable<Record> records)
		{
			// Same snapshot rule as ResultSet: the records are copied once and wrapped, and a null
			// argument gives a null Records rather than an empty one.
			this.records = records == null ? null : new ReadOnlyCollection<Record>(records.ToList());
		}

		private readonly ReadOnlyCollection<Record> records;
	}
}

namespace Constants
{
	/// <summary>
	/// Declares no members of its own; everything it exposes comes from RecordBase and the listed
	/// interfaces.
	/// </summary>
	public class EmptyHandler : RecordBase, IHasKey, IDescribable
	{
	}
}
