// Members of GeometryExtensions.8.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing {
	public static partial class GeometryExtensions {



    
		/// <summary>
		/// Each row of every overlay grid is routed on its own. Cells that could not be grouped are
		/// kept in a list per row, together with the grid's target. Rows with no remaining cells
		/// add no entry.
		/// </summary>
		public static PairHolder<List<List<Cell2>>, List<CellList>> SplitIntoGroups(this Document2 document) {
			List<List<Cell2>> groups = new List<List<Cell2>>();
			List<CellList> remainingLists = new List<CellList>();
			foreach (CellGrid grid in document.Overlays) {
				FlagOptions target = grid.Target;
				foreach (List<Cell> row in grid.Rows) {
					PairHolder<List<List<Cell2>>, List<Cell>> routed = Route(row, target, true);
					groups.AddRange(routed.First);
					List<Cell> remaining = routed.Second;
					if (remaining.Any()) {
						remainingLists.Add(new CellList { Cells = remaining, Target = target });
					}
				}
			}

			return new PairHolder<List<List<Cell2>>, List<CellList>> { First = groups, Second = remainingLists };
		}
}
}
