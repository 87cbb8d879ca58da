/*
 * Plain data classes, all deriving from EntityBase, that hold a label, a direction value, a flag,
 * measured vectors or numbers and, in most of them, a list of child entries. Each public property
 * is virtual or an override and simply reads or writes one private field, so the field
 * initializers set what a fresh instance reports. The classes that implement ISeriesHolder expose
 * their children as an EntityList typed to match that interface argument. Label2 and Series
 * implement ICounted and can be referenced from the pairs in Series. Nothing here validates,
 * copies or links values; callers set and read the properties directly.
 */
using System;
using System.Collections.Generic;
using Geometry;
using App.Contracts3;
using App.Models3;

namespace App.Profiles2
{
	public partial class ValueCell: EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// Weight and the two bounds carry SettingProfile attributes while Label, Items, Mode and
		/// IsEnabled do not; the attributes add no logic to the getters or setters.
		/// </summary>
		[App.Settings2.SettingProfile05]
		public virtual double Weight { get => m_weight; set => m_weight = value; } // Offset, ft, from 1st card end to connecta

		[App.Settings2.SettingProfile01]
		public virtual Vector3 MinBound { get => m_minBound; set => m_minBound = value; }	// Pickup # 1
		
		[App.Settings2.SettingProfile01]
		public virtual Vector3 MaxBound { get => m_maxBound; set => m_maxBound = value; }	// Pickup # 2

		/// <summary>
		/// Label starts null, so a Label2 must be assigned before reading its Description or Index
		/// through this property.
		/// </summary>
		public virtual Label2 Label { get => m_label; set => m_label = value; }	// Termination description
		
		/// <summary>
		/// Items starts as an empty list, so a new instance never returns null here, but the setter
		/// accepts any value, including null, and replaces the list rather than merging into it.
		/// </summary>
		public virtual EntityList<DataRecord> Items { get => m_items; set => m_items = value; }	// Cords

		public virtual Direction Mode { get => m_mode; set => m_mode = value; }	// Hotel connecta type

		public virtual bool IsEnabled { get => m_isEnabled; set => m_isEnabled = value; }	// Both ends powered:

		/// <summary>
		/// Weight starts at 0 and both bounds at freshly constructed vectors, so two new instances
		/// never share a bound vector object.
		/// </summary>
		private double m_weight = 0;

		private Vector3 m_minBound = new Vector3();

		private Vector3 m_maxBound = new Vector3();

		private Label2 m_label;

		private EntityList<DataRecord> m_items = new EntityList<DataRecord>();

		private Direction m_mode = Direction.None;

		private bool m_isEnabled = false;
	}

	public partial class ValueRecord : EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// ValueRecord has ValueCell's shape without the bounds: one number, a label, a value list,
		/// a direction and a flag, with the same defaults of 0, empty list, Direction.None and
		/// false.
		/// </summary>
		[App.Settings2.SettingProfile01]
		public virtual double Scale { get => m_scale; set => m_scale = value; }

		public virtual Label2 Label { get => m_label; set => m_label = value; }

		public virtual EntityList<DataRecord> Values { get => m_values; set => m_values = value; } // Cords

		public virtual Direction Kind { get => m_kind; set => m_kind = value; } // Hotel connector type

		public virtual bool IsVisible { get => m_isVisible; set => m_isVisible = value; } // Powered

		private double m_scale = 0;

		private Label2 m_label;

		private EntityList<DataRecord> m_values = new EntityList<DataRecord>();

		private Direction m_kind = Direction.None;

		private bool m_isVisible = false;
	}

	public partial class RangeCell : EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// Origin12 and Extent use SettingProfile02 and SettingProfile15, the same pairing
		/// BoundedCell and KeyedBinding use for their paired vectors.
		/// </summary>
		[App.Settings2.SettingProfile02]
		public virtual Vector3 Origin12 { get => m_origin; set => m_origin = value; } // Measurement 1

		[App.Settings2.SettingProfile15]
		public virtual Vector3 Extent { get => m_extent; set => m_extent = value; } // Measurement 2

		public virtual Label2 Label { get => m_label; set => m_label = value; } // Description of voice and data cabling structure

		public virtual EntityList<DataRecord> Entries { get => m_entries; set => m_entries = value; } // Cords

		public virtual Direction Mode { get => m_mode; set => m_mode = value; } // Hotel connections 

		public virtual bool IsActive { get => m_isActive; set => m_isActive = value; } // Powered

		private Vector3 m_origin = new Vector3();

		private Vector3 m_extent = new Vector3();

		private Label2 m_label;

		private EntityList<DataRecord> m_entries = new EntityList<DataRecord>();

		private Direction m_mode = Direction.None;

		private bool m_isActive = false;
	}

	public partial class RangeRecord : EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// Ratio is the only attributed member of RangeRecord; Mode starts at Direction.None and
		/// IsLocked at false.
		/// </summary>
		[App.Settings2.SettingProfile33]
		public virtual double Ratio { get => m_ratio; set => m_ratio = value; } // length

		public virtual Label2 Label { get => m_label; set => m_label = value; } // Description of model cords 

		public virtual EntityList<DataRecord> Samples { get => m_samples; set => m_samples = value; } // Cord(s)

		public virtual Direction Mode { get => m_mode; set => m_mode = value; }

		public virtual bool IsLocked { get => m_isLocked; set => m_isLocked = value; } // Powered 

		private double m_ratio = 0;

		private Label2 m_label;

		private EntityList<DataRecord> m_samples = new EntityList<DataRecord>();

		private Direction m_mode = Direction.None;

		private bool m_isLocked = false;
	}

	public partial class BoundedCell: EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// BoundedCell keeps two independent vector pairs, Start/End and Anchor/Pivot, plus two
		/// plain numbers, Offset and Length; nothing here derives Length from the vectors, so they
		/// can disagree unless callers keep them in step.
		/// </summary>
		public virtual double Offset { get => m_offset; set => m_offset = value; } // Offset

		[App.Settings2.SettingProfile02]
		public virtual Vector3 Start { get => m_start; set => m_start = value; }

		[App.Settings2.SettingProfile15]
		public virtual Vector3 End { get => m_end; set => m_end = value; }

		public virtual double Length { get => m_length; set => m_length = value; } // Offset

		[App.Settings2.SettingProfile02]
		public virtual Vector3 Anchor { get => m_anchor; set => m_anchor = value; }

		[App.Settings2.SettingProfile15]
		public virtual Vector3 Pivot { get => m_pivot; set => m_pivot = value; }

		public virtual Label2 Label { get => m_label; set => m_label = value; } // Description of voice and data cabling

		public virtual EntityList<DataRecord> Points { get => m_points; set => m_points = value; } // Cords

		public virtual Direction Alignment2 { get => m_alignment; set => m_alignment = value; } // Hotel connections

		public virtual bool IsClosed { get => m_isClosed; set => m_isClosed = value; } // Powered 

		public virtual bool IsSelected { get => m_isSelected; set => m_isSelected = value; }

		private double m_offset = 0;

		private Vector3 m_start = new Vector3();

		private Vector3 m_end = new Vector3();

		private double m_length = 0;

		private Vector3 m_anchor = new Vector3();

		private Vector3 m_pivot = new Vector3();

		private Label2 m_label;

		private EntityList<DataRecord> m_points = new EntityList<DataRecord>();

		private Direction m_alignment = Direction.None;

		private bool m_isClosed = false;

		/// <summary>
		/// IsSelected is the only flag in this file that starts true; every other bool field here
		/// starts false, explicitly or by default.
		/// </summary>
		private bool m_isSelected = true;
	}

	public partial class KeyedCell: EntityBase, IDirected, IEntity, IRecord
	{
		public virtual Label2 Label { get => m_label; set => m_label = value; }	// Description

		/// <summary>
		/// m_mode and m_isReady below have no initializer, so they take the language defaults
		/// (false for the flag, the zero value of Direction for the mode) instead of the explicit
		/// Direction.None used by most classes here.
		/// </summary>
		public virtual Direction Mode { get => m_mode; set => m_mode = value; }   // Hotel connection

		public virtual bool IsReady { get => m_isReady; set => m_isReady = value; } // Powered?

		[App.Settings2.SettingProfile24]
		public virtual Vector3 Bounds { get => m_bounds; set => m_bounds = value; } // Offset, in., RVACC, FVACC will be set to offset 

		/// <summary>
		/// Formatter starts null and is a single Polyline, not a series; KeyedCell is the only
		/// record type here without a child list.
		/// </summary>
		public virtual Polyline Formatter { get => m_formatter; set => m_formatter = value; }

		private Label2 m_label;

		private Direction m_mode;

		private bool m_isReady;

		private Vector3 m_bounds = new Vector3();

		private Polyline m_formatter = null;
	}

	/// <summary>
	/// Binding2 pairs a NodeGroup target with a Polyline formatter, both null until assigned; it is
	/// not partial and implements none of the interfaces the other classes carry.
	/// </summary>
	public class Binding2: EntityBase
	{
		public virtual NodeGroup Target { get => m_target; set => m_target = value; }

		public virtual Polyline Formatter { get => m_formatter; set => m_formatter = value; }

		private NodeGroup m_target = null;

		private Polyline m_formatter = null;
	}

	public partial class KeyedBinding : EntityBase, ISeriesHolder<IFilled>, IEntity, IRecord, IDirected
	{
		public virtual Label2 Label { get => m_label; set => m_label = value; } // Description

		public virtual Direction Mode { get => m_mode; set => m_mode = value; } // Hotel connection

		public virtual bool IsReady { get => m_isReady; set => m_isReady = value; } // Powered

		[App.Settings2.SettingProfile02]
		public virtual Vector3 Minimum { get => m_minimum; set => m_minimum = value; } // Measurement 1

		[App.Settings2.SettingProfile02]
		public virtual Vector3 Maximum { get => m_maximum; set => m_maximum = value; } // Measurement 1

		[App.Settings2.SettingProfile15]
		public virtual Vector3 Padding { get => m_padding; set => m_padding = value; } // Measurement 2

		[App.Settings2.SettingProfile15]
		public virtual Vector3 Margin { get => m_margin; set => m_margin = value; } // Measurement 2

		/// <summary>
		/// Layout starts null and must be assigned before use, while the four vectors above start
		/// as new Vector3 instances.
		/// </summary>
		public virtual LineSegment Layout { get => m_layout; set => m_layout = value; } // Single offset direction

		/// <summary>
		/// Entries holds IFilled items, matching the ISeriesHolder&lt;IFilled&gt; argument, whereas
		/// the other holders in this file hold DataRecord or EntityBase.
		/// </summary>
		public virtual EntityList<IFilled> Entries { get => m_entries; set => m_entries = value; } // Towers

		private Label2 m_label;

		private Direction m_mode;

		private bool m_isReady;

		private Vector3 m_minimum = new Vector3();

		private Vector3 m_maximum = new Vector3();

		private Vector3 m_padding = new Vector3();

		private Vector3 m_margin = new Vector3();

		private LineSegment m_layout = null; // Single offset direction

		private EntityList<IFilled> m_entries = new EntityList<IFilled>();
	}

	public partial class Sequence: EntityBase, ISeriesHolder<EntityBase>, IEntity, IRecord, IDirected
	{
		/// <summary>
		/// A new Sequence reports Origin13 as (0, 0, -1) rather than the default-constructed vector
		/// the other classes start with.
		/// </summary>
		public virtual Vector3 Origin13 { get => m_origin; set => m_origin = value; } // Cable Deployment Slack env='lower_clearence'

		public virtual Label2 Label { get => m_label; set => m_label = value; } // Description

		/// <summary>
		/// Children is typed EntityBase, so a Sequence can hold any class in this file, including
		/// another Sequence, giving a tree whose depth nothing here limits.
		/// </summary>
		public virtual EntityList<EntityBase> Children { get => m_children; set => m_children = value; } // Sub tasks

		public virtual Direction Mode { get => m_mode; set => m_mode = value; } // Hotel connections

		public virtual bool IsVisible { get => m_isVisible; set => m_isVisible = value; } // Powered 

		private Vector3 m_origin = new Vector3{X = 0,Y = 0,Z = -1};

		private Label2 m_label;

		private EntityList<EntityBase> m_children = new EntityList<EntityBase>();

		private Direction m_mode = Direction.None;

		private bool m_isVisible = false;
	}

	public partial class Label2: EntityBase, ICounted, IEntity, IRecord
	{
		/// <summary>
		/// Description overrides the EntityBase member and is stored only in m_description, which
		/// starts null, so a new Label2 returns null until it is set.
		/// </summary>
		public override string Description { get => m_description; set => m_description = value; }

		public virtual Category2 Kind { get => m_kind; set => m_kind = value; }

		/// <summary>
		/// Index starts at 0 and Kind at Category2.None; neither is checked against the other.
		/// </summary>
		public virtual int Index { get => m_index; set => m_index = value; } // Qty

		private Category2 m_kind = Category2.None;

		private int m_index = 0;

		private string m_description;
	}

	public partial class Series: EntityBase, ICounted, IEntity, IRecord
	{
		public override string Description { get => m_description; set => m_description = value; }

		/// <summary>
		/// Each pair links a double to an ICounted item, which can be a Label2 or another Series
		/// since both implement ICounted; a Tuple cannot be changed in place, so updating a number
		/// means replacing the list entry.
		/// </summary>
		public virtual List<Tuple<double,ICounted>> Pairs { get => m_pairs; set => m_pairs = value; }

		/// <summary>
		/// Rank starts at 0 and is not tied to how many pairs the list holds.
		/// </summary>
		public virtual int Rank { get => m_rank; set => m_rank = value; }

		private List<Tuple<double,ICounted>> m_pairs = new List<Tuple<double,ICounted>>();

		private int m_rank = 0;

		private string m_description;
	}
}
