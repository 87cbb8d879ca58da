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
		public static WorksetId GetActiveWorksetId(this Document document)
		{
			if (document == null)
				return null;

			WorksetTable worksetTable = document.GetWorksetTable();
			return worksetTable.GetActiveWorksetId();
		}

		public static IEnumerable<WorksetId> GetWorksetIds(this Document document)
		{
			if (document == null)
				return null;
			return new FilteredWorksetCollector(document).ToWorksetIds();
		}

		/// <summary>
		/// Expands nested GroupList entries recursively, keeping order. A warning is logged for
		/// each nested list. A cycle of groups would recurse without end.
		/// </summary>
		public static List<App.Contracts3.IEntity> FlattenGroups(this Model.Ports.GroupList groupList)
		{
			List<App.Contracts3.IEntity> entities = new List<App.Contracts3.IEntity>();
			foreach (App.Contracts3.IEntity entity in groupList.Groups)
			{
				if (entity is Model.Ports.GroupList)
				{
					Diagnostics.Logger.Warn(Resources.StringTable.NestedGroupMessage());
					entities.AddRange(FlattenGroups((Model.Ports.GroupList)entity));
				}
				else
					entities.Add(entity);
			}

			return entities;
		}

		/// <summary>
		/// The dynamic cast picks the most specific ResolveElementType overload at run time from
		/// the element's real type, for example Wall rather than Element.
		/// </summary>
		public static Type GetDynamicType(this Element element, Shared.Codes.CodeB code, Options.ConfigRoot config = null) => ResolveElementType((dynamic)element, code, config);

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
	
		public static Type ResolveElementType(this FamilySymbol symbol, Shared.Codes.CodeB code, Options.ConfigRoot config = null)
		{
			if (GetCategories(typeof(App.Curves.INodeInfo)).Contains((BuiltInCategory)GetIntegerId(symbol.Category.Id))) return typeof(App.Curves.INodeInfo);

			if (GetCategories(typeof(Reporting.Options.PageLayout)).Contains((BuiltInCategory)GetIntegerId(symbol.Category.Id))) return typeof(Reporting.Options.PageLayout);

			return null;
		}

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
		/// Builds, once, a cache of public static converter methods keyed by (element parameter
		/// type, return type). Later calls return the same dictionary without scanning again.
		/// Duplicate keys make Add throw.
		/// </summary>
		public static Dictionary<System.Tuple<Type, Type>, MethodInfo> GetDescriptorMethodCache()
		{
			if (methodCache == null)
			{
				methodCache = new Dictionary<System.Tuple<Type, Type>, MethodInfo>();
				BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly;
				foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
				{
					// Only abstract, non-interface types pass this test (static classes count as
					// abstract), and only when their name matches the cached string.
					if (!(!type.IsInterface && type.IsAbstract) || type.Name != Resources.StringTable.GetCachedText471()) continue;

					MethodInfo[] methods = type.GetMethods(flags);
					foreach (MethodInfo method in methods.Where(DelegateCache.MethodSuffixFilter ??= DelegateCache.SharedInstance.HasMatchingSuffix))
					{
						Type returnType = method.ReturnType;
						// A method is kept only if it returns an IEntity or an
						// IEnumerable<IEntity>.
						if (!typeof(App.Contracts3.IEntity).IsAssignableFrom(returnType) && !typeof(IEnumerable<App.Contracts3.IEntity>).IsAssignableFrom(returnType))
						{
							continue;
						}

						ParameterInfo[] parameters = method.GetParameters();
						if (parameters?.Length != 3) continue;

						Type elementType = parameters[0].ParameterType;
						// The general Element to IEntity overload is skipped so it never becomes a
						// cache entry.
						if (returnType == typeof(App.Contracts3.IEntity) && elementType == typeof(Element))
						{
							continue;
						}

						// The signature must be (Element subtype, ConfigRoot, Dictionary<string,
						// List<IEntity>>). Any other three-parameter method is ignored.
						if (typeof(Element).IsAssignableFrom(elementType) && parameters[1].ParameterType == typeof(Options.ConfigRoot) && parameters[2].ParameterType == typeof(Dictionary<string, List<App.Contracts3.IEntity>>)) methodCache.Add(new System.Tuple<Type, Type>(elementType, returnType), method);
					}
				}
			}

			return methodCache;
		}

		/// <summary>
		/// Returns the element's oriented bounding box as a solid. The solids are brought into the
		/// element's local frame, boxed there, and the box is moved back out. This gives a box
		/// aligned to the element rather than to the world axes.
		/// </summary>
		public static Solid GetTransformedSolid(this Element element, Autodesk.Revit.DB.Options geometryOptions)
		{
			SolidHolder holder = new SolidHolder();
			holder.Transform = GetElementOrientation(element);
			List<Solid> solids = GetSolids(element, geometryOptions, null).Select(holder.ApplyInverseTransform).ToList();
			BoundingBoxXYZ box = ComputeBoundingBox(solids.Select(DelegateCache.BoundingBoxSelector ??= DelegateCache.SharedInstance.GetBoundingBox3));
			return SolidUtils.CreateTransformed(ElementConverters.ToSolid(box, null), holder.Transform);
		}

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
}
}
