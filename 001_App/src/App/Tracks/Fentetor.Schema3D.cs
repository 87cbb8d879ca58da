/*
 * Plain data classes built on EntityBase, each exposing its state through virtual properties over
 * privately initialized fields. TrackData and TrackGroup also satisfy IEntryList by routing its
 * Entries member to one of their own lists, so code holding either through that interface reads
 * and replaces the same list the class exposes under its own name. No method here does work beyond
 * storing and returning values.
 */
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;

using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace App.Tracks
{
	public class TrackData : App.Contracts3.EntityBase, IEntryList
	{
		/// <summary>
		/// Explicit implementation: IEntryList.Entries and Entries2 share one field, so assigning
		/// through either replaces the list seen by both.
		/// </summary>
		List<SeriesRecord> IEntryList.Entries { get => Entries2; set => Entries2 = value; }

		virtual public List<SeriesRecord> Entries2 {
			get => entries2;
			set => entries2 = value;
		}

		/// <summary>
		/// Starts at -1 from the field initializer, a value that is not a valid zero-based position
		/// in any list.
		/// </summary>
		virtual public int SelectedIndex {
			get => selectedIndex;
			set => selectedIndex = value;
		}

		virtual public double Weight {
			get => weight;
			set => weight = value;
		}

		virtual public List<double> Samples {
			get => samples;
			set => samples = value;
		}

		virtual public bool IsEnabled {
			get => isEnabled;
			set => isEnabled = value;
		}


		/// <summary>
		/// Backing fields are hidden from the debugger so only the properties appear when an
		/// instance is inspected.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<SeriesRecord> entries2 = new List<SeriesRecord>();

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		int selectedIndex = -1;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		double weight = default;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<double> samples = new List<double>();

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		bool isEnabled = default;
	}

	/// <summary>
	/// Adds no members of its own; its state comes from EntityBase and whatever the listed
	/// interfaces require.
	/// </summary>
	public class SessionState : App.Contracts3.EntityBase, IClusterOptions, App.Contracts3.IEntity, App.Contracts3.IRecord
	{
	}

	public class ReaderState : App.Contracts3.EntityBase, IClusterOptions, App.Contracts3.IEntity, App.Contracts3.IRecord
	{
	}

	public class WriterState : App.Contracts3.EntityBase, IClusterOptions, App.Contracts3.IEntity, App.Contracts3.IRecord
	{
	}

	public class SampleSet : App.Contracts3.EntityBase, IClusterOptions, App.Contracts3.IEntity, App.Contracts3.IRecord
	{
		/// <summary>
		/// The list starts empty rather than null, so a fresh instance can be appended to without
		/// first assigning a list.
		/// </summary>
		virtual public List<double> Values {
			get => values;
			set => values = value;
		}


		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<double> values = new List<double>();
	}

	public class PrioritizedItem : App.Contracts3.Attribute2, App.Contracts3.IRecord
	{
		/// <summary>
		/// Defaults to -1 through its field initializer, as TrackData.SelectedIndex does.
		/// </summary>
		virtual public int Priority {
			get => priority;
			set => priority = value;
		}


		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		int priority = -1;
	}

	public class TrackGroup : App.Contracts3.EntityBase, IEntryList
	{
		/// <summary>
		/// Here IEntryList.Entries maps to Nodes and not to Extras2, so callers using the interface
		/// never reach the Extras2 list.
		/// </summary>
		List<SeriesRecord> IEntryList.Entries { get => Nodes; set => Nodes = value; }

		virtual public List<SeriesRecord> Nodes {
			get => nodes;
			set => nodes = value;
		}

		/// <summary>
		/// Holds TrackData instances, each carrying its own entry list separate from this group's
		/// Nodes.
		/// </summary>
		virtual public List<TrackData> Groups {
			get => groups;
			set => groups = value;
		}

		virtual public List<SeriesRecord> Extras2 {
			get => extras2;
			set => extras2 = value;
		}


		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<SeriesRecord> nodes = new List<SeriesRecord>();

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<TrackData> groups = new List<TrackData>();

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		List<SeriesRecord> extras2 = new List<SeriesRecord>();
	}
}
