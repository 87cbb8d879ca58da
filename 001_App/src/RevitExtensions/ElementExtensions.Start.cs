// The members of ElementExtensions that the start (Geometry5, ElementSelection, RevitHelpers,
// RevitLinkSelection) calls, with the members and fields they need.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;
using App.Contracts3;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Categorization;
using Mapping;
using ConfigRoot = Options.ConfigRoot;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static ForgeTypeId GetDefaultUnit(this global::Autodesk.Revit.DB.ForgeTypeId spec)
        {
            // A spec that cannot be measured has no unit, so the result is null.
            if (!UnitUtils.IsMeasurableSpec(spec)) return null;

            var rd = UnitUtils.GetValidUnits(spec);

            // Units are chosen in priority order: first a directly supported unit, then a mapped
            // substitute, then a rounded feet or inch unit, and finally General with a warning.
            // Within each stage, the first match in the order returned by GetValidUnits wins.
            foreach (ForgeTypeId unit in rd)
            {
                if (SupportedUnits.Contains(unit))
                    return unit;
            }

            foreach (var key in rd)
            {
                if (forgeTypeMap.ContainsKey(key))
                    return forgeTypeMap[key];
            }

            // Matching is done on lower-cased TypeId substrings, so the test does not depend on
            // the casing of the identifier.
            List<ForgeTypeId> roundUnits = rd.Where(x =>
                x.TypeId.ToLower().Contains("round") &&
                (x.TypeId.ToLower().Contains("feetdfractionalinches") ||
                 x.TypeId.ToLower().Contains("inches"))).ToList();
            if (roundUnits.Count > 0)
            {
                var rdUnit = roundUnits.First();
                Logger.Info(String.Concat(StringTable.UnitMessagePrefix(), LabelUtils.GetLabelForSpec(spec), StringTable.UnitMessageMiddle(), LabelUtils.GetLabelForUnit(rdUnit), StringTable.UnitMessageSuffix()));
                return rdUnit;
            }
            Logger.Warn(String.Concat(StringTable.UnitMessagePrefix(), LabelUtils.GetLabelForSpec(spec), StringTable.UnitFallbackSuffix()));
            return UnitTypeId.General;
        }

        public static Dictionary<BuiltInCategory, string> GetCategoryLabels()
        {
            // The labels are built lazily on first use. There is no locking, so concurrent first
            // calls may each rebuild the dictionary.
            if (CategoryNames == null) 
                InitializeCategoryLabels();
            return CategoryNames;
        }

        private static void InitializeCategoryLabels()
        {
            CategoryNames = new Dictionary<BuiltInCategory, string>();
            foreach (ElementCategory category in Enum.GetValues(typeof(ElementCategory)))
            {
                // Names that do not parse to a valid BuiltInCategory give the default value and
                // are skipped. Two names that map to the same category would make Add throw.
                BuiltInCategory enumVal = Logger.ParseEnum<BuiltInCategory>(category.ToString());
                if (enumVal != default(BuiltInCategory))
                    CategoryNames.Add(enumVal, MemberExtensions.ToEnumDisplayName(category, false));
            }
        }

        public static PairHolder<Guid, Guid> GetCloudIdPair(this Document doc)
        {
            // Only cloud models have these identifiers; local or server files return null.
            if (doc.IsModelInCloud)
            {
                var cloudPath = doc.GetCloudModelPath();
               return new PairHolder<Guid, Guid> { First = cloudPath.GetProjectGUID(), Second = cloudPath.GetModelGUID() };
            }
            return null;
        }

        /// <summary>
        /// Accepts either a type or an instance. Families and elements without a valid type give
        /// null.
        /// </summary>
        public static string GetFamilyAndTypeName(this Element element)
        {
            if (element == null) return null;
            if (element is Family) return null;
            if (!(element is ElementType elementType))
            {
                var typeId = element.GetTypeId();
                if (typeId == null || typeId == ElementId.InvalidElementId) return null;
                elementType = element.Document.GetElement(typeId) as ElementType;
            }
            if (elementType == null) return null;
            return Mapping.MetadataExtensions.FormatWith(elementType.FamilyName, elementType.Name);
        }

	public static string GetDisplayLabel(this ParameterType parameterType)
	{
		return LabelUtils.GetLabelFor(parameterType);
	}

	public static string GetDisplayLabel(this ForgeTypeId specTypeId)
	{
		if (specTypeId != null)
		{
			return LabelUtils.GetLabelForSpec(specTypeId);
		}
		return null;
	}

	public static string GetDisplayLabel(this ForgeTypeId unitTypeId, bool useSymbol)
	{
		if (unitTypeId == null || !UnitUtils.IsUnit(unitTypeId))
		{
			return null;
		}
		if (useSymbol)
		{
			// These two units get fixed labels from the string table instead of the API symbol
			// lookup.
			if (unitTypeId == UnitTypeId.FeetFractionalInches)
			{
				return StringTable.Text1703();
			}
			if (unitTypeId == UnitTypeId.FractionalInches)
			{
				return StringTable.Text142();
			}
			// Symbols with an empty type id stand for "no symbol" and are skipped. If none remain,
			// no label is returned.
			List<ForgeTypeId> list = FormatOptions.GetValidSymbols(unitTypeId).Where((ForgeTypeId symbol) => !string.IsNullOrEmpty(symbol.TypeId)).ToList();
			if (list.Count == 0)
			{
				return null;
			}
			return LabelUtils.GetLabelForSymbol(list.First());
		}
		return LabelUtils.GetLabelForUnit(unitTypeId);
	}

	public static bool IsNotMappedType(this Type type)
	{
		return !DerivedElementTypes.Values.Any((Type[] types) => types.Contains(type));
	}

	public static bool IsYesNoParameter(this Parameter parameter)
	{
		return parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo;
	}

        public static RevitLinkInstance FindLinkInstanceOfActiveDocument(this Document document)
        {
            return document != null ? FindLinkInstanceTo(document, GetHostDocument(document)) : null;
        }

        public static string GetLinkDisplayName(this RevitLinkInstance linkInstance)
        {
            string displayName;
            var linkType = linkInstance.Document.GetElement(linkInstance.GetTypeId()) as RevitLinkType;
            // A loaded link gives its document title; an unloaded local link gives its file name
            // without extension; anything else falls back to the instance name.
            if (linkType.GetLinkedFileStatus() == LinkedFileStatus.Loaded)
            {
                displayName = linkInstance.GetLinkDocument().Title;
            }
            else if (linkType.IsFromLocalPath())
            {
                ModelPath modelPath = linkType.GetExternalFileReference().GetPath();
                string userVisiblePath = ModelPathUtils.ConvertModelPathToUserVisiblePath(modelPath);
                displayName = System.IO.Path.GetFileNameWithoutExtension(userVisiblePath);
            }
            else
            {
                displayName = linkInstance.Name;
            }

            return displayName;
        }

        public static IEnumerable<ElementId> GetLinkedElementIdsInView(this View view, RevitLinkInstance linkInstance, List<ElementFilter> filters = null)
        {
            if (view == null || linkInstance == null)
            {
                // Null input gives null, while an unsupported view type gives an empty list;
                // callers must handle both.
                return null;
            }

            if (!(view is ViewPlan) && !(view is View3D) && !(view is ViewSection))
            {
                Logger.LogWarning(StringTable.UnsupportedViewMessage());
                return new List<ElementId>();
            }

            Document linkDocument = linkInstance.GetLinkDocument();
            Solid viewVolume = GetViewVolumeInLinkSpace(view, linkInstance);
            var solidFilter = new ElementIntersectsSolidFilter(viewVolume);
            // Spatial elements are tested by their centre point inside the view volume, separate
            // from the solid intersection filter, and are added to the result afterwards.
            List<ElementId> spatialElementIds = GetSpatialElementIdsInSolid(linkDocument, viewVolume);
            List<ElementId> result;
            if (filters == null)
            {
                result = new FilteredElementCollector(linkDocument).WherePasses(solidFilter).WhereElementIsNotElementType().ToElementIds().ToList();
                result.AddRange(spatialElementIds);
            }
            else
            {
                var anyFilter = new LogicalOrFilter(filters);
                var combinedFilter = new LogicalAndFilter(anyFilter, solidFilter);
                result = new FilteredElementCollector(linkDocument).WherePasses(combinedFilter).WhereElementIsNotElementType().ToElementIds().ToList();
                foreach (ElementId spatialElementId in spatialElementIds)
                {
                    // Spatial elements must still pass at least one of the caller's filters, but
                    // not the solid filter, since they were already chosen by centre point.
                    if (anyFilter.PassesFilter(linkDocument, spatialElementId))
                    {
                        result.Add(spatialElementId);
                    }
                }
            }

            return result;
        }

        public static RevitLinkInstance FindLinkInstanceTo(this Document linkedDocument, Document hostDocument)
        {
            var pathFilter = new LinkDocumentPathFilter();
            pathFilter.HostDocument = linkedDocument;
            if (pathFilter.HostDocument == null)
            {
                Logger.LogError(StringTable.NullDocumentMessage());
                return null;
            }

            if (hostDocument == null)
            {
                Logger.LogError(StringTable.NullHostDocumentMessage());
                return null;
            }

            if (pathFilter.HostDocument.PathName == hostDocument.PathName)
            {
                Logger.LogWarning(StringTable.SameDocumentMessagePrefix() + pathFilter.HostDocument.PathName + StringTable.SameDocumentMessageSuffix());
                return null;
            }

            RevitLinkInstance linkInstance = new FilteredElementCollector(hostDocument).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().FirstOrDefault(pathFilter.MatchesLinkPath);
            if (linkInstance == null)
            {
                Logger.LogError(StringTable.LinkNotFoundMessagePrefix() + pathFilter.HostDocument.PathName + StringTable.LinkNotFoundMessageSuffix());
            }

            return linkInstance;
        }

        private static Solid GetViewVolumeInLinkSpace(this View view, RevitLinkInstance linkInstance)
        {
            Solid viewSolid = GetViewSolid(view, true);
            Transform linkTransform = linkInstance.GetTotalTransform();
            if (linkTransform.IsIdentity)
            {
                return viewSolid;
            }

            // The view solid is in host coordinates; the inverse link transform brings it into the
            // link's own coordinates so it can filter the link document. The identity case skips
            // making a copy.
            return SolidUtils.CreateTransformed(viewSolid, linkTransform.Inverse);
        }

        private static List<ElementId> GetSpatialElementIdsInSolid(Document document, Solid solid)
        {
            List<SpatialElement> spatialElements = new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).ToElements().Cast<SpatialElement>().ToList();
            var ids = new List<ElementId>();
            foreach (SpatialElement spatialElement in spatialElements)
            {
                if (IntersectsPointSolid(GetCenterPoint(spatialElement, false), solid))
                {
                    ids.Add(spatialElement.Id);
                }
            }

            return ids;
        }

        public static string GetStringParameter(this Element element, string parameterName)
        {
            return GetParameterDisplayValue(element.LookupParameter(parameterName));
        }

        /// <summary>
        /// A negative id is read as a built-in parameter. A non-negative id is looked up as a
        /// ParameterElement, and the label is null if none is found.
        /// </summary>
        public static string GetParameterLabel(this Document document, long id) { var label = id < 0 ? LabelUtils.GetLabelFor((BuiltInParameter)(int)id) : (document.GetElement(ElementConverters.ToElementId(id)) as ParameterElement)?.Name;
        return label; }

        /// <summary>
        /// Converts a Revit ElementId to a long value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static long GetIntegerId(this ElementId value)
        {
            return value.IntegerValue;
        }

        /// <summary>
        /// Gets the display unit type from the spectype id requested.
        /// </summary>
        /// <param name="p_specTypeId"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static ForgeTypeId GetDocumentUnitTypeId(this ForgeTypeId p_specTypeId, Document doc)
        {
            // Only measurable specs have document format options. Other specs, and null, give
            // null.
            if (p_specTypeId != null && UnitUtils.IsMeasurableSpec(p_specTypeId))
                return doc.GetUnits().GetFormatOptions(p_specTypeId).GetUnitTypeId();
            return null;
        }

        /// <summary>
        /// Gets the parameter data from the elements specified in the enumerable. 
        /// </summary>
        /// <param name="elements">IEnumerable of elements</param>
        /// <returns></returns>
        public static HashSet<long> GetParameterIdsByType(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            if (elements == null || elements.Any() == false) return output;
            Document doc = elements.FirstOrDefault().Document;
            // Grouping by type id only splits the work into batches. The union of all groups gives
            // the same set as a single pass.
            Dictionary<ElementId, List<Element>> elementsGroupedByTypeId = elements
                .GroupBy(e => e.GetTypeId())
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (KeyValuePair<ElementId, List<Element>> kvp in elementsGroupedByTypeId)
            {
                List<Element> eList = kvp.Value;

                output.UnionWith(eList.CollectParameterIds());
            }
            return output;
        }

        /// <summary>
        /// Gets the unit of a parameter.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static string GetParameterUnitTypeName(this Parameter p)
        {
            // Only double parameters carry a unit. All other storage types give null.
            if (p.StorageType == StorageType.Double)
                return GetUnitTypeName(p.GetUnitTypeId());
            return null;
        }

        /// <summary>
        /// Gets the parameter data from the element types of the elements specified in the enumerable. 
        /// </summary>
        /// <param name="elements">IEnumerable of elements</param>
        /// <returns></returns>
        public static HashSet<long> GetTypeAndInstanceIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            if (elements == null || elements.Any() == false) return output;
            Document doc = elements.FirstOrDefault().Document;
            Dictionary<ElementId, List<Element>> elementsGroupedByTypeId = elements
                .GroupBy(e => e.GetTypeId())
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (KeyValuePair<ElementId, List<Element>> kvp in elementsGroupedByTypeId)
            {
                List<Element> eList = kvp.Value;
                // The id is narrowed to int to rebuild the ElementId. Values beyond int range
                // would not round-trip.
                IEnumerable<Element> types = eList.GetTypeIds().Select(id => doc.GetElement(new ElementId((int)id)));

                output.UnionWith(types.CollectParameterIds());
            }
            return output;
        }

        /// <summary>
        /// Gets the elementId values of the Element Types of the provided element enumerable.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static HashSet<long> GetTypeIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            foreach (var e in elements)
            {
                long ElementIdValue = e.GetTypeId().GetIntegerId();
                // -1 is the invalid element id, which elements without a type return. It is left
                // out so that no lookup is made for it.
                if (ElementIdValue != -1L)
                    output.Add(ElementIdValue);
            }
            return output;
        }

        /// <summary>
        /// Gets the label of the unitType.
        /// </summary>
        /// <param name="p_unitTypeId"></param>
        /// <returns></returns>
        public static string GetUnitTypeName(this ForgeTypeId p_unitTypeId)
        {
            if (UnitIdsByNameCache == null) LoadUnitTypes();
            if (UnitIdsByNameCache.ContainsValue(p_unitTypeId))
                return UnitIdsByNameCache.Where(d => d.Value == p_unitTypeId).FirstOrDefault().Key;
            return null;
        }

        /// <summary>
        /// Gets the corresponding UnitTypeId
        /// </summary>
        /// <param name="p_unitTypeId"></param>
        /// <returns></returns>
        public static ForgeTypeId ToForgeTypeId2(this string p_unitTypeId)
        {
            // The name-to-unit cache is filled lazily on first use and shared by both lookups.
            if (UnitIdsByNameCache == null) LoadUnitTypes();
            // Blank input returns null without logging. A non-blank name that is not in the cache
            // is logged and also returns null.
            if (!string.IsNullOrWhiteSpace(p_unitTypeId))
            {
                if (UnitIdsByNameCache.ContainsKey(p_unitTypeId))
                    return UnitIdsByNameCache[p_unitTypeId];
                Logger.ErrorDataAdd(StringTable.UnitLabelNotFound() + p_unitTypeId + StringTable.DefaultLabelAssigned());
            }
            return null;
        }

        private static void LoadUnitTypes()
        {
            // Dossier exporting is paused while the cache is built by reflection and resumed
            // afterwards. An exception inside the loop would skip the resume.
            Logger.BeginCapture(false, true, true);
            UnitIdsByNameCache = new Dictionary<string, ForgeTypeId>();
            // Every static UnitTypeId property that yields a ForgeTypeId is keyed by its property
            // name. That name is the label that ToForgeTypeId2 accepts and GetUnitTypeName
            // returns.
            foreach (PropertyInfo pi in typeof(UnitTypeId).GetProperties())
            {
                ForgeTypeId ft = pi.GetValue(null) as ForgeTypeId;
                if (ft != null)
                    UnitIdsByNameCache.Add(pi.Name, ft);
            }
            Logger.EndCapture();
        }

        /// <summary>
        /// Gets the elementId values of the parameters of the provided element enumerable.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        private static HashSet<long> CollectParameterIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            HashSet<string> checkFamilyTypes = new HashSet<string>();
            foreach (Element el in elements)
            {
                // Element types are handled once per family name. Later types of an already seen
                // family are skipped, on the assumption that their parameter ids match. Instances
                // are never skipped.
                if (el is ElementType elType)
                {
                    string checkString = elType.FamilyName;
                    if (checkFamilyTypes.Contains(checkString))
                    {
                        continue;
                    }
                    checkFamilyTypes.Add(checkString);
                }
                foreach (Parameter p in el.ParametersMap)
                {
                    output.Add(p.Id.GetIntegerId());
                }
            }
            return output;
        }

		public static double GetDisplayUnitScale(this ForgeTypeId spec)
		{
			if(spec == null || !UnitUtils.IsMeasurableSpec(spec)) return 1;
			string key = spec.TypeId;
			if(!ValueCache.ContainsKey(key)) ValueCache.Add(key, UnitUtils.ConvertFromInternalUnits(1,GetDefaultUnit(spec)));
			return ValueCache[key];
		}

		public static string GetParameterDisplayValue(this Parameter parameter)
		{
			if(parameter != null && parameter.HasValue)
			{
				switch (parameter.StorageType)
				{
					case StorageType.Double:
						return parameter.AsValueString();
					case StorageType.Integer:
						if(IsYesNoParameter(parameter) || GetNonEmptyDataType(parameter.Definition) == null) return parameter.AsValueString();
						return parameter.AsInteger().ToString();
					case StorageType.String:
						return parameter.AsString();
					case StorageType.ElementId:
						return parameter.AsValueString();
				}
			}
			return null;
		}

		public static ForgeTypeId ToForgeTypeId(this string name)
		{
			if(UnitIdsByName == null) LoadSpecTypeIds();
			if(!string.IsNullOrWhiteSpace(name))
			{
				if(UnitIdsByName.ContainsKey(name)) return UnitIdsByName[name];
				Logger.Warning("String '" + name + "' couldn't be converted to a Revit Forge Type ID.");
			}
			return null;
		}

		public static Type GetMappedBaseType(this Type type)
		{
			foreach(var entry in DerivedElementTypes)
			{
				if(entry.Value.Any(t => t == type)) return entry.Key;
			}
			return type;
		}

		private static void LoadSpecTypeIds()
		{
			Logger.BeginCapture(true,true,true);
			UnitIdsByName = new Dictionary<string, ForgeTypeId>();
			foreach(PropertyInfo property in typeof(SpecTypeId).GetProperties())
			{
				ForgeTypeId spec = property.GetValue(null) as ForgeTypeId;
				if(spec != null) UnitIdsByName.Add(property.Name,spec);
			}
			Logger.EndCapture();
		}

        private static Dictionary<string, ForgeTypeId> UnitIdsByNameCache = null;

        private static Dictionary<string, double> ValueCache = new Dictionary<string, double>();

        private static Dictionary<string, ForgeTypeId> UnitIdsByName = null;

        /// <summary>
        /// Lists known subclasses for each base Revit class. It is one level deep; for example,
        /// ModelLine is reached from CurveElement only through ModelCurve.
        /// </summary>
        public static readonly Dictionary<Type, Type[]> DerivedElementTypes = new Dictionary<Type, Type[]>()
        {
            { typeof(CurveElement), new Type[] { typeof(CurveByPoints), typeof(DetailCurve), typeof(ModelCurve), typeof(SymbolicCurve), typeof(AreaReinforcementCurve) } },
            { typeof(DetailCurve), new Type[] { typeof(DetailArc), typeof(DetailEllipse), typeof(DetailLine), typeof(DetailNurbSpline) } },
            { typeof(Element), new Type[] { typeof(CombinableElement) } },
            { typeof(FamilyInstance), new Type[] { typeof(AnnotationSymbol), typeof(Mullion), typeof(Panel) } },
            { typeof(FamilySymbol), new Type[] { typeof(RoomTagType), typeof(AnnotationSymbolType), typeof(SpaceTagType), typeof(TrussType), typeof(AreaTagType) } },
            { typeof(HostedSweep), new Type[] { typeof(Fascia), typeof(Gutter), typeof(SlabEdge) } },
            { typeof(ModelCurve), new Type[] { typeof(ModelArc), typeof(ModelEllipse), typeof(ModelHermiteSpline), typeof(ModelLine), typeof(ModelNurbSpline) } },
            { typeof(SpatialElement), new Type[] { typeof(Room), typeof(Area), typeof(Space) } },
            { typeof(SpatialElementTag), new Type[] { typeof(AreaTag), typeof(RoomTag), typeof(SpaceTag) } }
        };

        private static Dictionary<BuiltInCategory, string> CategoryNames = null;

        /// <summary>
        /// Fixed set of metric and general units. Lookups against this array depend on exact
        /// ForgeTypeId equality.
        /// </summary>
        private static readonly ForgeTypeId[] SupportedUnits = {
            UnitTypeId.Meters,
            UnitTypeId.SquareMeters,
            UnitTypeId.CubicMeters,
            UnitTypeId.Joules,
            UnitTypeId.PascalsPerMeter,
            UnitTypeId.Watts,
            UnitTypeId.WattsPerSquareMeter,
            UnitTypeId.Pascals,
            UnitTypeId.Celsius,
            UnitTypeId.MetersPerSecond,
            UnitTypeId.CubicMetersPerSecond,
            UnitTypeId.Amperes,
            UnitTypeId.Kilograms,
            UnitTypeId.Volts,
            UnitTypeId.Hertz,
            UnitTypeId.Lux,
            UnitTypeId.CandelasPerSquareMeter,
            UnitTypeId.Candelas,
            UnitTypeId.Lumens,
            UnitTypeId.Newtons,
            UnitTypeId.NewtonsPerMeter,
            UnitTypeId.NewtonMeters,
            UnitTypeId.PascalSeconds,
            UnitTypeId.InverseDegreesCelsius,
            UnitTypeId.NewtonMetersPerMeter,
            UnitTypeId.WattsPerSquareMeterKelvin,
            UnitTypeId.WattsPerCubicMeter,
            UnitTypeId.LumensPerWatt,
            UnitTypeId.SquareMeterKelvinsPerWatt,
            UnitTypeId.JoulesPerKelvin,
            UnitTypeId.MetersPerSecondSquared,
            UnitTypeId.MetersToTheFourthPower,
            UnitTypeId.MetersToTheSixthPower,
            UnitTypeId.Radians,
            UnitTypeId.RadiansPerSecond,
            UnitTypeId.Seconds,
            UnitTypeId.WattsPerMeterKelvin,
            UnitTypeId.OhmMeters,
            UnitTypeId.KelvinInterval,
            UnitTypeId.KilogramsPerCubicMeter,
            UnitTypeId.KilogramsPerMeter,
            UnitTypeId.KilogramsPerSquareMeter,
            UnitTypeId.JoulesPerKilogramDegreeCelsius,
            UnitTypeId.NewtonsPerSquareMeter,
            UnitTypeId.General
        };

        /// <summary>
        /// Maps a unit to the unit it is replaced by, for example Millimeters to Meters and Kelvin
        /// to Celsius. Percentage maps to Fixed, which is not itself in SupportedUnits.
        /// </summary>
        private static readonly Dictionary<ForgeTypeId, ForgeTypeId> forgeTypeMap = new Dictionary<ForgeTypeId, ForgeTypeId>()
        {
            { UnitTypeId.Currency, UnitTypeId.General },
            { UnitTypeId.Kelvin, UnitTypeId.Celsius },
            { UnitTypeId.Percentage, UnitTypeId.Fixed },
            { UnitTypeId.SquareMetersPerMeter, UnitTypeId.Meters },
            { UnitTypeId.Millimeters, UnitTypeId.Meters }
        };

        /// <summary>
        /// Returns the datatype of the definition, or null if it has none.
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        public static ForgeTypeId GetNonEmptyDataType(this Definition definition)
        {
            var p = definition?.GetDataType();
            // An empty or whitespace TypeId is normalised to null, so callers only need one null
            // check.
            if (String.IsNullOrWhiteSpace(p?.TypeId)) p = null;

            return p;
        }

        /// <summary>
        /// For linked document returns document from current view. Needs for relative element search purposes.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static Document GetHostDocument(this Document document)
        {
            // A document that is not linked is returned unchanged, with a warning logged.
            if (!document.IsLinked)
            {
                Logger.Warning(StringTable.NotLinkedDocumentText());

                return document;
            }

            // For linked doc only
            UIApplication uiApplication = new UIApplication(document.Application);

            // For a linked document the active UI document is returned, so the result depends on
            // the current UI state.
            return uiApplication.ActiveUIDocument.Document;
        }

        public static Solid GetViewSolid(this View v, bool createBoundaryForView3D = false)
        {
            if (v is null) return null;
            //Get crop boundary
            Solid cropBoundary = v.GetCropRegionSolid(createBoundaryForView3D);

            // Check for 3D view and adjust boundary
            if (v is View3D)
            {
                View3D view3D = (View3D)v;
                // A section box is used only while it is active in the view.
                Solid sectionBox = view3D.IsSectionBoxActive ? ElementConverters.ToSolid(view3D.GetSectionBox(), null) : null;
                //See if boundries overlap
                if (cropBoundary == null)  //There was no crop, return section box
                    cropBoundary = sectionBox;
                else if (sectionBox != null) //There was some crop, intersect section box with crop
                    BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(cropBoundary,
                        sectionBox, BooleanOperationsType.Intersect); //No else statement, just return crop
            }
            return cropBoundary;
        }

        private static Solid GetCropRegionSolid(this View v, bool createBoundaryForView3D)
        {
            if (v.CropBoxActive) //There is some crop
            {
                ViewCropRegionShapeManager vsm = v.GetCropRegionShapeManager();
                IList<CurveLoop> clo = vsm.GetCropShape();
                if (clo is null || clo.Count == 0) return null;
                // The crop curves are moved onto the plane at the start of the view's depth line.
                // They are then extruded along that line for its full length.
                Line viewNormal = GetViewSectionLine(v);
                Plane pl = Plane.CreateByNormalAndOrigin(viewNormal.Direction, viewNormal.GetEndPoint(0));
                // Tessellation turns arcs into straight chords, so the crop solid follows a
                // polygonal approximation of the crop shape.
                List<List<XYZ>> crv1 = clo.Select(c => c.TessellateCurveLoop()).ToList();
                //Adjust height
                foreach (List<XYZ> ptc in crv1)
                {
                    for (int i = 0; i < ptc.Count; i++)
                    {
                        ptc[i] = PointTransforms.ProjectOntoPlane(ptc[i], pl);
                    }
                }
                // Each point list is rebuilt as straight segments. The index (i + 1) % Count joins
                // the last point back to the first, so every loop is closed.
                clo = crv1.Select(x => CurveLoop.Create(Enumerable.Range(0, x.Count).Select(i => (Curve)Line.CreateBound(x[i], x[(i + 1) % x.Count])).ToList())).ToList();
                return GeometryCreationUtilities.CreateExtrusionGeometry(clo, viewNormal.Direction, viewNormal.Length);
            }
            else //return default 
            {
                // With no active crop, a default solid is built only when requested, and only for
                // plan, section and 3D views.
                return createBoundaryForView3D ? v.GetPlanOrSectionSolid() : null;
            }
        }

        public static Boolean IntersectsPointSolid(this XYZ ba, Solid bb)
        {
            return ContainsPoint(bb, ba, 1e-06);
        }

        public static XYZ GetCenterPoint(this Element element, bool spatialList = false)
        {
            if (element == null)
                return null;

            XYZ bestLocation = null;

            FamilyInstance fi = element as FamilyInstance;

            if (fi != null)
            {
                // A spatial calculation point is used only when the caller asks for it and the
                // family has one. Location point comes next, then the curve midpoint, then the
                // bounding box centre.
                if (spatialList && fi.HasSpatialElementCalculationPoint)
                    bestLocation = (fi).GetSpatialElementCalculationPoint();
            }

            if (bestLocation == null && element.Location is LocationPoint)
            {
                bestLocation = ((LocationPoint)element.Location)?.Point;
            }
            else
            if (bestLocation == null && element.Location is LocationCurve)
            {
                Curve curve = ((LocationCurve)element.Location)?.Curve;
                // The curve is evaluated at the normalized parameter 0.5, which is its midpoint.
                bestLocation = curve?.Evaluate(.5, true);
            }

            if (bestLocation == null)
            {
                BoundingBoxXYZ box = GetCombinedBoundingBox(element, (Transform)null);

                if (box != null)
                    bestLocation = (box.Max + box.Min) / 2;
            }

            return bestLocation;
        }

        private sealed class LinkDocumentPathFilter
        {
            public Autodesk.Revit.DB.Document HostDocument;
            public LinkDocumentPathFilter() {
            }
            /// <summary>
            /// An unloaded link has no document, so its path becomes null and is compared as null
            /// against the host path.
            /// </summary>
            internal bool MatchesLinkPath(Autodesk.Revit.DB.RevitLinkInstance ba) => ba.GetLinkDocument()?.PathName == this.HostDocument.PathName;
        }

	public static bool ContainsPoint(this Element element, XYZ point, ConfigRoot tolerances)
	{
		if (point == null || element == null)
		{
			return false;
		}
		tolerances = ModelExtensions.EnsureRoot(tolerances);
		double tolerance = tolerances.Ratio;
		// The cheap bounding-box test runs first, so solid geometry is only built for points that
		// could be inside.
		BoundingBoxXYZ boundingBox = element.get_BoundingBox(null);
		if (boundingBox == null || !boundingBox.ContainsPoint(point, tolerance))
		{
			return false;
		}
		return GetSolids(element, new Autodesk.Revit.DB.Options(), tolerances).Any((Solid solid) => solid.ContainsPoint(point, tolerance));
	}

	public static bool ContainsPoint(this Solid solid, XYZ point, double tolerance = 1E-06)
	{
		// Solids with near-zero volume are rejected, so empty or degenerate geometry never
		// contains anything.
		if (point == null || solid == null || solid.Volume < tolerance)
		{
			return false;
		}
		// Each probe is a 2-unit line through the point along one axis. The point is inside if it
		// lies, within tolerance, on one of the segments the solid keeps. Trying three axes gives
		// each direction a chance when another probe only grazes a face.
		SolidCurveIntersectionOptions solidCurveIntersectionOptions = new SolidCurveIntersectionOptions
		{
			ResultType = SolidCurveIntersectionMode.CurveSegmentsInside
		};
		XYZ[] axes = new XYZ[3] { XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ };
		foreach (XYZ axis in axes)
		{
			Line lineBound = Line.CreateBound(point - axis, point + axis);
			SolidCurveIntersection solidCurveIntersection = solid.IntersectWithCurve(lineBound, solidCurveIntersectionOptions);
			if (solidCurveIntersection == null)
			{
				continue;
			}
			for (int j = 0; j < solidCurveIntersection.SegmentCount; j++)
			{
				Curve curveSegment = solidCurveIntersection.GetCurveSegment(j);
				IntersectionResult intersectionResult = curveSegment.Project(point);
				if (intersectionResult != null && intersectionResult.Distance <= tolerance)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool ContainsPoint(this BoundingBoxXYZ box, XYZ point, double tolerance = 1E-06)
	{
		if (point == null || box == null)
		{
			return false;
		}
		XYZ max = box.Max;
		XYZ min = box.Min;
		return point.X >= min.X - tolerance && point.X <= max.X + tolerance && point.Y >= min.Y - tolerance && point.Y <= max.Y + tolerance && point.Z >= min.Z - tolerance && point.Z <= max.Z + tolerance;
	}

        public static BoundingBoxXYZ GetCombinedBoundingBox(this IEnumerable<Element> revitElements, Transform transform = null)
        {
            if (revitElements == null)
            {
                Logger.Error(StringTable.Text1744());
                return null;
            }

            Autodesk.Revit.DB.Options options = new Autodesk.Revit.DB.Options();
            options.DetailLevel = ViewDetailLevel.Fine; // Coarse, Medium or Fine
            options.ComputeReferences = false;
            options.IncludeNonVisibleObjects = false;

            // Fine detail is used so the box follows the most detailed solids. Non-visible
            // geometry is left out.
            return ComputeBoundingBox(revitElements.SelectMany(x => x.GetSolids(options, null)), transform);
        }

        public static BoundingBoxXYZ GetCombinedBoundingBox(this Element revitElement, Transform transform = null)
            => new List<Element>() { revitElement }.GetCombinedBoundingBox(transform);

        /// <summary>
        /// Returns a bound line across the depth a view cuts through. For a plan view it is a
        /// vertical line at the origin between the two elevations from GetPlanViewElevations. For
        /// any other view it is the line through the centre of the crop box along its depth axis.
        /// Line.CreateBound throws if the two ends coincide, for example a plan view whose two
        /// elevations are equal.
        /// </summary>
        private static Line GetViewSectionLine(this View view) {
            if (view is ViewPlan)
            {
                var levels = GetPlanViewElevations(view as ViewPlan);
                // First and Second are used as the lower and upper Z. Their order is kept as
                // given, so the line's direction follows GetPlanViewElevations.
                return Line.CreateBound(new XYZ(0, 0, levels.First), new XYZ(0, 0, levels.Second));
            }
            else {
                // Midpoint of the crop box in its own local coordinates. The line passes through
                // the centre of the crop region and keeps only the depth extent.
                var cropPointMid = (view.CropBox.Min + view.CropBox.Max) / 2;
                // The upper end sits at the crop box's maximum Z in local coordinates.
                var cropPoint = new XYZ(cropPointMid.X, cropPointMid.Y, view.CropBox.Max.Z);
                XYZ cropPoint2;
                // When far clipping is 0, the crop box depth is not used. The lower point is then
                // placed DefaultBottomOffset below the crop origin, so the line still has length.
                if (GetIntBuiltInParameter(view, BuiltInParameter.VIEWER_BOUND_FAR_CLIPPING) == 0)
                    cropPoint2 = new XYZ(cropPointMid.X, cropPointMid.Y, -DefaultBottomOffset);
                else
                    cropPoint2 = new XYZ(cropPointMid.X, cropPointMid.Y, view.CropBox.Min.Z);
                // The lower point is the first endpoint and the upper point the second, so the
                // line runs upward. Both points are built in crop-box coordinates and are mapped
                // to model coordinates by the crop box transform.
                return Line.CreateBound(view.CropBox.Transform.OfPoint(cropPoint2), view.CropBox.Transform.OfPoint(cropPoint));
            }
        }

        public static List<XYZ> TessellateCurveLoop(this CurveLoop cl)
        {
            // Returns null, not an empty list, for a missing or empty loop. Callers must check for
            // null before using the result.
            if (cl is null || cl.Count() == 0)
            {
                Logger.DebugAdd(StringTable.EmptyCurveLoop());
                return null;
            }
            // Each curve's last tessellated point equals the next curve's first, so it is dropped
            // to avoid duplicate points at the joins. For example, two curves that each tessellate
            // to 3 points give 4 points here.
            List<XYZ> AllPointsDupeBorders = new List<XYZ>();
            foreach (Curve c in cl)
            {
                IList<XYZ> list = c.Tessellate();
                // A curve that tessellates to no points adds nothing, and Take(-1) is never
                // reached.
                if (list.Count != 0)
                    AllPointsDupeBorders.AddRange(list.Take(list.Count - 1));
            }
            // On a closed loop the start point already stands for the final end point. An open
            // loop would otherwise lose its last vertex, so it is added back. In the example above
            // that makes 5 points.
            if (cl.IsOpen())
                AllPointsDupeBorders.Add(cl.Last().GetEndPoint(1));
            return AllPointsDupeBorders;
        }

        private static Solid GetPlanOrSectionSolid(this View v)
        {
            //Decide what default solid to return
            ViewPlan vp = v as ViewPlan;
            if (vp != null) //return a wide box between the plan elevations
            {
                // A plan gets a box that spans LargeValueThreshold horizontally, bounded by the
                // plan's lower and upper elevations.
                PairHolder<double, double> minmaxZ = GetPlanViewElevations(vp);
                BoundingBoxXYZ bb = new BoundingBoxXYZ()
                {
                    Min = new XYZ(-LargeValueThreshold, -LargeValueThreshold, minmaxZ.First),
                    Max = new XYZ(LargeValueThreshold, LargeValueThreshold, minmaxZ.Second)
                };
                return ElementConverters.ToSolid(bb, null);
            }
            ViewSection vs = v as ViewSection;
            if (vs is object)
            {
                Line viewNormal = GetViewSectionLine(v);
                Plane pl = Plane.CreateByNormalAndOrigin(viewNormal.Direction, viewNormal.GetEndPoint(0));

                // A section starts from a very large box that is cut by two half-spaces. The
                // half-spaces face each other at the near and far ends of the depth line, leaving
                // the slab between them.
                Solid half = CreateUnboundedSolid();
                BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(half, pl);
                Plane plFar = Plane.CreateByNormalAndOrigin(-viewNormal.Direction, viewNormal.GetEndPoint(1));
                BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(half, plFar);
                return half;
            }
            if (v is View3D)
            {
                // A 3D view without crop or section box gets the large fallback box as its region.
                return CreateUnboundedSolid();
            }
            return null;
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<Solid> solids, Transform transform = null)
        {
            // Solids with no faces or with near-zero volume are dropped, because they add no
            // extent and would only distort the box. If nothing is left, or the input is null, the
            // result is null rather than an empty box.
            solids = solids?.Where(solid => solid != null && solid.Faces.Size > 0 && solid.Volume > 1E-09).ToList();
            if (solids == null || !solids.Any()) return null;

            // The extremes start at MaxValue and MinValue so that the first value seen always
            // replaces them.
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;

            foreach (var solid in solids)
            {
                Solid curSolid = solid;
                if (transform != null)
                {
                    // Each solid is transformed before its box is taken, which gives a tighter fit
                    // than transforming an already aligned box.
                    curSolid = SolidUtils.CreateTransformed(solid, transform);
                }
                BoundingBoxXYZ bbxyz = curSolid.GetBoundingBox();
                XYZ min = bbxyz.Min;
                XYZ max = bbxyz.Max;
                // The box from GetBoundingBox is expressed relative to its own Transform, so only
                // the origin is added here, which assumes the transform carries no rotation. For
                // example, Min (0,0,0) with origin (5,2,1) becomes (5,2,1) in model space.
                XYZ tOrigin = bbxyz.Transform.Origin;

                minX = Math.Min(minX, (min.X + tOrigin.X));
                minY = Math.Min(minY, (min.Y + tOrigin.Y));
                minZ = Math.Min(minZ, (min.Z + tOrigin.Z));
                maxX = Math.Max(maxX, (max.X + tOrigin.X));
                maxY = Math.Max(maxY, (max.Y + tOrigin.Y));
                maxZ = Math.Max(maxZ, (max.Z + tOrigin.Z));
            }

            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            ret.Min = new XYZ(minX, minY, minZ);
            ret.Max = new XYZ(maxX, maxY, maxZ);

            return ret;
        }

        public static Outline ComputeBoundingBox(this List<Outline> outlines)
        {
            if (outlines == null || !outlines.Any())
            {
                Logger.Warn(StringTable.EmptyOutlineListMessage());
                return null;
            }

            // The copy keeps the first outline intact, and AddPoint then grows the copy to include
            // each later outline's two corners.
            Outline union = new Outline(outlines[0]);
            foreach (Outline outline in outlines.Skip(1))
            {
                union.AddPoint(outline.MinimumPoint);
                union.AddPoint(outline.MaximumPoint);
            }
            return union;
        }

        /// <summary>
        /// An empty sequence is not null, so it still yields a box with Min at MaxValue and Max at
        /// MinValue. Callers have to treat such an inverted box as empty.
        /// </summary>
        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<XYZ> points)
        {
            if (points == null) return null;

            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;

            foreach (XYZ point in points)
            {
                if (point.X < minX)
                    minX = point.X;
                if (point.X > maxX)
                    maxX = point.X;
                if (point.Y < minY)
                    minY = point.Y;
                if (point.Y > maxY)
                    maxY = point.Y;
                if (point.Z < minZ)
                    minZ = point.Z;
                if (point.Z > maxZ)
                    maxZ = point.Z;
            }

            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            ret.Min = new XYZ(minX, minY, minZ);
            ret.Max = new XYZ(maxX, maxY, maxZ);
            return ret;
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<BoundingBoxXYZ> boxes)
        {
            // Boxes are reduced to their corner points so that the point overload can do the
            // union. Any Transform on the incoming boxes is handled inside GetCorners, not here.
            return boxes.SelectMany(bbxyz => GetCorners(bbxyz)).ComputeBoundingBox();
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this View view)
        {
            if (view == null) return null;

            // 3D and section views take their extent from the view's solid. Other views use the
            // crop box, or the large fallback box when cropping is off.
            if (view is View3D || view is ViewSection)
            {
                Solid solid = GetViewSolid(view, false);
                return solid?.GetBoundingBox() ?? CreateFallbackBox();
            }

            BoundingBoxXYZ cropBB = view.GetCropBoundingBox() ?? CreateFallbackBox();
            if (view is ViewPlan plan)
            {
                // Plan views replace the crop box's Z range with the view's elevation range,
                // because the crop box does not bound height in a meaningful way.
                PairHolder<double, double> range = GetPlanViewElevations(plan);
                cropBB.Min = new XYZ(cropBB.Min.X, cropBB.Min.Y, range.First);
                cropBB.Max = new XYZ(cropBB.Max.X, cropBB.Max.Y, range.Second);
            }

            return cropBB;
        }

        private static BoundingBoxXYZ GetCropBoundingBox(this View source)
        {
            View view = source;

            // Crop box corners are local to the view, so they are mapped through the crop box's
            // Transform into model space before the box is rebuilt.
            if (view.CropBoxActive)
                return new List<XYZ>(GetCorners(view.CropBox).Select(x =>
                    view.CropBox.Transform.OfPoint(x))).ComputeBoundingBox();
            return null;
        }

        private static BoundingBoxXYZ CreateFallbackBox()
        {
            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            // This fallback stands in for an unbounded extent: it is very large in X and Y and
            // limited in Z by the bottom offset.
            ret.Min = new XYZ(-LargeValueThreshold, -LargeValueThreshold, -DefaultBottomOffset);
            ret.Max = new XYZ(LargeValueThreshold, LargeValueThreshold, DefaultBottomOffset);
            return ret;
        }

		public static List<Solid> GetSolids(this Element element, Autodesk.Revit.DB.Options options, ConfigRoot config = null)
		{
			List<GeometryObject> geometry = GetElementGeometry(element, options, config);
			if(geometry == null) return null;
			return geometry.Where(go => go is Solid).Cast<Solid>().ToList();
		}

        /// <summary>
        /// Returns null for a null element, and an empty list when there is no geometry or when a
        /// room or space reports NaN for its area.
        /// </summary>
        public static List<Autodesk.Revit.DB.GeometryObject> GetElementGeometry(this Autodesk.Revit.DB.Element element,
            Autodesk.Revit.DB.Options options, ConfigRoot config = null)

        {
            if (element == null) return null;
            else if ((element is Room || element is Space) &&
                     double.IsNaN(GetDoubleBuiltInParameter(element, BuiltInParameter.ROOM_AREA, true)))
                return new List<GeometryObject>();

            // The options are replaced with a fresh object bound to the owner view, so only
            // IncludeNonVisibleObjects survives from the caller's options; any other settings are
            // dropped.
            if (element.ViewSpecific)
            {
                var includeNonVisibleObjects = options.IncludeNonVisibleObjects;

                options = new Autodesk.Revit.DB.Options();
                options.IncludeNonVisibleObjects = includeNonVisibleObjects;

                options.View = element.Document.GetElement(element.OwnerViewId) as View;
            }

            var geometryElement = element.get_Geometry(options);

            if (geometryElement == null) return new List<GeometryObject>();

            // Only family instances supply a total transform; for every other element the geometry
            // is flattened with no transform.
            var totalTransformationMatrix = (element as FamilyInstance)?.GetTotalTransform();

            return geometryElement.FlattenGeometry(totalTransformationMatrix, config);
        }

        private static Solid CreateUnboundedSolid()
        {
            BoundingBoxXYZ bb = CreateFallbackBox();
            return ElementConverters.ToSolid(bb, null);
        }

        /// <summary>
        /// Returns the top and bottom Z elevations on a ViewPlan context.
        /// </summary>
        /// <param name="viewPlan"></param>
        /// <returns></returns>
        public static PairHolder<double, double> GetPlanViewElevations(this ViewPlan viewPlan)
        {
            Document doc = viewPlan.Document;
            var viewRange = viewPlan.GetViewRange();

            var topLevel = doc.GetElement(viewRange.GetLevelId(PlanViewPlane.TopClipPlane)) as Level;
            var topOffset = viewRange.GetOffset(PlanViewPlane.TopClipPlane);
            // A missing top level falls back to DefaultBottomOffset. A missing bottom level falls
            // back to its negative.
            var topElevation = topLevel != null ? topLevel.ProjectElevation + topOffset : DefaultBottomOffset;

            Level bottomLevel;
            double bottomOffset;

            // Ceiling plans look upward, so their lower bound is the cut plane rather than the
            // view depth plane.
            if(viewPlan.ViewType == Autodesk.Revit.DB.ViewType.CeilingPlan)
            {
                bottomLevel = doc.GetElement(viewRange.GetLevelId(PlanViewPlane.CutPlane)) as Level;
                bottomOffset = viewRange.GetOffset(PlanViewPlane.CutPlane);
            }
            else
            {
                bottomLevel = doc.GetElement(viewRange.GetLevelId(PlanViewPlane.ViewDepthPlane)) as Level;
                bottomOffset = viewRange.GetOffset(PlanViewPlane.ViewDepthPlane);
            }

            var bottomElevation = bottomLevel != null ? bottomLevel.ProjectElevation + bottomOffset : -DefaultBottomOffset;

            return new PairHolder<double, double>() { First = bottomElevation, Second = topElevation };

        }

        /// <summary>
        /// Distance in internal units used as the bottom of a section line when the view has no far
        /// clip.
        /// </summary>
        private static double DefaultBottomOffset = 10000;

        private static double LargeValueThreshold = 1000000;

        public static int GetIntBuiltInParameter(this Element element, BuiltInParameter parameter)
        {
            int value = -1;
            Parameter parameterObj = element.get_Parameter(parameter);
            if (parameterObj != null && parameterObj.HasValue)
                value = parameterObj.AsInteger();

            return value;
        }

        /// <summary>
        /// Flattens a geometry element into a flat list of geometry objects, recursing into
        /// geometry instances. Returns null only for a null input; otherwise the list may be empty.
        /// </summary>
        public static List<Autodesk.Revit.DB.GeometryObject> FlattenGeometry( this Autodesk.Revit.DB.GeometryElement geometryElement, Autodesk.Revit.DB.Transform transform = null, ConfigRoot config=null)
        {
            if (geometryElement == null) return null;

            List<GeometryObject> geometry_objects = new List<GeometryObject>();

            List<GeometryObject> geobj_list = new List<GeometryObject>();

            foreach (var geomobj in geometryElement)
            {
                if (geomobj is GeometryInstance geominst)
                {
                    var geominst_trans = geominst.Transform;

                    // Multiplying by the inverse of the given transform leaves the instance
                    // geometry in the frame of that transform rather than in model coordinates, so
                    // callers get local coordinates for a family instance.
                    if (transform != null)
                        geominst_trans = geominst_trans.Multiply(transform.Inverse);

                    var length = geominst_trans.Origin.DistanceTo(XYZ.Zero);

                    // An origin that is not exactly zero but lies within 1e-6 of it is snapped to
                    // zero; an origin of exactly zero is left alone.
                    if (length != 0 && length < 0.000001)
                        geominst_trans.Origin = XYZ.Zero;

                    // A non-conformal transform has its basis vectors rounded to six decimals, so
                    // each basis component keeps at most six decimal places before the geometry is
                    // taken.
                    if (!geominst_trans.IsConformal)
                    {
                        var basisX = geominst_trans.BasisX;
                        var basisY = geominst_trans.BasisY;
                        var basisZ = geominst_trans.BasisZ;

                        geominst_trans.BasisX =
                            new XYZ(Math.Round(basisX.X, 6), Math.Round(basisX.Y, 6), Math.Round(basisX.Z, 6));
                        geominst_trans.BasisY =
                            new XYZ(Math.Round(basisY.X, 6), Math.Round(basisY.Y, 6), Math.Round(basisY.Z, 6));
                        geominst_trans.BasisZ =
                            new XYZ(Math.Round(basisZ.X, 6), Math.Round(basisZ.Y, 6), Math.Round(basisZ.Z, 6));
                    }

                    var res = geominst.GetInstanceGeometry(geominst_trans);

                    // A null result from GetInstanceGeometry skips only this instance; the rest of
                    // the geometry is still processed.
                    if (res == null)
                    {
                        continue;
                    }

                    // Nested instance geometry is flattened with no outer transform, because the
                    // transform passed to GetInstanceGeometry already places it.
                    var instCollection = res.FlattenGeometry(null, config);

                    if (instCollection != null)
                        geobj_list.AddRange(instCollection);
                }
                else geometry_objects.Add(geomobj);
            }

            geobj_list = geobj_list.Where(go => true).ToList();

            geometry_objects = geometry_objects.Where(go => true).ToList();

            // When the element has any geometry of its own, that geometry alone is returned and
            // everything collected from nested instances is discarded; instance geometry is used
            // only when there is nothing else.
            if (geometry_objects.Any())
                return geometry_objects;

            return geobj_list;
        }

        public static double GetDoubleBuiltInParameter(this Element element, BuiltInParameter parameter, bool convertToInternalUnits = true)
        {
            double value = double.NaN;
            Parameter parameterObj = element.get_Parameter(parameter);
            if (parameterObj != null && parameterObj.HasValue)
            {
                value = parameterObj.AsDouble();
                if (convertToInternalUnits)
                    value = ElementConverters.ConvertToInternal(value, parameterObj.Definition.GetDataType());
            }

            return value;
        }

    }
}
