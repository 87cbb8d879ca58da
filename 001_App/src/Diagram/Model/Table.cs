/*
 * Holds table layout data as an EntityBase: three flags, three Vector3 and three Pose values, an
 * alignment kind, box and polyline lists, a Matrix4x4 and a Vector3 array.
 */
using System.Collections.Generic;
using App.Contracts3;
using Geometry;

namespace Diagram.Model {
		public partial class Table : EntityBase {
				public virtual bool IsEnabled { get; set; } = false;
				public virtual bool IsVisible { get; set; } = false;
				public virtual bool IsLocked { get; set; } = false;
				public virtual Vector3 Header { get; set; } = null;
				public virtual Vector3 Footer { get; set; } = null;
				public virtual Vector3 Border { get; set; } = null;
				public virtual Pose Left { get; set; } = null;
				public virtual Pose Right { get; set; } = null;
				public virtual Pose Center { get; set; } = null;
				public virtual SharedKindI Alignment { get; set; } = SharedKindI.Kind0;
				/// <summary>
				/// Rows, Cells and Rules start null, unlike Notes and Columns, which start as empty
				/// lists.
				/// </summary>
				public virtual List<BoundingBox> Rows { get; set; } = null;
				public virtual List<Polyline> Cells { get; set; } = null;
				public virtual List<Polyline> Rules { get; set; } = null;
				public virtual List<Polyline> Notes { get; set; } = new List<Polyline>();
				public virtual List<BoundingBox> Columns { get; set; } = new List<BoundingBox>();
				public virtual Matrix4x4 Summary { get; set; } = null;
				/// <summary>
				/// Starts as an empty array, not null, so Length is 0 until set.
				/// </summary>
				public virtual Vector3[] Items { get; set; } = new Vector3[0];
		}
}
