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
using ModelComponents = Model.Components;
using ModelLayout = Model.Layout;

namespace RevitExtensions
{
	public static partial class ElementExtensions
	{
		/// <summary>
		/// Returns null when document is null; otherwise reads the active workset id from the
		/// document's workset table.
		/// </summary>
		public static WorksetId GetActiveWorksetId(this Document document)
		{
			if (document == null)
				return null;

			WorksetTable worksetTable = document.GetWorksetTable();
			return worksetTable.GetActiveWorksetId();
		}

		/// <summary>
		/// Returns null for a null document rather than an empty sequence, so callers must check
		/// for null before enumerating. Otherwise it yields the ids of the worksets a
		/// FilteredWorksetCollector finds in the document.
		/// </summary>
		public static IEnumerable<WorksetId> GetWorksetIds(this Document document)
		{
			if (document == null)
				return null;
			return new FilteredWorksetCollector(document).ToWorksetIds();
		}

		/// <summary>
		/// Flattens nested group lists depth-first and keeps the order of entries. For example,
		/// Groups [A, G(B, C), D], where G is itself a GroupList, yields [A, B, C, D] and logs one
		/// warning for G. Nested lists are never added themselves, only their leaf entries.
		/// </summary>
		public static List<App.Contracts3.IEntity> FlattenGroups(this Model.Ports.GroupList groupList)
		{
			List<App.Contracts3.IEntity> entities = new List<App.Contracts3.IEntity>();
			foreach (App.Contracts3.IEntity entity in groupList.Groups)
			{
				if (entity is Model.Ports.GroupList)
				{
					Diagnostics.Logger.Warn(Resources.StringTable.NestedGroupMessage());
					// Recursion handles nesting of any depth and logs a warning once for each
					// nested list it meets.
					entities.AddRange(FlattenGroups((Model.Ports.GroupList)entity));
				}
				else
					entities.Add(entity);
			}

			return entities;
		}

		/// <summary>
		/// The cast to dynamic makes overload resolution happen at run time on the element's actual
		/// type, so the most derived matching ResolveElementType overload in this class is chosen.
		/// A FamilySymbol, for example, binds to the FamilySymbol overload rather than the
		/// ElementType one. If no overload accepts the runtime type, the binder throws instead of
		/// returning null.
		/// </summary>
		public static Type GetDynamicType(this Element element, Shared.Codes.CodeB code, Options.ConfigRoot config = null) => ResolveElementType((dynamic)element, code, config);

		/// <summary>
		/// This overload and the following ones up to ViewPlan ignore code and config and always
		/// return the same type for their element kind.
		/// </summary>
		public static Type ResolveElementType(this PipeSegment pipeSegment, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Model.Offsets.OffsetOptions);
		}

		public static Type ResolveElementType(this Level level, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(App.Configuration.ValuedSetting);
		}

		public static Type ResolveElementType(this Grid grid, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(App.Configuration.SettingEntry);
		}

		public static Type ResolveElementType(this MultiSegmentGrid grid, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(App.Configuration.SettingEntry);
		}

		public static Type ResolveElementType(this ElementType elementType, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Text.TextValue);
		}

		public static Type ResolveElementType(this GraphicsStyle graphicsStyle, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Text.TextValue);
		}

		public static Type ResolveElementType(this ViewSheet sheet, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Model.Ports.LabelInfo);
		}

		public static Type ResolveElementType(this Viewport viewport, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Model.Ports.PositionInfo);
		}

		public static Type ResolveElementType(this ViewPlan viewPlan, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			return typeof(Model.Ports.ExtendedLabel);
		}
	
		/// <summary>
		/// Maps a family symbol by its category id. The category list tied to INodeInfo is checked
		/// first, then the one tied to PageLayout; null means neither list contains the category.
		/// </summary>
		public static Type ResolveElementType(this FamilySymbol symbol, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			if (GetCategories(typeof(App.Curves.INodeInfo)).Contains((BuiltInCategory)GetIntegerId(symbol.Category.Id))) return typeof(App.Curves.INodeInfo);

			if (GetCategories(typeof(Reporting.Options.PageLayout)).Contains((BuiltInCategory)GetIntegerId(symbol.Category.Id))) return typeof(Reporting.Options.PageLayout);

			return null;
		}

		/// <summary>
		/// Code2 gives one type, and Code1, Code3, Code4 and Code5 share another. Any other code
		/// falls out of the switch and returns null.
		/// </summary>
		public static Type ResolveElementType(this HostObjAttributes attributes, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code2:
					return typeof(Pricing.IEdgeReference);
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code5:
					return typeof(Models.EntryList);
			}

			return null;
		}

		/// <summary>
		/// Surfaces and openings resolve the same way: the four listed codes give Order, and
		/// anything else gives null.
		/// </summary>
		public static Type ResolveElementType(this EnergyAnalysisSurface surface, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code5:
					return typeof(App.Models4.Order);
			}

			return null;
		}

		public static Type ResolveElementType(this EnergyAnalysisOpening opening, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code5:
					return typeof(App.Models4.Order);
			}

			return null;
		}
    
		/// <summary>
		/// On first call, builds a lookup from (element parameter type, return type) to a public
		/// static method. Because methodCache is only created while it is null, later calls return
		/// that same dictionary.
		/// </summary>
		public static Dictionary<System.Tuple<Type, Type>, MethodInfo> GetDescriptorMethodCache()
		{
			if (methodCache == null)
			{
				methodCache = new Dictionary<System.Tuple<Type, Type>, MethodInfo>();
				BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly;
				foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
				{
					// Skips every type that is not abstract-and-not-interface (static classes
					// count as abstract in reflection), and every type whose name differs from the
					// string table entry.
					if (!(!type.IsInterface && type.IsAbstract) || type.Name != Resources.StringTable.GetCachedText471()) continue;

					MethodInfo[] methods = type.GetMethods(flags);
					// The ??= stores the filter delegate in DelegateCache on first use, so it is
					// not re-created for each type.
					foreach (MethodInfo method in methods.Where(DelegateCache.MethodSuffixFilter ??= DelegateCache.SharedInstance.HasMatchingSuffix))
					{
						Type returnType = method.ReturnType;
						// Accepted methods must return an IEntity or a type assignable to
						// IEnumerable<IEntity>.
						if (!typeof(App.Contracts3.IEntity).IsAssignableFrom(returnType) && !typeof(IEnumerable<App.Contracts3.IEntity>).IsAssignableFrom(returnType))
						{
							continue;
						}

						ParameterInfo[] parameters = method.GetParameters();
						// A candidate needs exactly three parameters: an Element-derived type, an
						// Options.ConfigRoot and a Dictionary<string, List<IEntity>>, all checked
						// below.
						if (parameters?.Length != 3) continue;

						Type elementType = parameters[0].ParameterType;
						// A method that takes the base Element and returns plain IEntity is
						// excluded, so only element-specific methods or more specific returns are
						// keyed.
						if (returnType == typeof(App.Contracts3.IEntity) && elementType == typeof(Element))
						{
							continue;
						}

						// Dictionary.Add throws ArgumentException if two methods share the same
						// element type and return type pair, so each such pair must be unique
						// across the scanned classes.
						if (typeof(Element).IsAssignableFrom(elementType) && parameters[1].ParameterType == typeof(Options.ConfigRoot) && parameters[2].ParameterType == typeof(Dictionary<string, List<App.Contracts3.IEntity>>)) methodCache.Add(new System.Tuple<Type, Type>(elementType, returnType), method);
					}
				}
			}

			return methodCache;
		}

		/// <summary>
		/// Builds a box-shaped solid that encloses the element's solids, oriented along the
		/// element's own orientation rather than the model axes.
		/// </summary>
		public static Solid GetTransformedSolid(this Element element, Autodesk.Revit.DB.Options geometryOptions)
		{
			SolidHolder holder = new SolidHolder();
			holder.Transform = GetElementOrientation(element);
			// Each solid passes through the inverse of the orientation transform held in holder,
			// which brings it into the element's local frame, where an axis-aligned box fits the
			// element.
			List<Solid> solids = GetSolids(element, geometryOptions, null).Select(holder.ApplyInverseTransform).ToList();
			BoundingBoxXYZ box = ComputeBoundingBox(solids.Select(DelegateCache.BoundingBoxSelector ??= DelegateCache.SharedInstance.GetBoundingBox3));
			// The box solid is mapped back with the forward transform, so the result sits in model
			// coordinates around the element.
			return SolidUtils.CreateTransformed(ElementConverters.ToSolid(box, null), holder.Transform);
		}

		/// <summary>
		/// This overload and the three MEP overloads after it accept only Code1, Code3 and Code4;
		/// Code5 and any other code return null.
		/// </summary>
		public static Type ResolveElementType(this CableTray cableTray, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
					return typeof(Core.Models.SimplePipe);
			}

			return null;
		}

		public static Type ResolveElementType(this Duct duct, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
					return typeof(Core.Models.ComplexPipe);
			}

			return null;
		}

		public static Type ResolveElementType(this Pipe pipe, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
					return typeof(Core.Models.Segment);
			}

			return null;
		}

		public static Type ResolveElementType(this Wire wire, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code3:
					return typeof(Core.Models.SegmentList);
			}

			return null;
		}
		/// <summary>
		/// Returns the binding's pivot curve, adjusted for the instance's end offsets and end
		/// extension parameters. Returns null when the curve is missing or too short, or when the
		/// two end offsets disagree.
		/// </summary>
		public static Geometry.Curve2 GetAdjustedAnalyticalCurve(this Model.IPivotBinding binding, FamilyInstance instance, Options.ConfigRoot config = null)
		{
			// EnsureRoot supplies a config when none was passed, and config.Ratio then serves as
			// the length tolerance below.
			config = Mapping.ModelExtensions.EnsureRoot(config);
			Geometry.Curve2 curve = binding?.Pivot;
			// Parametric curves skip the length test; any other curve with length at or below
			// Ratio is treated as degenerate.
			if (curve == null || (!(curve is Geometry.ParametricCurve) && App.Geometry.GeometryExtensions3.LengthDynamic(curve) <= config.Ratio))
			{
				FamilyLoaderExtensions.LogFamilyItemMessage(binding);
				return null;
			}

			// Only straight segments are adjusted; other curves are returned as they are.
			Geometry.LineSegment line = curve as Geometry.LineSegment;
			if (line == null)
			{
				FamilyLoaderExtensions.ReportInstanceCount(instance);
				return curve;
			}

			App.Contracts3.PairHolder<Geometry.Vector3, Geometry.Vector3> offsets = GetInstanceOffsets(instance);
			// The offsets are negated before use, so the line moves opposite to what
			// GetInstanceOffsets reports.
			Geometry.Vector3 startOffset = -offsets.First;
			Geometry.Vector3 endOffset = -offsets.Second;
			double startLength = App.Geometry.GeometryExtensions3.Magnitude(startOffset);
			double endLength = App.Geometry.GeometryExtensions3.Magnitude(endOffset);
			// When neither end offset exceeds Ratio, line is still the same object as
			// binding.Pivot (LineSegment must be a reference type, since it is used with as). The
			// extension edits below therefore change the pivot curve itself.
			if (startLength > config.Ratio || endLength > config.Ratio)
			{
				// Both ends must shift by nearly the same vector. If the two offsets differ by
				// more than Ratio, an error is logged and null is returned.
				if (App.Geometry.GeometryExtensions3.Magnitude(startOffset - endOffset) > config.Ratio)
				{
					Diagnostics.Logger.Error(string.Format(Resources.StringTable.AnalyticalOrientationMessage(), instance.Id));
					return null;
				}

				Transform transform = instance.GetTotalTransform();
				// Only the Y and Z parts of each offset are used, mapped to model space through
				// the instance's BasisY and BasisZ; the X part is dropped. With BasisY = (0, 1,
				// 0), BasisZ = (0, 0, 1) and startOffset = (5, 0.5, 0), the start point moves by
				// (0, 0.5, 0).
				Geometry.Vector3 startY = new Geometry.Vector3 { X = transform.BasisY.X * startOffset.Y, Y = transform.BasisY.Y * startOffset.Y, Z = transform.BasisY.Z * startOffset.Y };
				Geometry.Vector3 startZ = new Geometry.Vector3 { X = transform.BasisZ.X * startOffset.Z, Y = transform.BasisZ.Y * startOffset.Z, Z = transform.BasisZ.Z * startOffset.Z };
				Geometry.Vector3 endY = new Geometry.Vector3 { X = transform.BasisY.X * endOffset.Y, Y = transform.BasisY.Y * endOffset.Y, Z = transform.BasisY.Z * endOffset.Y };
				Geometry.Vector3 endZ = new Geometry.Vector3 { X = transform.BasisZ.X * endOffset.Z, Y = transform.BasisZ.Y * endOffset.Z, Z = transform.BasisZ.Z * endOffset.Z };
				line = new Geometry.LineSegment
				{
					First = App.Geometry.GeometryExtensions2.TranslateBy(line.First, startY + startZ),
					Second = App.Geometry.GeometryExtensions2.TranslateBy(line.Second, endY + endZ)
				};
			}

			// The unit direction runs from First to Second, so positive extensions move both ends
			// inward and negative ones lengthen the line. For example, a line from (0,0,0) to
			// (10,0,0) with start 1 and end 2 becomes (1,0,0) to (8,0,0).
			Geometry.Vector3 direction = App.Geometry.GeometryExtensions3.UnitEdgeVector(line, 1E-06);
			// When GetDoubleBuiltInParameter returns NaN, that end is left unchanged.
			double startExtension = GetDoubleBuiltInParameter(instance, (BuiltInParameter)(-1152357), true);
			if (!double.IsNaN(startExtension))
				line.First = line.First + direction * startExtension;

			double endExtension = GetDoubleBuiltInParameter(instance, (BuiltInParameter)(-1152358), true);
			if (!double.IsNaN(endExtension))
				line.Second = line.Second - direction * endExtension;
			return line;
		}
		/// <summary>
		/// Chooses a target type for a family instance from its category, structural type and
		/// usage. Within each code the first matching check wins, so the order of the checks
		/// decides any overlaps.
		/// </summary>
		public static Type ResolveElementType(this FamilyInstance instance, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			config = Mapping.ModelExtensions.EnsureRoot(config);
			string familyName = instance?.Symbol?.FamilyName;
			// The category id is read through instance.Category, so the instance must have a
			// category.
			BuiltInCategory category = (BuiltInCategory)GetIntegerId(instance.Category.Id);
			switch (code)
			{
				case Shared.Codes.CodeB.Code2:
					// Code2 maps only instances whose structural type is not NonStructural and
					// whose category is in the DataRecord list; everything else returns null.
					if (instance.StructuralType != StructuralType.NonStructural && GetCategories(typeof(App.Models3.DataRecord)).Contains(category))
						return typeof(App.Models3.DataRecord);

					break;
				case Shared.Codes.CodeB.Code3:
				case Shared.Codes.CodeB.Code4:
					// Structural foundations are handled before any category list and never fall
					// through to the checks below.
					if (category == BuiltInCategory.OST_StructuralFoundation)
					{
						BoundingBoxXYZ box = instance.get_BoundingBox(null);
						// Width is the larger plan extent of the model bounding box. A 2 by 1 by 3
						// box gives width 2 and height 3 and passes; a 4 by 4 by 1 box is flat and
						// returns null.
						double width = Math.Max(box.Max.X - box.Min.X, box.Max.Y - box.Min.Y);
						double height = box.Max.Z - box.Min.Z;
						if (height < width)
							return null;

						// Foundations with nested subcomponents also return null.
						if (instance.GetSubComponentIds().Count != 0)
							return null;

						return typeof(Model.LedgerEntry);
					}

					if (GetCategories(typeof(Model.RefundRecord)).Contains(category))
						return typeof(Model.RefundRecord);

					if (GetCategories(typeof(Model.ContractRecord)).Contains(category))
						return typeof(Model.ContractRecord);

					// The Column structural type selects ShipmentRecord even outside its
					// categories, but only after the RefundRecord and ContractRecord category
					// checks have failed.
					if (GetCategories(typeof(Model.ShipmentRecord)).Contains(category) || instance.StructuralType == StructuralType.Column)
						return typeof(Model.ShipmentRecord);

					// Bracing is recognised by category, by any of the three brace usages, or by
					// the Brace structural type.
					if (GetCategories(typeof(Model.ReportRecord)).Contains(category) ||
						instance.StructuralUsage == StructuralInstanceUsage.Brace || instance.StructuralUsage == StructuralInstanceUsage.HorizontalBracing ||
						instance.StructuralUsage == StructuralInstanceUsage.KickerBracing || instance.StructuralType == StructuralType.Brace)
						return typeof(Model.ReportRecord);

					if (GetCategories(typeof(Model.DocumentRecord)).Contains(category))
						return typeof(Model.DocumentRecord);

					if (GetCategories(typeof(Layout.Rules.RuleSet)).Contains(category))
						return typeof(Layout.Rules.RuleSet);

					// This rule also needs the family name to be listed in config.Templates.
					// config has been passed through EnsureRoot at the start of the method.
					if (GetCategories(typeof(ModelComponents.ComponentNode)).Contains(category) && Mapping.MetadataExtensions.GetPropertyNames(config.Templates, typeof(ModelComponents.ComponentNode)).Contains(familyName))
						return typeof(ModelComponents.ComponentNode);

					if (GetCategories(typeof(Reporting.Options.ReportOptions)).Contains(category))
						return typeof(Reporting.Options.ReportOptions);
					break;
				case Shared.Codes.CodeB.Code1:
					// Under Code1 every instance gets a type: RuleSet for its categories,
					// otherwise Order.
					if (GetCategories(typeof(Layout.Rules.RuleSet)).Contains(category))
						return typeof(Layout.Rules.RuleSet);

					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code5:
					// Edge categories are checked before Node categories; an instance in neither
					// returns null.
					if (GetCategories(typeof(App.Network.Edge)).Contains(category))
						return typeof(App.Network.Edge);

					if (GetCategories(typeof(App.Network.Node)).Contains(category))
						return typeof(App.Network.Node);

					break;
			}

			return null;
		}
		/// <summary>
		/// Ceilings give Order for Code1 and Workspace for the other three listed codes.
		/// </summary>
		public static Type ResolveElementType(this Ceiling ceiling, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(ModelLayout.Workspace);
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
		/// <summary>
		/// Walls resolve by code; Code2 and Code5 depend on the wall's own data.
		/// </summary>
		public static Type ResolveElementType(this Wall wall, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code2:
					// Code2 yields Catalog2 only when this integer built-in parameter equals 1;
					// any other value breaks out and returns null.
					if (GetIntBuiltInParameter(wall, (BuiltInParameter)(-1001596)) == 1)
						return typeof(App.Models3.Catalog2);

					break;
				case Shared.Codes.CodeB.Code5:
					// A wall with a curtain grid resolves to NetworkModel, and any other wall to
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
		/// <summary>
		/// Floors follow the wall pattern for Code1 and Code2, using their own built-in parameter,
		/// and give OrderRecord for the remaining three codes.
		/// </summary>
		public static Type ResolveElementType(this Floor floor, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Order);
				case Shared.Codes.CodeB.Code2:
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
		/// <summary>
		/// Roofs take Catalog2 for Code2 with no parameter test, unlike walls and floors.
		/// </summary>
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

		/// <summary>
		/// Only Code1 resolves for project info; every other code returns null.
		/// </summary>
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
		/// Spatial elements give Document2 for Code1 and ProjectItemLink for Code3, Code4 and
		/// Code5.
		/// </summary>
		public static Type ResolveElementType(this SpatialElement spatialElement, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			switch (code)
			{
				case Shared.Codes.CodeB.Code1:
					return typeof(App.Models4.Document2);
				case Shared.Codes.CodeB.Code4:
				case Shared.Codes.CodeB.Code5:
				case Shared.Codes.CodeB.Code3:
					return typeof(ModelLayout.ProjectItemLink);
			}

			return null;
		}

		/// <summary>
		/// Energy analysis spaces give Document2 for all four listed codes and null otherwise.
		/// </summary>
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

		/// <summary>
		/// Returns the active analytical curves merged into chains. Returns null when the host has
		/// no analytical model, or when any merged curve passes the IsNotNearZero filter (is left open).
		/// </summary>
		public static List<Geometry.Curve2> GetAnalyticalCurves(this HostObject hostObject, Options.ConfigRoot config = null)
		{
			config = Mapping.ModelExtensions.EnsureRoot(config);
			List<Geometry.Curve2> curves = new List<Geometry.Curve2>();
			Autodesk.Revit.DB.Structure.AnalyticalModel model = hostObject.GetAnalyticalModel();
			if (model == null)
				return null;

			// Only the active analytical curves are read, each converted to one curve before
			// merging.
			foreach (Curve revitCurve in model.GetCurves(AnalyticalCurveType.ActiveCurves))
			{
				Geometry.Curve2 curve = ElementConverters.ToCurveData(revitCurve);
				// Parametric curves are replaced with a polyline through the points returned by
				// Revit's Tessellate, and a warning is logged for each one.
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

			// Curves whose ends lie within the fixed tolerance are joined into chains, and each
			// chain is converted back to a curve record. The returned list may therefore hold
			// fewer curves than were read.
			curves = App.Geometry.GeometryExtensions.MergeCloseChains(curves, 0.000780368637062501).ConvertAll(DelegateCache.CurveRecordConverter ??= DelegateCache.SharedInstance.ToCurveRecord);
			if (curves.Any(DelegateCache.CurveRecordFilter ??= DelegateCache.SharedInstance.IsNotNearZero))
			{
				FamilyLoaderExtensions.ReportHostGuard(hostObject);
				return null;
			}

			return curves;
		}
}
}
