/*
 * A family of small ElementCriterion subclasses, each of which adds at most three get/set
 * properties and no behaviour. Six of them add no members at all. Text-and-flag toggles start with
 * the flag true, except StatusToggle. The long-valued holders start at -1, the list holders start
 * with empty lists, and the FilterRule and DocumentContext holders start null.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
using DataModel;
using Documents2;
using Items;
namespace DataRecords
{
	/// <summary>
	/// Holds one FilterRule reference; the field has no initializer, so Reference reads null until
	/// assigned.
	/// </summary>
	public class ReferenceHolder : ElementCriterion, IDescribable
	{
		public virtual FilterRule Reference
		{
			get
			{
				return reference;
			}
			set
			{
				reference = value;
			}
		}
		private FilterRule reference;
	}
	/// <summary>
	/// ServiceMarker, ServiceProfile and ServiceTag add no members; they differ from
	/// ElementCriterion and from each other only by type.
	/// </summary>
	public class ServiceMarker : ElementCriterion, IDescribable
	{
	}
	public class ServiceProfile : ElementCriterion, IDescribable
	{
	}
	public class ServiceTag : ElementCriterion, IDescribable
	{
	}
	/// <summary>
	/// A text with a flag that starts true, so a new instance reports IsTitled before any caller
	/// sets it.
	/// </summary>
	public class TitledToggle : ElementCriterion, IDescribable
	{
		public virtual string TitleText
		{
			get
			{
				return titleText;
			}
			set
			{
				titleText = value;
			}
		}
		public virtual bool IsTitled
		{
			get
			{
				return isTitled;
			}
			set
			{
				isTitled = value;
			}
		}
		private string titleText = StringTable.GetEmptyText();
		private bool isTitled = true;
	}
	/// <summary>
	/// A single heading text, starting from StringTable.GetEmptyText.
	/// </summary>
	public class TitleHolder : ElementCriterion, IDescribable
	{
		public virtual string HeadingText
		{
			get
			{
				return headingText;
			}
			set
			{
				headingText = value;
			}
		}
		private string headingText = StringTable.GetEmptyText();
	}
	/// <summary>
	/// List of long ids that starts empty, so Ids is non-null until a setter assigns null.
	/// </summary>
	public class IdList : ElementCriterion, IDescribable
	{
		public virtual List<long> Ids
		{
			get
			{
				return ids;
			}
			set
			{
				ids = value;
			}
		}
		private List<long> ids = new List<long>();
	}
	/// <summary>
	/// Two texts and a flag that starts true; TextPair below has the same shape.
	/// </summary>
	public class PairedText : ElementCriterion, IDescribable
	{
		public virtual string PrimaryText
		{
			get
			{
				return primaryText;
			}
			set
			{
				primaryText = value;
			}
		}
		public virtual string SecondaryText
		{
			get
			{
				return secondaryText;
			}
			set
			{
				secondaryText = value;
			}
		}
		public virtual bool IsPaired
		{
			get
			{
				return isPaired;
			}
			set
			{
				isPaired = value;
			}
		}
		private string primaryText = StringTable.GetEmptyText();
		private string secondaryText = StringTable.GetEmptyText();
		private bool isPaired = true;
	}
	/// <summary>
	/// Offset starts at -1, as do Count, Index, Timestamp, Duration and Size in the holders below,
	/// so a fresh holder reads -1 until a value is assigned.
	/// </summary>
	public class OffsetHolder : ElementCriterion, IDescribable
	{
		public virtual long Offset
		{
			get
			{
				return offset;
			}
			set
			{
				offset = value;
			}
		}
		private long offset = -1L;
	}
	public class ValueToggle : ElementCriterion, IDescribable
	{
		public virtual string ValueText
		{
			get
			{
				return valueText;
			}
			set
			{
				valueText = value;
			}
		}
		public virtual bool IsValued
		{
			get
			{
				return isValued;
			}
			set
			{
				isValued = value;
			}
		}
		private string valueText = StringTable.GetEmptyText();
		private bool isValued = true;
	}
	/// <summary>
	/// Unlike the other text-and-flag toggles in this file, IsActive starts false, the bool
	/// default.
	/// </summary>
	public class StatusToggle : ElementCriterion, IDescribable
	{
		public virtual string StatusText
		{
			get
			{
				return statusText;
			}
			set
			{
				statusText = value;
			}
		}
		public virtual bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
			}
		}
		private string statusText = StringTable.GetEmptyText();
		private bool isActive;
	}
	/// <summary>
	/// A single label text, starting from StringTable.GetEmptyText.
	/// </summary>
	public class LabelHolder : ElementCriterion, IDescribable
	{
		public virtual string LabelText
		{
			get
			{
				return labelText;
			}
			set
			{
				labelText = value;
			}
		}
		private string labelText = StringTable.GetEmptyText();
	}
	/// <summary>
	/// A single body text, starting from StringTable.GetEmptyText.
	/// </summary>
	public class TextHolder : ElementCriterion, IDescribable
	{
		public virtual string BodyText
		{
			get
			{
				return bodyText;
			}
			set
			{
				bodyText = value;
			}
		}
		private string bodyText = StringTable.GetEmptyText();
	}
	/// <summary>
	/// List of names that starts empty; the list allows duplicates and keeps insertion order.
	/// </summary>
	public class NameList : ElementCriterion, IDescribable
	{
		public virtual List<string> Names
		{
			get
			{
				return names;
			}
			set
			{
				names = value;
			}
		}
		private List<string> names = new List<string>();
	}
	/// <summary>
	/// A single flag, false by default.
	/// </summary>
	public class FlagHolder : ElementCriterion, IDescribable
	{
		public virtual bool IsFlagged
		{
			get
			{
				return isFlagged;
			}
			set
			{
				isFlagged = value;
			}
		}
		private bool isFlagged;
	}
	/// <summary>
	/// Count defaults to -1, so zero is a value a caller set rather than the starting state.
	/// </summary>
	public class CountHolder : ElementCriterion, IDescribable
	{
		public virtual long Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}
		private long count = -1L;
	}
	/// <summary>
	/// EmptyMarker, BareMarker and PlainMarker, like the service types above, carry no members of
	/// their own.
	/// </summary>
	public class EmptyMarker : ElementCriterion, IDescribable
	{
	}
	/// <summary>
	/// Index defaults to -1, so a new holder never reads as pointing at position zero.
	/// </summary>
	public class IndexHolder : ElementCriterion, IDescribable
	{
		public virtual long Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}
		private long index = -1L;
	}
	/// <summary>
	/// A single key text, starting from StringTable.GetEmptyText.
	/// </summary>
	public class KeyHolder : ElementCriterion, IDescribable
	{
		public virtual string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}
		private string key = StringTable.GetEmptyText();
	}
	public class BareMarker : ElementCriterion, IDescribable
	{
	}
	/// <summary>
	/// A caption with a flag that starts true.
	/// </summary>
	public class LabelToggle : ElementCriterion, IDescribable
	{
		public virtual string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}
		public virtual bool IsCaptioned
		{
			get
			{
				return isCaptioned;
			}
			set
			{
				isCaptioned = value;
			}
		}
		private string caption = StringTable.GetEmptyText();
		private bool isCaptioned = true;
	}
	/// <summary>
	/// Two texts and a flag that starts true, the same layout as PairedText.
	/// </summary>
	public class TextPair : ElementCriterion, IDescribable
	{
		public virtual string FirstText
		{
			get
			{
				return firstText;
			}
			set
			{
				firstText = value;
			}
		}
		public virtual string SecondText
		{
			get
			{
				return secondText;
			}
			set
			{
				secondText = value;
			}
		}
		public virtual bool IsPairFlagged
		{
			get
			{
				return isPairFlagged;
			}
			set
			{
				isPairFlagged = value;
			}
		}
		private string firstText = StringTable.GetEmptyText();
		private string secondText = StringTable.GetEmptyText();
		private bool isPairFlagged = true;
	}
	/// <summary>
	/// A note with a flag that starts true.
	/// </summary>
	public class NoteToggle : ElementCriterion, IDescribable
	{
		public virtual string Note
		{
			get
			{
				return note;
			}
			set
			{
				note = value;
			}
		}
		public virtual bool IsNoted
		{
			get
			{
				return isNoted;
			}
			set
			{
				isNoted = value;
			}
		}
		private string note = StringTable.GetEmptyText();
		private bool isNoted = true;
	}
	/// <summary>
	/// Timestamp is a plain long with no unit enforced here; it starts at -1.
	/// </summary>
	public class TimeHolder : ElementCriterion, IDescribable
	{
		public virtual long Timestamp
		{
			get
			{
				return timestamp;
			}
			set
			{
				timestamp = value;
			}
		}
		private long timestamp = -1L;
	}
	public class PlainMarker : ElementCriterion, IDescribable
	{
	}
	public class DurationHolder : ElementCriterion, IDescribable
	{
		public virtual long Duration
		{
			get
			{
				return duration;
			}
			set
			{
				duration = value;
			}
		}
		private long duration = -1L;
	}
	/// <summary>
	/// A heading with a flag that starts true.
	/// </summary>
	public class HeadingToggle : ElementCriterion, IDescribable
	{
		public virtual string Heading
		{
			get
			{
				return heading;
			}
			set
			{
				heading = value;
			}
		}
		public virtual bool IsHeaded
		{
			get
			{
				return isHeaded;
			}
			set
			{
				isHeaded = value;
			}
		}
		private string heading = StringTable.GetEmptyText();
		private bool isHeaded = true;
	}
	public class SizeHolder : ElementCriterion, IDescribable
	{
		public virtual long Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
		private long size = -1L;
	}
	/// <summary>
	/// Holds a DocumentContext that starts null until a setter assigns one.
	/// </summary>
	public class ContextHolder : ElementCriterion, IDescribable
	{
		public virtual DocumentContext Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}
		private DocumentContext context;
	}
	/// <summary>
	/// A summary with a flag that starts true.
	/// </summary>
	public class SummaryToggle : ElementCriterion, IDescribable
	{
		public virtual string Summary
		{
			get
			{
				return summary;
			}
			set
			{
				summary = value;
			}
		}
		public virtual bool IsSummarized
		{
			get
			{
				return isSummarized;
			}
			set
			{
				isSummarized = value;
			}
		}
		private string summary = StringTable.GetEmptyText();
		private bool isSummarized = true;
	}
}
