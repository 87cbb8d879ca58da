/*
 * Builds record and wrapper objects for a model and converts them back out. ModelBuilder's small
 * factories wrap names, owners, points and directions. BuildChartSpec turns a dictionary of named
 * points into a RecordBundle that holds one segment for each pair of neighbouring keys.
 * ResultExtensions goes the other way: ToRangeMap flattens a bundle into a string-keyed segment
 * dictionary, and ToResult derives an orientation frame from an ItemModel's header point and
 * direction. ToRangeMap reads every segment member of the bundle, so BuildChartSpec must have
 * received every key that its twenty segment pairs use.
 */
using System.Linq;
using System;

namespace App.Builders
{
	/// <summary>
	/// Stateless factories; every call constructs and returns a new top-level object.
	/// </summary>
	public static class ModelBuilder
	{
		public static App.Records.LinkedRecord CreateNamedValue(String name, String owner)
		{
			return new App.Records.LinkedRecord(){Name = name, Owner = owner};
		}

		public static App.Wrappers.CenterWrapper CreateReference()
		{
			return new App.Wrappers.CenterWrapper();
		}

		/// <summary>
		/// Packs the point and direction into a DetailedItem through CreateRange and stores it as
		/// Meta. This is the same Summary/State pair that ToResult reads through Header.Meta.
		/// </summary>
		public static App.Wrappers.PositionWrapper CreateBinding(Geometry.Model.Point2 point, Geometry.Model.Vector direction)
		{
			return new App.Wrappers.PositionWrapper(){Meta = CreateRange(point, direction)};
		}

		public static App.Records.RecordList CreateNamedItem(String name)
		{
			return new App.Records.RecordList(){Name = name};
		}

		/// <summary>
		/// Summary receives the point and State the direction. No normalisation happens here, so
		/// the direction keeps whatever length the caller gave.
		/// </summary>
		public static App.Wrappers.DetailedItem CreateRange(Geometry.Model.Point2 point, Geometry.Model.Vector direction)
		{
			return new App.Wrappers.DetailedItem(){Summary = point, State = direction};
		}

		/// <summary>
		/// Each bundle member is filled only when the dictionary holds both keys it needs, and a
		/// missing key leaves that member unset rather than throwing. Junction feeds four segments
		/// (Notes, Keys, Frame, Ranges), so leaving it out leaves all four unset. The points
		/// argument must not be null, because ContainsKey is called on it directly.
		/// </summary>
		public static App.Records.RecordBundle BuildChartSpec(System.Collections.Generic.Dictionary<App.Records.SeriesKey, Geometry.Model.Point2> points)
		{
			App.Records.RecordBundle bundle = new App.Records.RecordBundle();
			// Center is the only member built from a single point, and the only one ToRangeMap
			// leaves out.
			if (points.ContainsKey(App.Records.SeriesKey.Root)) bundle.Center = new App.Wrappers.PositionWrapper(){Position = points[App.Records.SeriesKey.Root]};
			// UpperLeft4 ends this Position segment and starts the Origin segment below. The
			// upper-left keys therefore form a chain 1→2→3→4→5 split across Columns, Groups,
			// Position and Origin.
			if (points.ContainsKey(App.Records.SeriesKey.UpperLeft3) && points.ContainsKey(App.Records.SeriesKey.UpperLeft4)) bundle.Position = new App.Wrappers.ProfiledItem(){Links = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperLeft3], End = points[App.Records.SeriesKey.UpperLeft4]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperRight3) && points.ContainsKey(App.Records.SeriesKey.UpperRight4)) bundle.Cursor = new App.Wrappers.OriginWrapper(){Target = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperRight3], End = points[App.Records.SeriesKey.UpperRight4]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperLeft4) && points.ContainsKey(App.Records.SeriesKey.UpperLeft5)) bundle.Origin = new App.Wrappers.HeaderedTable(){Rows = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperLeft4], End = points[App.Records.SeriesKey.UpperLeft5]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperRight4) && points.ContainsKey(App.Records.SeriesKey.UpperRight5)) bundle.Pivot = new App.Wrappers.Document2(){Entries = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperRight4], End = points[App.Records.SeriesKey.UpperRight5]}};
			if (points.ContainsKey(App.Records.SeriesKey.Root) && points.ContainsKey(App.Records.SeriesKey.Junction)) bundle.Notes = new App.Wrappers.NotedItem(){Notes = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Root], End = points[App.Records.SeriesKey.Junction]}};
			if (points.ContainsKey(App.Records.SeriesKey.Junction) && points.ContainsKey(App.Records.SeriesKey.UpperLeft1)) bundle.Keys = new App.Wrappers.KeyedItem(){Keys = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Junction], End = points[App.Records.SeriesKey.UpperLeft1]}};
			// The keys are checked in a different order from the other lines, but the segment
			// still runs from Junction to UpperRight1, like Keys, which also starts at Junction.
			if (points.ContainsKey(App.Records.SeriesKey.UpperRight1) && points.ContainsKey(App.Records.SeriesKey.Junction)) bundle.Frame = new App.Wrappers.FrameWrapper(){Frame = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Junction], End = points[App.Records.SeriesKey.UpperRight1]}};
			if (points.ContainsKey(App.Records.SeriesKey.Junction) && points.ContainsKey(App.Records.SeriesKey.Base)) bundle.Ranges = new App.Wrappers.RangeSet(){Ranges = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Junction], End = points[App.Records.SeriesKey.Base]}};
			// Base starts both lower chains. LowerLeft1→4 runs through Owners, Cells, Roles and
			// Aliases, and LowerRight1→4 runs through PivotSegment, Labels, Vertex and
			// CursorSegment.
			if (points.ContainsKey(App.Records.SeriesKey.Base) && points.ContainsKey(App.Records.SeriesKey.LowerLeft1)) bundle.Owners = new App.Wrappers.OwnedItem(){Owners = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Base], End = points[App.Records.SeriesKey.LowerLeft1]}};
			if (points.ContainsKey(App.Records.SeriesKey.Base) && points.ContainsKey(App.Records.SeriesKey.LowerRight1)) bundle.PivotSegment = new App.Wrappers.PivotWrapper(){Pivot = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.Base], End = points[App.Records.SeriesKey.LowerRight1]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperLeft1) && points.ContainsKey(App.Records.SeriesKey.UpperLeft2)) bundle.Columns = new App.Wrappers.ColumnSet(){Columns = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperLeft1], End = points[App.Records.SeriesKey.UpperLeft2]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperRight1) && points.ContainsKey(App.Records.SeriesKey.UpperRight2)) bundle.Tags = new App.Wrappers.TaggedItem(){Tags = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperRight1], End = points[App.Records.SeriesKey.UpperRight2]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperLeft2) && points.ContainsKey(App.Records.SeriesKey.UpperLeft3)) bundle.Groups = new App.Wrappers.GroupedItem(){Groups = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperLeft2], End = points[App.Records.SeriesKey.UpperLeft3]}};
			if (points.ContainsKey(App.Records.SeriesKey.UpperRight2) && points.ContainsKey(App.Records.SeriesKey.UpperRight3)) bundle.Axis = new App.Wrappers.AxisWrapper(){Axis = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.UpperRight2], End = points[App.Records.SeriesKey.UpperRight3]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerLeft1) && points.ContainsKey(App.Records.SeriesKey.LowerLeft2)) bundle.Cells = new App.Wrappers.CellSet(){Cells = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerLeft1], End = points[App.Records.SeriesKey.LowerLeft2]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerRight1) && points.ContainsKey(App.Records.SeriesKey.LowerRight2)) bundle.Labels = new App.Wrappers.LabeledItem(){Labels = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerRight1], End = points[App.Records.SeriesKey.LowerRight2]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerLeft2) && points.ContainsKey(App.Records.SeriesKey.LowerLeft3)) bundle.Roles = new App.Wrappers.RoleItem(){Roles = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerLeft2], End = points[App.Records.SeriesKey.LowerLeft3]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerRight2) && points.ContainsKey(App.Records.SeriesKey.LowerRight3)) bundle.Vertex = new App.Wrappers.VertexWrapper(){Vertex = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerRight2], End = points[App.Records.SeriesKey.LowerRight3]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerLeft3) && points.ContainsKey(App.Records.SeriesKey.LowerLeft4)) bundle.Aliases = new App.Wrappers.AliasedItem(){Aliases = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerLeft3], End = points[App.Records.SeriesKey.LowerLeft4]}};
			if (points.ContainsKey(App.Records.SeriesKey.LowerRight3) && points.ContainsKey(App.Records.SeriesKey.LowerRight4)) bundle.CursorSegment = new App.Wrappers.CursorWrapper(){Cursor = new Geometry.Model.Segment(){Start = points[App.Records.SeriesKey.LowerRight3], End = points[App.Records.SeriesKey.LowerRight4]}};
			// Partly filled bundles are returned as they are; an empty dictionary yields a bundle
			// with none of these members set.
			return bundle;
		}
	}

	public static class ResultExtensions
	{
		/// <summary>
		/// Builds a frame at the header's Summary point from its State direction d: side = Z × d,
		/// up = d × side, and back = d × up, which is then reversed; back and up are normalized.
		/// For d = (1,0,0): side = (0,1,0), up = (0,0,1) and d × up = (0,-1,0). If d is parallel to
		/// Z, side is the zero vector, and so are up and back. A null model returns null, but
		/// Header and Meta are not checked.
		/// </summary>
		public static Defaults.Frame ToResult(this App.Models4.ItemModel model)
		{
			if (model == null) return null;
			Geometry.Model.Vector side = Geometry.GeometryExtensions3.CrossProduct(Geometry.Model.Vector.UnitZ, model.Header.Meta.State);
			Geometry.Model.Vector up = Geometry.GeometryExtensions3.CrossProduct(model.Header.Meta.State, side);
			Geometry.Model.Vector back = Geometry.GeometryExtensions3.CrossProduct(model.Header.Meta.State, up);
			back = Geometry.CurveExtensions2.Reverse(back);
			back = Geometry.CurveExtensions2.Normalize(back);
			up = Geometry.CurveExtensions2.Normalize(up);
			return Geometry.CurveFactory.CreateFrame(model.Header.Meta.Summary, back, up);
		}

		/// <summary>
		/// Flattens the twenty segments into a dictionary keyed by StringTable names, leaving out
		/// Center. A null bundle is logged and yields null. Every other member is dereferenced with
		/// no null check, so only a bundle built from a complete point set can be passed.
		/// </summary>
		public static System.Collections.Generic.Dictionary<String, Geometry.Model.Segment> ToRangeMap(this App.Records.RecordBundle bundle)
		{
			if (bundle == null)
			{
				Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullBundleMessage());
				return null;
			}
			// The collection initializer calls Add for each pair. If two of the StringTable key
			// methods returned the same string, construction would throw ArgumentException.
			return new System.Collections.Generic.Dictionary<String, Geometry.Model.Segment>(){{Contouring.Text.StringTable.NotesKey(), bundle.Notes.Notes}, {Contouring.Text.StringTable.KeysKey(), bundle.Keys.Keys}, {Contouring.Text.StringTable.FrameKey(), bundle.Frame.Frame}, {Contouring.Text.StringTable.ColumnsKey(), bundle.Columns.Columns}, {Contouring.Text.StringTable.TagsKey(), bundle.Tags.Tags}, {Contouring.Text.StringTable.GroupsKey(), bundle.Groups.Groups}, {Contouring.Text.StringTable.AxisKey(), bundle.Axis.Axis}, {Contouring.Text.StringTable.PositionKey(), bundle.Position.Links}, {Contouring.Text.StringTable.CursorKey(), bundle.Cursor.Target}, {Contouring.Text.StringTable.OriginKey(), bundle.Origin.Rows}, {Contouring.Text.StringTable.PivotKey(), bundle.Pivot.Entries}, {Contouring.Text.StringTable.RangesKey(), bundle.Ranges.Ranges}, {Contouring.Text.StringTable.OwnersKey(), bundle.Owners.Owners}, {Contouring.Text.StringTable.PivotSegmentKey(), bundle.PivotSegment.Pivot}, {Contouring.Text.StringTable.CellsKey(), bundle.Cells.Cells}, {Contouring.Text.StringTable.RolesKey(), bundle.Roles.Roles}, {Contouring.Text.StringTable.LabelsKey(), bundle.Labels.Labels}, {Contouring.Text.StringTable.VertexKey(), bundle.Vertex.Vertex}, {Contouring.Text.StringTable.AliasesKey(), bundle.Aliases.Aliases}, {Contouring.Text.StringTable.CursorSegmentKey(), bundle.CursorSegment.Cursor}};
		}
	}
}
