using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using App.Strings;

using System.Collections.Generic;
using System.Linq;

using App.Slots;

using Grid = Autodesk.Revit.DB.Grid;
using Line = Autodesk.Revit.DB.Line;
using Transaction = Autodesk.Revit.DB.Transaction;
using KeyHelpers;
using ElementHelpers;

namespace RevitTagging
{
	/// <summary>
	/// Dimensions selected structural columns to the grids in the active plan view.
	/// </summary>
	public static partial class TagExtensions2
	{
		public static void DimensionSelectedGrids(Autodesk.Revit.DB.Document document)
		{
			View view = document.GetActiveView();
			if (!(view is ViewPlan))
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString284(), StringTable.LazyString285());
				return;
			}
			List<Autodesk.Revit.DB.Grid> grids = document.GetAllGrids();

			if (grids.Count == 0)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString286(), StringTable.LazyString287());
				return;
			}

			List<Autodesk.Revit.DB.FamilyInstance> columns = document.GetSelectedFamilyInstances();

			if (columns.Count == 0)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString77(), StringTable.LazyString288());
				return;
			}

			Autodesk.Revit.DB.DimensionType dimensionType = document.GetDimensionTypes().FirstOrDefault(type => type.Name == Fentetor.App.GridDimensionTypeName);
			if (dimensionType == null)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.LazyString289(), StringTable.LazyString290());
				return;
			}

			// Steel columns use point references whatever their shape. Among concrete columns,
			// those with arc edges are treated as round and the rest use vertical edges. Columns
			// of other materials are ignored without notice.
			List<Autodesk.Revit.DB.FamilyInstance> steelColumns = new List<Autodesk.Revit.DB.FamilyInstance>();
			List<Autodesk.Revit.DB.FamilyInstance> roundColumns = new List<Autodesk.Revit.DB.FamilyInstance>();
			List<Autodesk.Revit.DB.FamilyInstance> rectangularColumns = new List<Autodesk.Revit.DB.FamilyInstance>();
			foreach (Autodesk.Revit.DB.FamilyInstance column in columns)
			{
				if (column.StructuralMaterialType == StructuralMaterialType.Steel)
				{
					steelColumns.Add(column);
				}
				else if (column.StructuralMaterialType == StructuralMaterialType.Concrete)
				{
					if (column.HasArcEdges())
					{
						roundColumns.Add(column);
					}
					else
					{
						rectangularColumns.Add(column);
					}
				}
			}

			var intersections = grids.FindGridIntersections();
			List<PointReferenceTag> steelTags = steelColumns.Select(column => new PointReferenceTag(column, intersections)).ToList();
			List<PointReferenceTag> roundTags = roundColumns.Select(column => new PointReferenceTag(column, intersections)).ToList();
			List<VerticalEdgeTag> edgeTags = rectangularColumns.Select(column => new VerticalEdgeTag(column, intersections)).ToList();
			using (Transaction transaction = new Transaction(document, StringTable.LazyString291()))
			{
				transaction.Start();
				// All three column groups are created in one transaction, so a single undo removes
				// them all.
				document.CreateDimensions(view, dimensionType, edgeTags);
				document.CreateDimensions(view, dimensionType, roundTags);
				document.CreateDimensions(view, dimensionType, steelTags);
				transaction.Commit();
			}
		}
		private static List<Autodesk.Revit.DB.FamilyInstance> GetSelectedFamilyInstances(this Autodesk.Revit.DB.Document document)
		{
			List<Autodesk.Revit.DB.FamilyInstance> instances = new List<Autodesk.Revit.DB.FamilyInstance>();
			int structuralColumnsCategory = (int)BuiltInCategory.OST_StructuralColumns;
			foreach (Autodesk.Revit.DB.ElementId id in Fentetor.App.cFe.UiDocument.Selection.GetElementIds())
			{
				Autodesk.Revit.DB.Element element = document.GetElement(id);
				if (element is Autodesk.Revit.DB.FamilyInstance instance)
				{
					// Only instances in the structural column category are kept. Any other
					// selected element is ignored.
					if (instance.Category.Id.GetIntegerValue() == structuralColumnsCategory)
					{
						instances.Add(instance);
					}
				}
			}

			return instances;
		}
	}
}
