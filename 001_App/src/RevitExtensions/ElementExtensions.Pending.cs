// Members of ElementExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
		/// <summary>
		/// Moves a straight analytical line by the family instance's offsets, then trims it by the
		/// start and end extension parameters. Returns null when the pivot curve is missing, a
		/// non-parametric curve is no longer than config.Ratio, or the two offsets differ by more
		/// than config.Ratio. A curve that is not a LineSegment comes back unchanged.
		/// </summary>
		public static Geometry.Curve2 GetAdjustedAnalyticalCurve(this Model.IPivotBinding binding, FamilyInstance instance, Options.ConfigRoot config = null)
		{
			config = Mapping.ModelExtensions.EnsureRoot(config);
			Geometry.Curve2 curve = binding?.Pivot;
			// Parametric curves skip the length test, so only straight or polyline pivots can be
			// rejected for being too short.
			if (curve == null || (!(curve is Geometry.ParametricCurve) && App.Geometry.GeometryExtensions3.LengthDynamic(curve) <= config.Ratio))
			{
				FamilyLoaderExtensions.LogFamilyItemMessage(binding);
				return null;
			}

			Geometry.LineSegment line = curve as Geometry.LineSegment;
			if (line == null)
			{
				FamilyLoaderExtensions.LogFamilyInstanceMessageD(instance);
				return curve;
			}

			App.Contracts3.PairHolder<Geometry.Vector3, Geometry.Vector3> offsets = GetInstanceOffsets(instance);
			// Both offsets are negated, so the line is moved against the offsets that
			// GetInstanceOffsets reports.
			Geometry.Vector3 startOffset = -offsets.First;
			Geometry.Vector3 endOffset = -offsets.Second;
			double startLength = App.Geometry.GeometryExtensions3.Magnitude(startOffset);
			double endLength = App.Geometry.GeometryExtensions3.Magnitude(endOffset);
			// The line is only moved when at least one offset is longer than config.Ratio. Smaller
			// offsets count as zero and leave the line as it is.
			if (startLength > config.Ratio || endLength > config.Ratio)
			{
				// Different start and end offsets would tilt the line rather than shift it, so the
				// element is logged and dropped instead of being rotated.
				if (App.Geometry.GeometryExtensions3.Magnitude(startOffset - endOffset) > config.Ratio)
				{
					Diagnostics.Logger.Error(string.Format(Resources.StringTable.AnalyticalOrientationMessage(), instance.Id));
					return null;
				}

				// Only the Y and Z parts of each offset are used, scaled by the instance's Y and Z
				// basis vectors. The X part is ignored. For example, an offset of (5, 2, 0) with
				// BasisY = (0, 1, 0) moves the end by (0, 2, 0).
				Transform transform = instance.GetTotalTransform();
				Geometry.Vector3 startY = new Geometry.Vector3 { X = transform.BasisY.X * startOffset.Y, Y = transform.BasisY.Y * startOffset.Y, Z = transform.BasisY.Z * startOffset.Y };
				Geometry.Vector3 startZ = new Geometry.Vector3 { X = transform.BasisZ.X * startOffset.Z, Y = transform.BasisZ.Y * startOffset.Z, Z = transform.BasisZ.Z * startOffset.Z };
				Geometry.Vector3 endY = new Geometry.Vector3 { X = transform.BasisY.X * endOffset.Y, Y = transform.BasisY.Y * endOffset.Y, Z = transform.BasisY.Z * endOffset.Y };
				Geometry.Vector3 endZ = new Geometry.Vector3 { X = transform.BasisZ.X * endOffset.Z, Y = transform.BasisZ.Y * endOffset.Z, Z = transform.BasisZ.Z * endOffset.Z };
				line = new Geometry.LineSegment
				{
					First = App.Geometry.GeometryExtensions2.Translate(line.First, startY + startZ),
					Second = App.Geometry.GeometryExtensions2.Translate(line.Second, endY + endZ)
				};
			}

			// The direction is taken after any shift, so the extensions below run along the final
			// line. The 1E-06 value is the tolerance passed to UnitEdgeVector.
			Geometry.Vector3 direction = App.Geometry.GeometryExtensions3.UnitEdgeVector(line, 1E-06);
			// NaN from GetDoubleBuiltInParameter means the value is absent, and that end is then
			// left alone. A positive start value moves First toward Second.
			double startExtension = GetDoubleBuiltInParameter(instance, (BuiltInParameter)(-1152357), true);
			if (!double.IsNaN(startExtension))
				line.First = line.First + direction * startExtension;

			double endExtension = GetDoubleBuiltInParameter(instance, (BuiltInParameter)(-1152358), true);
			// This is subtracted, so a positive end value also pulls Second inward. Both ends
			// shorten the line for positive values.
			if (!double.IsNaN(endExtension))
				line.Second = line.Second - direction * endExtension;
			return line;
		}

		/// <summary>
		/// Returns the active analytical curves merged into chains. Returns null when the host has
		/// no analytical model, or when any merged curve fails the IsNotNearZero filter.
		/// </summary>
		public static List<Geometry.Curve2> GetAnalyticalCurves(this HostObject hostObject, Options.ConfigRoot config = null)
		{
			config = Mapping.ModelExtensions.EnsureRoot(config);
			List<Geometry.Curve2> curves = new List<Geometry.Curve2>();
			Autodesk.Revit.DB.Structure.AnalyticalModel model = hostObject.GetAnalyticalModel();
			if (model == null)
				return null;

			foreach (Curve revitCurve in model.GetCurves(AnalyticalCurveType.ActiveCurves))
			{
				Geometry.Curve2 curve = ElementConverters.ToCurve(revitCurve);
				// Parametric curves are replaced by their tessellated polyline, so the result
				// holds only straight-segment curves.
				if (curve is Geometry.ParametricCurve)
				{
					Diagnostics.Logger.Warn(Resources.StringTable.TessellatedCurveMessage());
					curve = new Geometry.Polyline
					{
						Corners = revitCurve.Tessellate().Select(DelegateCache.PointRecordSelector ??= DelegateCache.SharedInstance.ToPointRecord).ToList()
					};
				}

				curves.Add(curve);
			}

			// Ends closer than 0.000780368637062501 (in model units) are joined into chains before
			// the result is checked.
			curves = App.Geometry.GeometryExtensions.MergeCloseChains(curves, 0.000780368637062501).ConvertAll(DelegateCache.CurveRecordConverter ??= DelegateCache.SharedInstance.ToCurveRecord);
			if (curves.Any(DelegateCache.CurveRecordFilter ??= DelegateCache.SharedInstance.IsNotNearZero))
			{
				FamilyLoaderExtensions.LogHostObjectMessageB(hostObject);
				return null;
			}

			return curves;
		}

		public static Type ResolveElementType(this ProjectInfo projectInfo, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Measurement2);
			}

			return null;
		}

		/// <summary>
		/// Returns null when no rule matches the code. Rules are tried in order and the first match
		/// wins, so moving a category test earlier changes the result for categories that appear in
		/// more than one list.
		/// </summary>
		public static Type ResolveElementType(this FamilyInstance instance, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			string familyName = instance?.Symbol?.FamilyName;
			// Category is dereferenced without a null check, even though instance was null-checked
			// on the line above.
			BuiltInCategory category = (BuiltInCategory)GetIntegerId(instance.Category.Id);
			switch (code)
			{
				case Shared.Codes.CodeB.Code2:
					if (instance.StructuralType != StructuralType.NonStructural && GetCategories(typeof(App.Models3.DataRecord)).Contains(category))
						return typeof(App.Models3.DataRecord);

					break;
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code4:
					// A foundation maps to LedgerEntry only if it is at least as tall as its
					// widest plan side and has no subcomponents. For example, a box 2 wide and 1
					// high returns null.
					if (category == BuiltInCategory.OST_StructuralFoundation)
					{
						// get_BoundingBox(null) gives the model-space box. A null box would throw
						// here.
						BoundingBoxXYZ box = instance.get_BoundingBox(null);
						double width = Math.Max(box.Max.X - box.Min.X, box.Max.Y - box.Min.Y);
						double height = box.Max.Z - box.Min.Z;
						if (height < width)
							return null;

						if (instance.GetSubComponentIds().Count != 0)
							return null;

						return typeof(Model.LedgerEntry);
					}

					if (GetCategories(typeof(Model.RefundRecord)).Contains(category))
						return typeof(Model.RefundRecord);

					if (GetCategories(typeof(Model.ContractRecord)).Contains(category))
						return typeof(Model.ContractRecord);

					// Any structural column matches this rule, whatever its category.
					if (GetCategories(typeof(Model.ShipmentRecord)).Contains(category) || instance.StructuralType == StructuralType.Column)
						return typeof(Model.ShipmentRecord);

					if (GetCategories(typeof(Model.ReportRecord)).Contains(category) ||
						instance.StructuralUsage == StructuralInstanceUsage.Brace || instance.StructuralUsage == StructuralInstanceUsage.HorizontalBracing ||
						instance.StructuralUsage == StructuralInstanceUsage.KickerBracing || instance.StructuralType == StructuralType.Brace)
						return typeof(Model.ReportRecord);

					if (GetCategories(typeof(Model.DocumentRecord)).Contains(category))
						return typeof(Model.DocumentRecord);

					if (GetCategories(typeof(Layout.Rules.RuleSet)).Contains(category))
						return typeof(Layout.Rules.RuleSet);

					// This rule also needs the family name to be listed in config.Templates.
					// config is used without EnsureRoot, so a null config throws when this line is
					// reached.
					if (GetCategories(typeof(x175a18244065e7d5.ComponentNode)).Contains(category) && Mapping.MetadataExtensions.GetPropertyNames(config.Templates, typeof(x175a18244065e7d5.ComponentNode)).Contains(familyName))
						return typeof(x175a18244065e7d5.ComponentNode);

					if (GetCategories(typeof(Reporting.Options.ReportOptions)).Contains(category))
						return typeof(Reporting.Options.ReportOptions);
					break;
				case Shared.Codes.CodeB.Code1:
					if (GetCategories(typeof(Layout.Rules.RuleSet)).Contains(category))
						return typeof(Layout.Rules.RuleSet);

					// Under Code1 every other family instance falls back to Order, so this case
					// never returns null.
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code5:
					if (GetCategories(typeof(App.Network.Edge)).Contains(category))
						return typeof(App.Network.Edge);

					if (GetCategories(typeof(App.Network.Node)).Contains(category))
						return typeof(App.Network.Node);

					break;
			}

			return null;
		}

		public static Type ResolveElementType(this Wall wall, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code2:
					// Under Code2 the element maps to Catalog2 only when this built-in parameter
					// equals 1. Any other value gives null.
					if (GetIntBuiltInParameter(wall, (BuiltInParameter)(-1001596)) == 1)
						return typeof(App.Models3.Catalog2);

					break;
				case Shared.Codes.CodeB.Code5:
					// A wall with a curtain grid maps to NetworkModel, and any other wall maps to
					// Group2.
					if (wall.CurtainGrid != null)
						return typeof(App.Network.NetworkModel);

					return typeof(App.Network.Group2);
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code4:
					return typeof(Model.PaymentRecord);
			}

			return null;
		}

		public static Type ResolveElementType(this Ceiling ceiling, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(x949649992c505442.Workspace);
			}

			return null;
		}

		public static Type ResolveElementType(this Floor floor, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code2:
					// This follows the same rule as walls: Catalog2 only when the parameter equals
					// 1.
					if (GetIntBuiltInParameter(floor, (BuiltInParameter)(-1001954)) == 1)
						return typeof(App.Models3.Catalog2);

					break;
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(Model.OrderRecord);
			}

			return null;
		}

		public static Type ResolveElementType(this RoofBase roof, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code2:
					return typeof(App.Models3.Catalog2);
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(Model.ReceiptRecord);
			}

			return null;
		}

		public static Type ResolveElementType(this CurtainSystem curtainSystem, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
					return typeof(App.Network.NetworkModel);
			}

			return null;
		}

		public static Type ResolveElementType(this SpatialElement spatialElement, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Document2);
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(x949649992c505442.ProjectItemLink);
			}

			return null;
		}

		public static Type ResolveElementType(this EnergyAnalysisSpace space, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code5:
					return typeof(App.Models4.Document2);
			}

			return null;
		}

    }
}
